/*
 * Parses a point reply: the header, a season id, a one-byte season type and the points.
 * Initializer assignments run in written order, so the reads follow the wire order, 4+1+4 bytes
 * after the header.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_ClubPvp_GetPoint {
	public MsgBase msgBase;
	public int season_id;
	public byte season_type;
	public int get_point;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_ClubPvp_GetPoint(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		return new SC_ClubPvp_GetPoint(){
			msgBase = (MsgBase)MsgBase.Parse(br),
			season_id = br.ReadInt32(),
			season_type = br.ReadByte(),
			get_point = br.ReadInt32()
		};

	}
	#endregion
}
