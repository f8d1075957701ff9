/*
 * Sends a megaphone item use for a club: the header, then club and item ids, then a fixed
 * 1024-byte chat buffer.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_Item_Use_Megaphone {
	public MsgBase msgBase;
	public int club_sid;
	public int item_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)] public byte[] chat;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_Club_Item_Use_Megaphone(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_ITEM_USE_MEGAPHONE;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Item_Use_Megaphone));
		// Allocated at exactly 1024 bytes to match SizeConst, which Marshal.SizeOf already counted
		// in size above.
		chat = new byte[1024];
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.club_sid, this.item_id, this.chat);
	}
	#endregion
}
