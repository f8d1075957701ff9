using System.Runtime.InteropServices;

/// <summary>
/// The same body as SC_Login: result 1 is success, error_code 100-102 are the known failures.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_DummyLogin
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] szID;
	public byte error_code;
	public byte result;
}
