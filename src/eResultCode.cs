/// <summary>
/// A reply's result, 0 being success.
/// </summary>
public enum eResultCode
{
	RESULT_OK,
}
