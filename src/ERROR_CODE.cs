/// <summary>
/// A reply's result or error code; both names mean success.
/// </summary>
public enum ERROR_CODE
{
	ERROR_NONE = 0,
	EC_SUCCESS = 0,
}
