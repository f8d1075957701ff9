/// <summary>
/// An extra effect of a story scene (shown by SE_Addition).
/// </summary>
public class Addition
{
}
