/// <summary>
/// A story's background picture; it stays through the scenes, each new background replacing the
/// picture.
/// </summary>
public class SP_Background : SP_Common
{
	public UITexture TexBackground;
}
