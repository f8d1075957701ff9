/// <summary>
/// The two gender values start at one, so zero matches no named member.
/// </summary>
public enum eChGender
{
	man = 1,
	woman = 2
}
