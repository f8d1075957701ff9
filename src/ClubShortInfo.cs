/*
 * Reads an 81-byte packed club summary (4+60+4+5+4+4) in declaration order; the 60-byte name and
 * the 5-byte iInvest array stay raw.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct ClubShortInfo
{
    public int iClub_sid;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
    public byte[] szClubName;
    public int iEmblem;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public byte[] iInvest;
    public int nClubBall;
    public int remain_second;
    /// <summary>
    /// ReadBytes returns shorter arrays if the stream ends early, while the integer reads throw
    /// instead.
    /// </summary>
    public static object Parse(BinaryReader br)
    {
        return new ClubShortInfo
        {
            iClub_sid = br.ReadInt32(),
            szClubName = br.ReadBytes(60),
            iEmblem = br.ReadInt32(),
            iInvest = br.ReadBytes(5),
            nClubBall = br.ReadInt32(),
            remain_second = br.ReadInt32()
        };
    }
}
