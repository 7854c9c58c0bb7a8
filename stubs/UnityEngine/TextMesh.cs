// Stand-in for UnityEngine.TextMesh: the text settings; nothing is rendered.
namespace UnityEngine
{
    /// <summary>
    /// A text shown in the 3D scene.
    /// </summary>
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAlignment alignment;
        public TextAnchor anchor;
        public FontStyle fontStyle;
        public int fontSize;
        public float lineSpacing;
        public float characterSize;
        public bool richText;
        public Color color;
    }
}
