/*
 * Reads three server messages that all begin with the same header: a match count, one updated
 * 20-byte BasicMatch, or one updated 90-byte Team. Each Parse passes nested records to their own
 * Parse methods on the same reader, so the header must be read first.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllNormalMatch
{
    public MsgBase msgBase;
    public int match_count;

    public static object Parse(BinaryReader br)
    {
        return new SC_AllNormalMatch
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            match_count = br.ReadInt32()
        };
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateMatch
{
    public MsgBase msgBase;
    public BasicMatch updateMatch;

    public static object Parse(BinaryReader br)
    {
        return new SC_UpdateMatch
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            updateMatch = (BasicMatch)BasicMatch.Parse(br),
        };
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateTeam
{
    public MsgBase msgBase;
    public Team updated_team;

    public static object Parse(BinaryReader br)
    {
        return new SC_UpdateTeam
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            updated_team = (Team)Team.Parse(br)
        };
    }
}
