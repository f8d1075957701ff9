/// <summary>
/// Derives from TP_ImgBase and holds a UISprite field for the left image.
/// </summary>
public class TP_ImgLeft : TP_ImgBase
{
    public UISprite SprImg;

    public void SetImgLeft(string SprName)
    {
    }
}
