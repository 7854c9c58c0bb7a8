// Stand-in for NGUI's TweenPosition: the move is made at once instead of over time.
using UnityEngine;

/// <summary>
/// Moves its object from one local position to another.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;

    public void ResetToBeginning()
    {
        transform.localPosition = from;
    }

    public void PlayForward()
    {
        transform.localPosition = to;
    }
}
