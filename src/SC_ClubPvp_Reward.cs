/*
 * Parses a reward reply: the header, a one-byte result, then a four-byte point count, read in that
 * order through the object initializer.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_ClubPvp_Reward {
	public MsgBase msgBase;
	public byte result;
	public int get_point;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_ClubPvp_Reward(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		return new SC_ClubPvp_Reward(){
			msgBase = (MsgBase)MsgBase.Parse(br),
			result = br.ReadByte(),
			get_point = br.ReadInt32()
		};

	}
	#endregion
}
