/*
 * Holds packed messages with 1-byte alignment: one outgoing request and several incoming messages
 * that are rebuilt from a BinaryReader. The request constructor stamps the command code and the
 * marshaled size into msgBase. A sender sets the request's fields and then calls WriteArray, which
 * passes the header and the fields to CNetConverter.WriteFields in declaration order. Each Parse
 * reads the header through MsgBase.Parse, then reads the rest in declaration order as
 * little-endian values. It returns the result boxed as object, so the caller must cast it.
 */
using System.IO;
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_CardLock
{
	public MsgBase msgBase;
	public long card_sid;
	/// <summary>
	/// MarshalAs I1 makes this bool count as one byte in Marshal.SizeOf rather than the default
	/// four-byte BOOL, so size is the header plus 8 bytes for card_sid plus 1.
	/// </summary>
	[MarshalAs(UnmanagedType.I1)]
	public bool iFavorite = false;
	public CS_CardLock()
	{
		this.msgBase.msg = MSG_COMMAND.CS_CARD_LOCK;
		// Marshal.SizeOf measures the marshaled layout of the whole class, header included, so
		// adding or reordering a field changes the size that is sent.
		this.msgBase.size = Marshal.SizeOf(typeof(CS_CardLock));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, card_sid, iFavorite);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_CardLock
{
	public MsgBase msgBase;
	public int result;
	public SC_CardLock()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_CardLock curse_;
		curse_ = new SC_CardLock();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.result = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateInvenCount
{
	public MsgBase msgBase;
	public int inven;
	public SC_UpdateInvenCount()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_UpdateInvenCount curse_;
		curse_ = new SC_UpdateInvenCount();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.inven = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateChainMission
{
	public MsgBase msgBase;
	public int chain_mission_id;
	public byte status;
	public int after_value;
	public SC_UpdateChainMission()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_UpdateChainMission curse_;
		curse_ = new SC_UpdateChainMission();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.chain_mission_id = br.ReadInt32();
		// Pack = 1 leaves no padding around the single status byte, so the body after the header
		// is 4 + 1 + 4 = 9 bytes.
		curse_.status = br.ReadByte();
		curse_.after_value = br.ReadInt32();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateSponsorMission
{
	public MsgBase msgBase;
	public int sponsor_mission_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public byte[] status;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public sbyte[] apply_index;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
	public int[] after_value;
	
	public SC_UpdateSponsorMission()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_UpdateSponsorMission curse_;
		curse_ = new SC_UpdateSponsorMission();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.sponsor_mission_id = br.ReadInt32();
		// The body is 4 + 18 + 18 + 72 = 112 bytes. ReadBytes returns a shorter array if the
		// stream ends early, while the ReadSByte and ReadInt32 loops throw EndOfStreamException
		// instead.
		curse_.status = br.ReadBytes(18);
		curse_.apply_index = new sbyte[18];
		for (int i_ = 0; i_ < curse_.apply_index.Length; i_++)
		{
			curse_.apply_index[i_] = br.ReadSByte();
		}
		curse_.after_value = new int[18];
		for (int i_ = 0; i_ < curse_.after_value.Length; i_++)
		{
			curse_.after_value[i_] = br.ReadInt32();
		}
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateGachaSavedPoint
{
	public MsgBase msgBase;
	public int point;
	public SC_UpdateGachaSavedPoint()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_UpdateGachaSavedPoint curse_;
		curse_ = new SC_UpdateGachaSavedPoint();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.point = br.ReadInt32();
		return curse_;
	}
}
