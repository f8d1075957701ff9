/*
 * Parses the megaphone reply: the header, then one result byte. Its layout matches
 * SC_Club_Item_Use, a header plus one byte.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Item_Use_Megaphone {
	public MsgBase msgBase;
	public byte result;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_Club_Item_Use_Megaphone(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		return new SC_Club_Item_Use_Megaphone(){
			msgBase = (MsgBase)MsgBase.Parse(br),
			result = br.ReadByte()
		};

	}
	#endregion
}
