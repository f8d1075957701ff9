/// <summary>
/// Derives from TP_ImgBase and holds a UISprite field for the gray left image.
/// </summary>
public class TP_ImgLeftGray : TP_ImgBase
{
    public UISprite SprImg;

    public void SetImgLeftGray(string SprName)
    {
    }
}
