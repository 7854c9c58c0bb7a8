// Stand-in for NGUI's UIPanel: a clipped area of the user interface.
using UnityEngine;

/// <summary>
/// An area of the user interface that clips its children to its size.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public float width;
    public float height;

    /// <summary>
    /// Size of the clipped area.
    /// </summary>
    public Vector2 GetViewSize()
    {
        return new Vector2(width, height);
    }
}
