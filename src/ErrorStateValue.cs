/// <summary>
/// Holds the three fields parsed from a failed purchase; each stays empty unless set.
/// </summary>
public class ErrorStateValue
{
	public string errorCode = string.Empty;
	
	public string errorValue = string.Empty;
	
	public string errorMsg = string.Empty;
}
