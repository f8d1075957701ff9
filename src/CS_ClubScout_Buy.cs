/*
 * A request naming a club, an index and a master flag: the constructor sets the header, the caller
 * fills the fields, and WriteArray writes them in declaration order.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_ClubScout_Buy {
	public MsgBase msgBase;
	/// <summary>
	/// MarshalAs I1 makes the flag one byte, so with Pack=1 the body after the header is 1+4+4 = 9
	/// bytes.
	/// </summary>
	[MarshalAs(UnmanagedType.I1)] public bool master;
	public int club_sid;
	public int index;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_ClubScout_Buy(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_SCOUT_BUY;
		msgBase.size = Marshal.SizeOf(typeof(CS_ClubScout_Buy));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.master, this.club_sid, this.index);
	}
	#endregion
}
