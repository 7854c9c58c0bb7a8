// Stand-in for NGUI's UIWidget: size and colour of a user interface element; nothing is drawn.
using UnityEngine;

/// <summary>
/// A user interface element with a size in pixels and a colour.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
