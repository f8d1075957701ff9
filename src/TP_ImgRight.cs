/// <summary>
/// Derives from TP_ImgBase and holds a UISprite field for the right image.
/// </summary>
public class TP_ImgRight : TP_ImgBase
{
    public UISprite SprImg;

    public void SetImgRight(string SprName)
    {
    }
}
