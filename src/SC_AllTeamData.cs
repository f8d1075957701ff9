/*
 * Reads a header followed by two 4-byte integers, the main team index and a team count; nothing
 * after the count is read here.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_AllTeamData
{
    public MsgBase msgBase;
    public int main_team_index;
    public int TeamCount;

    public static object Parse(BinaryReader br)
    {
        return new SC_AllTeamData
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            main_team_index = br.ReadInt32(),
            TeamCount = br.ReadInt32()
        };
    }
}
