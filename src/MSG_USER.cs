/*
 * Defines packed messages built around fixed-length identifier buffers of 16, 20 and 40 bytes,
 * plus two replies whose body is a single int. Requests set their command code and Marshal.SizeOf
 * size in the constructor and are serialized by WriteArray through CNetConverter.WriteFields.
 * Replies are rebuilt by Parse, header first, then fields in declaration order.
 */
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Disconnect
{
	public MsgBase msgBase;
	public int result;
	public SC_Disconnect()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Disconnect curse_;
		curse_ = new SC_Disconnect();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.result = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateFriendCount
{
	public MsgBase msgBase;
	public int fri;
	public SC_UpdateFriendCount()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_UpdateFriendCount curse_;
		curse_ = new SC_UpdateFriendCount();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.fri = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_GuestBind
{
	public MsgBase msgBase;
	public int game_index;
	public byte choice_another_account;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid = new byte[16];
	public CS_GuestBind()
	{
		this.msgBase.msg = MSG_COMMAND.CS_GUEST_BIND;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_GuestBind));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, game_index, choice_another_account, new_uid);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GuestBind
{
	public MsgBase msgBase;
	public byte error_code;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] new_hub_id;
	public SC_GuestBind()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_GuestBind curse_;
		curse_ = new SC_GuestBind();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		// error_code is read before the two buffers here, whereas SC_GuestExistData reads it after
		// them, so each Parse has to keep its own order.
		curse_.error_code = br.ReadByte();
		curse_.new_uid = br.ReadBytes(16);
		curse_.new_hub_id = br.ReadBytes(20);
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_GuestExistData
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid = new byte[16];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] new_hub_id = new byte[20];
	public CS_GuestExistData()
	{
		this.msgBase.msg = MSG_COMMAND.CS_GUEST_EXIST_DATA;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_GuestExistData));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, new_uid, new_hub_id);
		
	}
} 

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_GuestExistData
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public byte[] new_uid;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
	public byte[] new_hub_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
	public byte[] exist_nickname;
	public byte error_code;
	public SC_GuestExistData()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_GuestExistData curse_;
		curse_ = new SC_GuestExistData();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.new_uid = br.ReadBytes(16);
		curse_.new_hub_id = br.ReadBytes(20);
		// The nickname stays as 40 raw bytes with no decoding; the body totals 16 + 20 + 40 + 1 =
		// 77 bytes.
		curse_.exist_nickname = br.ReadBytes(40);
		curse_.error_code = br.ReadByte();
		return curse_;
	}
}
