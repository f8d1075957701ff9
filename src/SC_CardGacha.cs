/*
 * Pairs a box request with its replies. CS_Box stamps its header in the constructor and writes the
 * header plus box_id through CNetConverter.WriteFields. SC_Box and SC_Card rebuild server messages
 * by reading the header first, then their fields in declaration order.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Box
{
    public MsgBase msgBase;
    public int box_id;

    public CS_Box()
    {
        msgBase.msg = MSG_COMMAND.CS_BOX;
        msgBase.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CS_Box));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw,
            msgBase,
            box_id
            );
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Box
{
    public MsgBase msgBase;
    public int box_id;
    public int created_card_id;
    public byte gacha_type;		//gacha type [0:nobox, 1:기본box, 2:특수box 3:프리미엄, 4:CC, 5:BC]                         
    public byte isnewcard;
    public ushort iPOWplusCnt;
    public ushort iTECplusCnt;
    public ushort iPHYplusCnt;
    public ushort iSPDplusCnt;

    /// <summary>
    /// After the header SC_Box reads 4+4+1+1+8 = 18 bytes, where the four plus counts are 2-byte
    /// unsigned values.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Box
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            box_id = br.ReadInt32(),
            created_card_id = br.ReadInt32(),
            gacha_type = br.ReadByte(),
            isnewcard = br.ReadByte(),
            iPOWplusCnt = br.ReadUInt16(),
            iTECplusCnt = br.ReadUInt16(),
            iPHYplusCnt = br.ReadUInt16(),
            iSPDplusCnt = br.ReadUInt16(),
        };
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Card
{
    public MsgBase msgBase;
    public int type;
    public BasicCard card;

    /// <summary>
    /// The card is a full 93-byte BasicCard, read through BasicCard.Parse right after the 4-byte
    /// type.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new SC_Card
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            type = br.ReadInt32(),
            card = (BasicCard)BasicCard.Parse(br)
        };
    }
}
