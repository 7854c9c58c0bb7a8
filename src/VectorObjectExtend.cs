/*
 * Wraps one Vectrosity VectorLine parented under this object, so colour, width, points and
 * visibility can be set through a single component. One of the two Init methods must run first,
 * since every other method uses Line. InitLineAuto has Vectrosity redraw the line on its own,
 * while InitLine draws once and later changes need DrawLine. VectorColor remembers the starting
 * colour so ResetLineColor can restore it after temporary colour changes.
 */
using UnityEngine;
using Vectrosity;

/// <summary>
///  vector line extend.
/// </summary>
public class VectorObjectExtend : MonoBehaviour
{
    public VectorLine Line;
    public VectorPoints Points;

    public Color VectorColor;
    public Color[] VectorColors;

    public void InitLineAuto(string name, int pointcount, float linewidth, Color color, Material linematerial)
    {
        // The line starts with pointcount zero vectors; real points come later through SetLine.
        Line = new VectorLine(name, new Vector3[pointcount], linematerial, linewidth, LineType.Continuous);
        Line.vectorObject.transform.parent = transform;
        Line.vectorObject.GetComponent<Renderer>().material.color = color;

        Line.Draw3DAuto();


        // Only the Init methods set this, so SetLine and SetLineColor never change the colour that
        // ResetLineColor restores.
        VectorColor = color;
    }
    public void InitLine(string name, int pointcount, float linewidth, Color color, Material linematerial)
    {
        Line = new VectorLine(name, new Vector3[pointcount], linematerial, linewidth, LineType.Continuous);
        Line.vectorObject.transform.parent = transform;
        Line.vectorObject.GetComponent<Renderer>().material.color = color;

        Line.Draw3D();


        VectorColor = color;
    }

    public void SetLine(Vector3[] points, float lineWidth, Color color)
    {
        Line.active = true;
        // Replaces the whole point array and reactivates the line; with a non-auto line, DrawLine
        // must follow for the change to show.
        Line.points3 = points;
        Line.lineWidth = lineWidth;
        Line.vectorObject.GetComponent<Renderer>().material.color = color;
    }
    public void SetLineColorAndWidth(Color color, float width)
    {
        Line.vectorObject.GetComponent<Renderer>().material.color = color;
        Line.lineWidth = width;
    }
    public void SetLineColor(Color color)
    {
        Line.vectorObject.GetComponent<Renderer>().material.color = color;
    }
    public void SetLineWidth(float width)
    {
        Line.lineWidth = width;
    }
    public void DrawLine()
    {
        Line.Draw3D();
    }
    public void EnableLine(bool enable)
    {
        Line.active = enable;
    }

    public void ResetLineColor()
    {
        Line.vectorObject.GetComponent<Renderer>().material.color = VectorColor;
    }
}
