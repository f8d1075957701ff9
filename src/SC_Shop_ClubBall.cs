/*
 * Parses the club ball shop reply: after the header come a result byte, two four-byte ints and a
 * two-byte reset_count read with ReadInt16, 11 bytes in all.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Shop_ClubBall {
	public MsgBase msgBase;
	public byte result;
	public int remain;
	public int remain_cost;
	public short reset_count;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_Shop_ClubBall(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		return new SC_Shop_ClubBall(){
			msgBase = (MsgBase)MsgBase.Parse(br),
			result = br.ReadByte(),
			remain = br.ReadInt32(),
			remain_cost = br.ReadInt32(),
			reset_count = br.ReadInt16()
		};

	}
	#endregion
}
