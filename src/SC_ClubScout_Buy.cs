/*
 * Parses a scout purchase reply: after the header come result, buy type and the master flag as
 * single bytes, then id, six remaining counts and point.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_ClubScout_Buy {
	public MsgBase msgBase;
	public byte result;
	public byte buy_type;
	[MarshalAs(UnmanagedType.I1)] public bool master;
	public int id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public int[] item_remain;
	public int point;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_ClubScout_Buy(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		SC_ClubScout_Buy target = new SC_ClubScout_Buy();
		target.msgBase = (MsgBase)MsgBase.Parse(br);
		target.result = br.ReadByte();
		target.buy_type = br.ReadByte();
		// Nonzero means true; only zero gives false.
		target.master = (br.ReadByte() == 0)?false:true;
		target.id = br.ReadInt32();
		// Six ints follow the three one-byte fields, so the body totals 3+4+24+4 = 35 bytes.
		target.item_remain = new int[6];
		for (int n=0; n<target.item_remain.Length; n++){
			target.item_remain[n] = br.ReadInt32();
		}
		target.point = br.ReadInt32();
		return target;
	}
	#endregion
}
