/*
 * Asks to use an item for a club, sending club_sid, item_id and param after the header; the size
 * counts the header plus these three four-byte ints.
 */
using System.Runtime.InteropServices;
using System.IO;
[StructLayout(LayoutKind.Sequential, Pack=1)]
public class CS_Club_Item_Use {
	public MsgBase msgBase;
	public int club_sid;
	public int item_id;
	public int param;
	#region 생성자 (C,C++ 포팅을 위해 배열 기능만들때는 사용금지)
	public CS_Club_Item_Use(){
		msgBase.msg = MSG_COMMAND.CS_CLUB_ITEM_USE;
		msgBase.size = Marshal.SizeOf(typeof(CS_Club_Item_Use));
	}
	#endregion
	#region 바이트배열로 변환하는 인터페이스
	public void WriteArray(BinaryWriter bw){
		CNetConverter.WriteFields(bw, this.msgBase, this.club_sid, this.item_id, this.param);
	}
	#endregion
}
