/*
 * Pairs a scout info request with its reply. The request class stamps its header and writes master
 * and club_sid after it. The reply is built only through Parse, which reads each field from the
 * stream in the same order it is declared.
 */
using System.Runtime.InteropServices;
using System.IO;

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ClubScout_Info {
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.I1)] public bool master;
	public int club_sid;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_ClubScout_Info(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_SCOUT_INFO;
		msgBase.size = Marshal.SizeOf(typeof(CS_ClubScout_Info));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.master, this.club_sid);
	}
	#endregion
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public class SC_ClubScout_Info {
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.I1)] public bool master;
	public int id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public int[] item_remain;
	public int point;
	public int remain_second;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public SC_ClubScout_Info(){
	}
	#endregion

	#region 바이트배열로 전달된 메시지를 구조체로 해석하는 인터페이스
	public static object Parse(BinaryReader br){
		SC_ClubScout_Info target = new SC_ClubScout_Info();
		target.msgBase = (MsgBase)MsgBase.Parse(br);
		// Any nonzero byte reads as true, matching the one-byte bool layout declared above.
		target.master = (br.ReadByte() == 0)?false:true;
		target.id = br.ReadInt32();
		// The array stays null until Parse allocates it; six ints mirror SizeConst = 6 and consume
		// 24 bytes.
		target.item_remain = new int[6];
		for (int n=0; n<target.item_remain.Length; n++){
			target.item_remain[n] = br.ReadInt32();
		}
		target.point = br.ReadInt32();
		target.remain_second = br.ReadInt32();
		return target;
	}
	#endregion
}
