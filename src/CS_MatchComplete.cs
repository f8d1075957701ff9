/*
 * Builds and reads the match-completion message. The constructor stamps the header with its
 * command and the marshaled size of the whole class. WriteArray hands the header and fields to
 * CNetConverter.WriteFields in layout order, and Parse reads them back in that same order.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MatchComplete
{
    public MsgBase msgBase;
    public int match_id; // match_id
    public byte point;
    public byte lose_point; // 실점
    public uint score;
    public uint first_score; // 방제
    public byte team_id; // 출전팀
    public byte ismvp; // MVP였는지여부
    public byte isletha_finish;       // 정조준 끝이면 1, 아니면 0.
    public byte isspeedgame;       // 스피드 게임이면 1, 아니면 0.
    
    /// <summary>
    /// Marshal.SizeOf measures the packed layout, so msgBase.size covers the header plus the
    /// 4+1+1+4+4+1+1+1+1 = 18 bytes of fields after it.
    /// </summary>
    public CS_MatchComplete()
    {
        msgBase.msg = MSG_COMMAND.CS_MATCH_COMPLETE;
        msgBase.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CS_MatchComplete));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw,
            msgBase,
            match_id,
            point,
            lose_point,
            score,
            first_score,
            team_id,
            ismvp,
            isletha_finish,
            isspeedgame
        );

    }

    /// <summary>
    /// The object initializer runs the constructor first, which sets the header, then replaces
    /// msgBase with the header parsed from the stream.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new CS_MatchComplete
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            match_id = br.ReadInt32(),
            point = br.ReadByte(),
            lose_point = br.ReadByte(),
            score = br.ReadUInt32(),
            first_score = br.ReadUInt32(),
            team_id = br.ReadByte(),
            ismvp = br.ReadByte(),
            isletha_finish = br.ReadByte(),
            isspeedgame = br.ReadByte()
        };
    }
};
