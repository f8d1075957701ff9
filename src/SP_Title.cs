/// <summary>
/// A story's title object; its alpha tween moves the title out before the first scene.
/// </summary>
public class SP_Title : SP_Common
{
	public UILabel LabelMainTitle;
	public UILabel LabelSubTitle;
}
