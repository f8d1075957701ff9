/*
 * Parses one ranking page: the header, the page number, then exactly five ClubPvp_Rank entries,
 * each read by its own Parse from the same stream.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_ClubPvp_Rank {
	public MsgBase msgBase;
	public int page;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)] public ClubPvp_Rank[] rank;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_ClubPvp_Rank(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		SC_ClubPvp_Rank target = new SC_ClubPvp_Rank();
		target.msgBase = (MsgBase)MsgBase.Parse(br);
		target.page = br.ReadInt32();
		target.rank = new ClubPvp_Rank[5];
		// Five entries are read on every call, mirroring SizeConst = 5.
		for (int n=0; n<target.rank.Length; n++){
			target.rank[n] = (ClubPvp_Rank)ClubPvp_Rank.Parse(br);
		}
		return target;
	}
	#endregion
}
