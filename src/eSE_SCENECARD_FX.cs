/// <summary>
/// Transitions are numbered one to six after NONE at zero, paired in and out, and MAX is seven.
/// </summary>
public enum eSE_SCENECARD_FX
{
	NONE,
	FADEIN,
	FADEOUT,
	SLIDEIN_LEFT,
	SLIDEOUT_LEFT,
	SLIDEIN_RIGHT,
	SLIDEOUT_RIGHT,
	MAX
}
