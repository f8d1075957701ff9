/// <summary>
/// Derives from TP_ImgBase and holds a UISprite field for the gray right image.
/// </summary>
public class TP_ImgRightGray : TP_ImgBase
{
    public UISprite SprImg;

    public void SetImgRightGray(string SprName)
    {
    }
}
