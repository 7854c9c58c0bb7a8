// Stand-in for UnityEngine.Object: the base of everything in a scene, and Instantiate.
namespace UnityEngine
{
    /// <summary>
    /// Base class of objects in the scene.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies a GameObject with its children and components; the copy is a new root at the
        /// original's world position and keeps its activeSelf.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            GameObject copy = Copy(source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            return copy;
        }

        private static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    copy.components.Add(component.CloneTo(copy));
                }
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Copy(source.transform.GetChild(i).gameObject, copy.transform);
            }
            foreach (Component component in copy.components)
            {
                PlayerLoop.Call(component, "Awake");
            }
            return copy;
        }
    }
}
