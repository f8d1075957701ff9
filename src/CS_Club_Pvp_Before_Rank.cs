/*
 * Asks for earlier-season club PvP rankings selected by a one-byte type; with Pack=1 the body
 * after the header is that single byte.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_Pvp_Before_Rank {
	public MsgBase msgBase;
	public byte type;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_Club_Pvp_Before_Rank(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_BEFORE_RANK;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Pvp_Before_Rank));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.type);
	}
	#endregion
}
