/*
 * Reads a 6-byte packed record in this order: a 4-byte remaining-seconds count, then two single
 * bytes.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Beginner_Package
{
    public int remain_second;
    public byte index;
    public byte is_buy;

    public static object Parse(BinaryReader br)
    {
        return new Beginner_Package
        {
            remain_second = br.ReadInt32(),
            index = br.ReadByte(),
            is_buy = br.ReadByte()
        };
    }
}
