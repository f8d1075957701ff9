/// <summary>
/// A story scene's music (played by SE_BGM).
/// </summary>
public class BGM
{
}
