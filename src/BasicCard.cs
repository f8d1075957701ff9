/*
 * Describes a card record in the packed binary layout used on the wire and rebuilds it from a
 * BinaryReader. BasicCard.Parse reads each field in declaration order. BasicCardEx.Parse reuses
 * it, then reads three bytes and five BasicItemInfo records, so both readers must stay in step
 * with the field lists above them.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// Pack = 1 leaves no padding between fields, so the record is exactly the sum of its field sizes:
/// 8+4+2+4+4+2+1+1+8+2+1+4+40+4+8 = 93 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicCard
{
    public long iHandle;
    public int iId;
    public ushort iLv;
    public int iExp;
    public int iMaxExp;
    public ushort iSkillLv;
    public byte iSpecialEnchantLv;
    public byte iOverdriveLv;
    public ushort iPOWplusCnt;
    public ushort iTECplusCnt;
    public ushort iPHYplusCnt;
    public ushort iSPDplusCnt;
    public ushort iClover;
    public byte iFavorite;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public byte[] iPassiveLv;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public long[] iItemHandle;
    public int iSuit_ID;
    public long iCreate_Date;

    /// <summary>
    /// Formats only the handle, id and level; the other fields are left out of the text.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[BasicCard : Hanlde={0}, ID={1}, Lv={2}]",
            this.iHandle, this.iId, this.iLv);
    }


    /// <summary>
    /// Reads the 93 bytes in the same order the fields are declared, so changing one list without
    /// the other shifts every later value.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        BasicCard retStruct = new BasicCard();
        retStruct.iHandle = br.ReadInt64();
        retStruct.iId = br.ReadInt32();
        retStruct.iLv = br.ReadUInt16();
        retStruct.iExp = br.ReadInt32();
        retStruct.iMaxExp = br.ReadInt32();
        retStruct.iSkillLv = br.ReadUInt16();
        retStruct.iSpecialEnchantLv = br.ReadByte();
        retStruct.iOverdriveLv = br.ReadByte();
        retStruct.iPOWplusCnt = br.ReadUInt16();
        retStruct.iTECplusCnt = br.ReadUInt16();
        retStruct.iPHYplusCnt = br.ReadUInt16();
        retStruct.iSPDplusCnt = br.ReadUInt16();
        retStruct.iClover = br.ReadUInt16();
        retStruct.iFavorite = br.ReadByte();
        // ReadBytes returns a shorter array if the stream ends early, so iPassiveLv can hold fewer
        // than four entries.
        retStruct.iPassiveLv = br.ReadBytes(4);
        retStruct.iItemHandle = new System.Int64[5];
        for (int i = 0; i < retStruct.iItemHandle.Length; i++)
        {
            retStruct.iItemHandle[i] = br.ReadInt64();
        }
        retStruct.iSuit_ID = br.ReadInt32();
        retStruct.iCreate_Date = br.ReadInt64();
        return retStruct;

    }
};

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicCardEx
{
    public BasicCard basic_card;
    public byte iLove;
    public byte basic_skin_equip;
    public byte special_skin_equip;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public BasicItemInfo[] iItemInfo;

    public static object Parse(BinaryReader br)
    {
        BasicCardEx retStruct = new BasicCardEx();
        retStruct.basic_card = (BasicCard)BasicCard.Parse(br);
        retStruct.iLove = br.ReadByte();
        retStruct.basic_skin_equip = br.ReadByte();
        retStruct.special_skin_equip = br.ReadByte();

        retStruct.iItemInfo = new BasicItemInfo[5];
        for (int i = 0; i < retStruct.iItemInfo.Length; i++)
        {
            retStruct.iItemInfo[i] = (BasicItemInfo)BasicItemInfo.Parse(br);
        }
        return retStruct;
    }
}
