/*
 * Holds two team requests and one reply. CS_UpdateTeam and CS_MainTeam set their command and
 * marshaled size in the constructor, then write the header and fields through
 * CNetConverter.WriteFields. SC_MainTeam reads the header, then main_team_id and error_code, one
 * byte each.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_UpdateTeam
{
    public MsgBase msgBase;
    public Team updated_team;
    public int ability;

    /// <summary>
    /// The size covers the header, the 90-byte Team and the 4-byte ability, because Marshal.SizeOf
    /// follows the packed layout, including the team's fixed array of 11 handles.
    /// </summary>
    public CS_UpdateTeam()
    {
        msgBase.msg = MSG_COMMAND.CS_UPDATE_TEAM;
        msgBase.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CS_UpdateTeam));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw,
            msgBase,
            updated_team,
            ability
            );
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_MainTeam
{
    public MsgBase msgBase;
    public byte team_id;

    public CS_MainTeam()
    {
        msgBase.msg = MSG_COMMAND.CS_MAIN_TEAM;
        msgBase.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CS_MainTeam));
    }

    public void WriteArray(BinaryWriter bw)
    {
        CNetConverter.WriteFields(bw,
            msgBase,
            team_id
            );
    }
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_MainTeam
{
    public MsgBase msgBase;
    public byte main_team_id;
    public byte error_code;

    public static object Parse(BinaryReader br)
    {
        return new SC_MainTeam
        {
            msgBase = (MsgBase)MsgBase.Parse(br),
            main_team_id = br.ReadByte(),
            error_code = br.ReadByte()
        };
    }
}
