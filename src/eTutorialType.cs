/// <summary>
/// Tutorial kinds with NORMAL as 0 and TRIGGER as 1; MAX is 2.
/// </summary>
public enum eTutorialType
{
	NORMAL = 0,
	TRIGGER,

	MAX,
}
