/*
 * Reads the full account snapshot message: the header, then the nested Account record through
 * Account.Parse, then three 4-byte integers. Parse stops after card_count, leaving any later bytes
 * in the reader for the caller.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllBasicData
{
    public MsgBase msgBase;
    public Account accountInfo;
    public int premium_free_remain_second;
    public int buddypoint_free_remain_second;
    public int card_count;

    public static object Parse(BinaryReader br)
    {
        return new SC_AllBasicData
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            accountInfo = (Account)Account.Parse(br),
            premium_free_remain_second = br.ReadInt32(),
            buddypoint_free_remain_second = br.ReadInt32(),
            card_count = br.ReadInt32()
        };

    }
}
