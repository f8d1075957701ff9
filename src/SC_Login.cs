/*
 * Reads the login reply: the header, a raw 16-byte id, then one byte each for error_code and
 * result, 18 bytes after the header.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Login
{
    public MsgBase msgBase;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] szID;
    public byte error_code;
    public byte result;
    public static object Parse(BinaryReader br)
    {
        return new SC_Login
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            szID = br.ReadBytes(16),
            error_code = br.ReadByte(),
            result = br.ReadByte()
        };
    }
}
