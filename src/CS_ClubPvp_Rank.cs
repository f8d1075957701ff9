/*
 * Requests a page of club PvP rankings: the constructor fills the header, the caller sets page,
 * and WriteArray writes the header followed by page.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ClubPvp_Rank {
	public MsgBase msgBase;
	public int page;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_ClubPvp_Rank(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_RANK;
		msgBase.size = Marshal.SizeOf(typeof(CS_ClubPvp_Rank));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.page);
	}
	#endregion
}
