/*
 * Header-only shop request under CS_SHOP_CLUB_BALL: the constructor stamps the command and size,
 * and WriteArray sends nothing else.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Shop_ClubBall {
	public MsgBase msgBase;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_Shop_ClubBall(){
		msgBase.msg = MSG_COMMAND.CS_SHOP_CLUB_BALL;
		msgBase.size = Marshal.SizeOf(typeof(CS_Shop_ClubBall));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase);
	}
	#endregion
}
