// Stand-in for NGUI's UIGrid, as a single column.
using UnityEngine;

/// <summary>
/// Lays its active children out one below the other.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow)
        {
            return;
        }
        repositionNow = false;
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0, -cellHeight * row, 0);
                row++;
            }
        }
    }
}
