/*
 * Parses earlier-season rankings: the header, a one-byte type, a season id and a seconds value,
 * then three ClubPvp_Rank entries read by their own Parse.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_Club_Pvp_Before_Rank {
	public MsgBase msgBase;
	public byte type;
	public int before_season_id;
	public int vaild_second;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public ClubPvp_Rank[] rank;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_Club_Pvp_Before_Rank(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		SC_Club_Pvp_Before_Rank target = new SC_Club_Pvp_Before_Rank();
		target.msgBase = (MsgBase)MsgBase.Parse(br);
		target.type = br.ReadByte();
		target.before_season_id = br.ReadInt32();
		target.vaild_second = br.ReadInt32();
		// Three entries are read on every call, matching SizeConst = 3, after 1+4+4 = 9 bytes of
		// scalars.
		target.rank = new ClubPvp_Rank[3];
		for (int n=0; n<target.rank.Length; n++){
			target.rank[n] = (ClubPvp_Rank)ClubPvp_Rank.Parse(br);
		}
		return target;
	}
	#endregion
}
