/*
 * Builds a header-only request under CS_CLUB_PVP_GETPOINT: the constructor stamps the command and
 * the packed size, and WriteArray emits only that header.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ClubPvp_GetPoint {
	public MsgBase msgBase;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_ClubPvp_GetPoint(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_PVP_GETPOINT;
		msgBase.size = Marshal.SizeOf(typeof(CS_ClubPvp_GetPoint));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase);
	}
	#endregion
}
