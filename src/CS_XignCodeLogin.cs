/*
 * Assembles a login request for sending. The constructor sets the header command and marshaled
 * size and allocates every byte array at its declared length. WriteArray then passes the header
 * and fields to CNetConverter.WriteFields in declaration order.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_XignCodeLogin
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
    /// <summary>
    /// isGuest is marshaled as one byte rather than the default four-byte BOOL, which keeps the
    /// packed layout byte for byte.
    /// </summary>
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
	public byte[]	szHubID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
    public byte[] szEmail;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
    public byte[] szMacAddr;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
    public byte[] xigncode_key_string;

    /// <summary>
    /// After the header the fixed fields add up to 16+16+30+4+1+1+3+4+1+60+100+16+20+60+50+2048 =
    /// 2430 bytes, and Marshal.SizeOf includes them in msgBase.size.
    /// </summary>
    public CS_XignCodeLogin()
    {
        msgBase.msg = MSG_COMMAND.CS_XIGNCODE_LOGIN;
        msgBase.size = Marshal.SizeOf(typeof(CS_XignCodeLogin));

        // Each array is created at its SizeConst length so the arrays match the lengths the size
        // calculation assumed; replacing one with an array of a different length would break that
        // match.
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
        xigncode_key_string = new byte[2048];
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw,
            msgBase,
            szID,
            szDID,
            szSessionKey,
            game_index,
            game_language,
            isGuest,
            szCountry,
            szLanguage,
            nMarket,
            szModel,
            szOS,
            szGame_Ver,
            szHubID,
            szEmail,
            szMacAddr,
            xigncode_key_string);
    }
}
