// Stand-in for NGUI's UILabel.
/// <summary>
/// A widget that shows a text.
/// </summary>
public class UILabel : UIWidget
{
    public string text = "";
}
