/// <summary>
/// error_code of the vip store, character chain and mini collection replies.
/// </summary>
public enum eERR
{
	NO_ERROR,
	NOT_ENOUGH_COUNT,
}
