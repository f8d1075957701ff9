/// <summary>
/// Holds the chat server's talk types (C2C_Talk.type; CS_Talk_Switch uses 0 normal, 1 club).
/// </summary>
public class Message
{
	public enum TALK_TYPE : byte
	{
		NORMAL = 0,
		CLUB = 1,
		GLOBAL_NOTICE = 2,
		GLOBAL_NOTICE_PR = 3,
	}
}
