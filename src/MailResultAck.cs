/// <summary>
/// SC_MailWrite.result.
/// </summary>
public enum MailResultAck
{
	MAIL_SEND_COMPLETE,
	MAIL_SEND_FAIL,
	MAIL_DELETE_FAIL,
	MAIL_STORAGE_FULL,
}
