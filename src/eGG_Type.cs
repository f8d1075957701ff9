/// <summary>
/// Kinds are numbered zero to four with CATEGORYBTN first, and MAX, five, counts them.
/// </summary>
public enum eGG_Type
{
	CATEGORYBTN = 0,
	TEXTURE,
	TEXT,
	EFFECT,
	INFO,
	MAX
}
