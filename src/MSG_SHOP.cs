/*
 * Holds outgoing requests that carry fixed-length byte buffers, along with incoming replies parsed
 * from a BinaryReader. The request constructors set the command code and the Marshal.SizeOf size,
 * and WriteArray passes the header and fields to CNetConverter.WriteFields. Each Parse reads the
 * header first and then the fields in declaration order.
 */
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_BuyGold
{
	public MsgBase msgBase;
	public int id;
	public CS_BuyGold()
	{
		this.msgBase.msg = MSG_COMMAND.CS_BUY_GOLD;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_BuyGold));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, id);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_ShopBuyStoneForIOS
{
	public MsgBase msgBase;
	public int id;
	/// <summary>
	/// Both arrays start at their SizeConst lengths. msgBase.size comes from those SizeConst
	/// values, not from the arrays, so fill them in place rather than replacing them with arrays of
	/// another length. The body is 4 + 20 + 8192 = 8216 bytes after the header.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public int[] selection_id = new int[5];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8192)]
	public byte[] receipt = new byte[8192];
	public CS_ShopBuyStoneForIOS()
	{
		this.msgBase.msg = MSG_COMMAND.CS_BUY_STONE_FOR_IOS;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_ShopBuyStoneForIOS));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, id, selection_id, receipt);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_PurchaseTransaction
{
	public MsgBase msgBase;
	/// <summary>
	/// type is one byte and transaction_id is a fixed 30-byte buffer, so size counts 31 bytes after
	/// the header.
	/// </summary>
	public byte type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[] transaction_id = new byte[30];
	public CS_PurchaseTransaction()
	{
		this.msgBase.msg = MSG_COMMAND.CS_PURCHASE_TRANSACTION;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_PurchaseTransaction));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, type, transaction_id);
		
	}
}

/// <summary>
/// Same 31-byte body as CS_PurchaseTransaction; only the command code set in the constructor
/// differs.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_PurchaseTransaction_Lebi
{
	public MsgBase msgBase;
	public byte type;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[] transaction_id = new byte[30];
	public CS_PurchaseTransaction_Lebi()
	{
		this.msgBase.msg = MSG_COMMAND.CS_PURCHASE_TRANSACTION_LEBI;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_PurchaseTransaction_Lebi));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase, type, transaction_id);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_PurchaseTransaction
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[] transaction_id;
	public byte error_code;
	public byte type;
	public SC_PurchaseTransaction()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_PurchaseTransaction curse_;
		curse_ = new SC_PurchaseTransaction();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		// The 30 transaction bytes are kept raw, and error_code and type follow as single bytes,
		// 32 bytes in all after the header.
		curse_.transaction_id = br.ReadBytes(30);
		curse_.error_code = br.ReadByte();
		curse_.type = br.ReadByte();
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_PurchaseUnknown
{
	public MsgBase msgBase;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
	public byte[] transaction_id;
	public SC_PurchaseUnknown()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_PurchaseUnknown curse_;
		curse_ = new SC_PurchaseUnknown();
		curse_.transaction_id = br.ReadBytes(30);
		return curse_;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_BuyGold
{
	public MsgBase msgBase;
	public int result;
	public int id;
	public SC_BuyGold()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_BuyGold curse_;
		curse_ = new SC_BuyGold();
		curse_.msgBase = (MsgBase) MsgBase.Parse(br);
		curse_.result = br.ReadInt32();
		curse_.id = br.ReadInt32();
		return curse_;
	}
}
