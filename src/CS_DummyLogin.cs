using System.Runtime.InteropServices;

/// <summary>
/// The reconnect login: the same body as CS_Login.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_DummyLogin
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] szID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] szDID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[] szSessionKey;
	public int game_index;
	public byte game_language;
	[MarshalAs(UnmanagedType.I1)]
	public bool isGuest;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] szCountry;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public byte[] szLanguage;
	public byte nMarket;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] szModel;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
	public byte[] szOS;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] szGame_Ver;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] szHubID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
	public byte[] szEmail;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
	public byte[] szMacAddr;

	public CS_DummyLogin()
	{
		msgBase.msg = MSG_COMMAND.CS_DUMMY_LOGIN;
		msgBase.size = Marshal.SizeOf(typeof(CS_DummyLogin));
		szID = new byte[16];
		szDID = new byte[16];
		szSessionKey = new byte[30];
		szCountry = new byte[3];
		szLanguage = new byte[4];
		szModel = new byte[60];
		szOS = new byte[100];
		szGame_Ver = new byte[16];
		szHubID = new byte[20];
		szEmail = new byte[60];
		szMacAddr = new byte[50];
	}
}
