// Stand-in for the engine's player loop: the host calls Frame once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene and its frame loop, in Unity's order: coroutines waiting for the physics step,
    /// Start once, Update, LateUpdate, then coroutines that yielded null.
    /// </summary>
    public static class PlayerLoop
    {
        private static List<GameObject> objects = new List<GameObject>();
        private static List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Every object of the scene, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        internal static void Add(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Frame()
        {
            Resume(true);
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        running.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in running)
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour behaviour in running)
                {
                    if (behaviour.started && IsRunning(behaviour))
                    {
                        Call(behaviour, method);
                    }
                }
            }
            Resume(false);
        }

        /// <summary>
        /// Runs on the routines waiting for the physics step, or the others, to their next yield.
        /// </summary>
        private static void Resume(bool physicsStep)
        {
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (routine.Current is WaitForFixedUpdate == physicsStep)
                {
                    coroutines.Remove(routine);
                    StartCoroutine(routine);
                }
            }
        }

        /// <summary>
        /// Empties the scene.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            Application.quitRequested = false;
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
