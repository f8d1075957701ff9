/*
 * A request carrying one club id under CS_CLUB_PVP_MEM_RANK: the constructor fills the header, the
 * caller sets club_sid, and WriteArray writes the header and then the id.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ClubPvp_Member_Rank {
	public MsgBase msgBase;
	public int club_sid;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_ClubPvp_Member_Rank(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_MEM_RANK;
		msgBase.size = Marshal.SizeOf(typeof(CS_ClubPvp_Member_Rank));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.club_sid);
	}
	#endregion
}
