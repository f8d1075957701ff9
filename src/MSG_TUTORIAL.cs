/*
 * Pairs a header-only request with a reply. The request stamps its command code and marshaled size
 * before WriteArray sends msgBase, and the reply's Parse reads the header and one 32-bit result.
 */
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Tutorial_Reset
{
	public MsgBase msgBase;
	public CS_Tutorial_Reset()
	{
		this.msgBase.msg = MSG_COMMAND.CS_TUTORIAL_RESET;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_Tutorial_Reset));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Tutorial_Reset
{
	public MsgBase msgBase;
	public int result;
	public SC_Tutorial_Reset()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Tutorial_Reset curse_;
		curse_ = new SC_Tutorial_Reset();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.result = br.ReadInt32();
		return curse_;
	}
}
