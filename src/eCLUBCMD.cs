/// <summary>
/// Result of the club replies; 0 is success, as the other club screens test it.
/// </summary>
public enum eCLUBCMD
{
	ERR_SUCCESS = 0
}
