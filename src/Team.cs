/*
 * Reads and writes a team in the packed layout, and reads a flag message. Team.Parse reads 1 +
 * 11×8 + 1 = 90 bytes. Team.WriteArray sends the same three fields with no header, because the
 * team is carried inside other messages such as the team update.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Team
{
    /// <summary>
    /// These are signed bytes read with ReadSByte, so wire values above 127 arrive negative.
    /// </summary>
    public sbyte iTeamId;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
    public long[] iCardHandle;
    public sbyte iAceIndex;

    public static Object Parse(BinaryReader br)
    {
        Team retStruct = new Team();

        retStruct.iTeamId = br.ReadSByte();
        retStruct.iCardHandle = new System.Int64[11];
        for (int i = 0; i < retStruct.iCardHandle.Length; i++)
        {
            retStruct.iCardHandle[i] = br.ReadInt64();
        }

        retStruct.iAceIndex = br.ReadSByte();
        return retStruct;
    }

    /// <summary>
    /// A Team made with new Team() has a null iCardHandle until one is assigned.
    /// </summary>
    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw,
            iTeamId,
            iCardHandle,
            iAceIndex
        );

    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Flag
{
    public MsgBase msgBase;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public byte[] szFlagId;
    [MarshalAs(UnmanagedType.I1)]
    public bool isRemove;
    public int ValueSize;

    public static object Parse(BinaryReader br)
    {
        return new SC_Flag
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            szFlagId = br.ReadBytes(20),
            isRemove = br.ReadByte() == 0 ? false : true,
            ValueSize = br.ReadInt32()
        };
    }
}
