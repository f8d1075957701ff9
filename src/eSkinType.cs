/// <summary>
/// Skin kinds stored in one byte, with BASIC as 1 and SPECIAL as 2.
/// </summary>
public enum eSkinType : byte
{
	BASIC		= 1,
	SPECIAL		= 2,
}
