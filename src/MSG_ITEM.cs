/*
 * Defines two packed item records and the messages built on them. BasicItem is parsed in place
 * inside SC_Item_Add and SC_Item_Update, right after the header. SC_Item_Remove carries only an
 * 8-byte sid, and SC_Item_List carries only a flag and a count. The single outgoing request is
 * header-only: it gets its command code and marshaled size in the constructor before WriteArray
 * passes msgBase to CNetConverter.WriteFields.
 */
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Fixed 56-byte layout: 8 + 4 + 1 + 1 + 2, then five option ids and five option values at 4 bytes
/// each. The option arrays are parsed as two separate runs, all ids before all values, not as
/// id/value pairs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicItem 
{
	public long sid;
	public int id;
	public byte level;
	public byte favorite;
	public ushort fail_count;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] option_id;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] option_value;
	public static object Parse(BinaryReader br)
	{
		BasicItem basicItem;
		basicItem = new BasicItem();
		basicItem.sid = br.ReadInt64();
		basicItem.id = br.ReadInt32();
		basicItem.level = br.ReadByte();
		basicItem.favorite = br.ReadByte();
		basicItem.fail_count = br.ReadUInt16();
		basicItem.option_id = new int[5];
		for (int i_ = 0; i_ < basicItem.option_id.Length; i_++)
		{
			basicItem.option_id[i_] = br.ReadInt32();
		}
		basicItem.option_value = new int[5];
		for (int i_ = 0; i_ < basicItem.option_value.Length; i_++)
		{
			basicItem.option_value[i_] = br.ReadInt32();
		}
		return basicItem;
	}

}

/// <summary>
/// Unlike BasicItem, this record has no sid, favorite or fail_count and is 4 + 1 + 20 + 20 = 45
/// bytes. Parse reads it in the same ids-then-values order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct BasicItemInfo 
{
	public int iItemID;
	public byte iItemLevel;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] iItemOptionID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] iItemOptionValue;
	public static object Parse(BinaryReader br)
	{
		BasicItemInfo basicItemInfo;
		basicItemInfo = new BasicItemInfo();
		basicItemInfo.iItemID = br.ReadInt32();
		basicItemInfo.iItemLevel = br.ReadByte();
		basicItemInfo.iItemOptionID = new int[5];
		for (int i_ = 0; i_ < basicItemInfo.iItemOptionID.Length; i_++)
		{
			basicItemInfo.iItemOptionID[i_] = br.ReadInt32();
		}
		basicItemInfo.iItemOptionValue = new int[5];
		for (int i_ = 0; i_ < basicItemInfo.iItemOptionValue.Length; i_++)
		{
			basicItemInfo.iItemOptionValue[i_] = br.ReadInt32();
		}
		return basicItemInfo;
	}

}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Add
{
	public MsgBase msgBase;
	public BasicItem item;
	public SC_Item_Add()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Item_Add curse_;
		curse_ = new SC_Item_Add();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.item = (BasicItem) BasicItem.Parse(br);
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Update
{
	public MsgBase msgBase;
	public BasicItem item;
	public SC_Item_Update()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Item_Update curse_;
		curse_ = new SC_Item_Update();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.item = (BasicItem) BasicItem.Parse(br);
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_Remove
{
	public MsgBase msgBase;
	public long sid;
	public SC_Item_Remove()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Item_Remove curse_;
		curse_ = new SC_Item_Remove();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.sid = br.ReadInt64();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Item_List
{
	public MsgBase msgBase;
	public CS_Item_List()
	{
		this.msgBase.msg = MSG_COMMAND.CS_ITEM_LIST;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_Item_List));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase);
		
	}
	
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Item_List
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.I1)]
	public bool login_send;
	public int count;
	public SC_Item_List()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Item_List clazz;
		clazz = new SC_Item_List();
		clazz.msgBase = (MsgBase) MsgBase.Parse(br);
		// Any nonzero byte counts as true. MarshalAs I1 declares the field as one byte, which
		// matches this single-byte read.
		clazz.login_send = br.ReadByte() != 0;
		clazz.count = br.ReadInt32();
		return clazz;
	}
}
