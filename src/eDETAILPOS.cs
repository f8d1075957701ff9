/// <summary>
/// LEFT, CENTER and RIGHT are zero to two, and MAX, three, counts them.
/// </summary>
public enum eDETAILPOS
{
	LEFT,
	CENTER,
	RIGHT,
	MAX
}
