/*
 * Parses a reply that gives a club id and a count after the header; the object initializer
 * performs the reads top to bottom, matching field order.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_ClubPvp_Member_Rank {
	public MsgBase msgBase;
	public int club_sid;
	public int count;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_ClubPvp_Member_Rank(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		return new SC_ClubPvp_Member_Rank(){
			msgBase = (MsgBase)MsgBase.Parse(br),
			club_sid = br.ReadInt32(),
			count = br.ReadInt32()
		};

	}
	#endregion
}
