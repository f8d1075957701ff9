/*
 * Reads nested match records from the packed wire format. BasicSpecialMatch.Parse calls
 * BasicMatch.Parse, which calls BasicMission.Parse, so each inner record is read from the same
 * reader before the outer record continues with its own fields. A mission takes 13 bytes, a match
 * 20 and a special match 29.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicMission
{
    public int MissionId;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] MissionStatus;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public ushort[] Value;

    public static object Parse(BinaryReader br)
    {
        BasicMission retStruct = new BasicMission();
        retStruct.MissionId = br.ReadInt32();
        retStruct.MissionStatus = br.ReadBytes(3);
        retStruct.Value = new System.UInt16[3];
        // Each of the three values is a 2-byte read, so Value takes 6 of the mission's 13 bytes.
        for (int i = 0; i < retStruct.Value.Length; i++)
        {
            retStruct.Value[i] = br.ReadUInt16();
        }
        return retStruct;
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicMatch
{
    public int MatchId;
    public byte MatchStatus;
    public BasicMission sMission;
    [MarshalAs(UnmanagedType.I1)]
    public bool isExpDoubleEvent;
    [MarshalAs(UnmanagedType.I1)]
    public bool isGoldDoubleEvent;

    /// <summary>
    /// Any nonzero byte becomes true for the two event flags, matching the one-byte I1 marshaling
    /// of those bools.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new BasicMatch
        {
            MatchId = br.ReadInt32(),
            MatchStatus = br.ReadByte(),
            sMission = (BasicMission)BasicMission.Parse(br),
            isExpDoubleEvent = br.ReadByte() == 0 ? false : true,
            isGoldDoubleEvent = br.ReadByte() == 0 ? false : true
        };
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicSpecialMatch
{
    public BasicMatch match;
    public uint remain_time;
    [MarshalAs(UnmanagedType.I1)]
    public bool isOpen;
    [MarshalAs(UnmanagedType.I1)]
    public bool isDoubleEvent;
    public byte remain_count;
    public ushort iLose_Cnt;

    /// <summary>
    /// The special match begins with a full 20-byte BasicMatch, followed by 9 more bytes of its
    /// own.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new BasicSpecialMatch
        {
            match = (BasicMatch)BasicMatch.Parse(br),
            remain_time = br.ReadUInt32(),
            isOpen = br.ReadByte() == 0 ? false : true,
            isDoubleEvent = br.ReadByte() == 0 ? false : true,
            remain_count = br.ReadByte(),
            iLose_Cnt = br.ReadUInt16()
        };
    }
}
