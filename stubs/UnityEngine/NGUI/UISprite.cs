// Stand-in for NGUI's UISprite: the picture itself is left out.
/// <summary>
/// A widget that shows a picture.
/// </summary>
public class UISprite : UIWidget
{
}
