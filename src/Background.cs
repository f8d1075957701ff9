/// <summary>
/// A story scene's background (shown by SE_Background).
/// </summary>
public class Background
{
}
