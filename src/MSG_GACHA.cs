/*
 * Declares one header-only outgoing request and two incoming messages whose bodies are flat runs
 * of 32-bit ints. The request constructor sets the command code and the marshaled size, and
 * WriteArray sends only msgBase. Each Parse reads the header through MsgBase.Parse, then the ints
 * in declaration order.
 */
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_Gacha_Page
{
	public MsgBase msgBase;
	public CS_Gacha_Page()
	{
		this.msgBase.msg = MSG_COMMAND.CS_GACHA_PAGE;
		this.msgBase.size = Marshal.SizeOf(typeof(CS_Gacha_Page));
	}
	
	public void WriteArray(BinaryWriter bw)
	{
		CNetConverter.WriteFields(bw, msgBase);
		
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Gacha_Page
{
	public MsgBase msgBase;
	public int index;
	public int event_tab_type;
	public int color_tab_type;
	public int event_tab_remain_second;
	public int color_tab_remain_second;
	public int event_tab_remain_second_max;
	public int color_tab_remain_second_max;
	public int premium_free_remain_second;
	public int buddypoint_free_remain_second;
	public int mile;
	public int event_tab_lv5;
	public int event_tab_lv4;
	public int color_tab_lv5;
	public int color_tab_lv4;
	public SC_Gacha_Page()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Gacha_Page gacha;
		gacha = new SC_Gacha_Page();
		gacha.msgBase = (MsgBase) MsgBase.Parse(br);
		// Fourteen ints are read in declaration order, 56 bytes after the header. ReadInt32 throws
		// EndOfStreamException if the stream runs out partway, so no half-filled object is
		// returned.
		gacha.index = br.ReadInt32();
		gacha.event_tab_type = br.ReadInt32();
		gacha.color_tab_type = br.ReadInt32();
		gacha.event_tab_remain_second = br.ReadInt32();
		gacha.color_tab_remain_second = br.ReadInt32();
		gacha.event_tab_remain_second_max = br.ReadInt32();
		gacha.color_tab_remain_second_max = br.ReadInt32();
		gacha.premium_free_remain_second = br.ReadInt32();
		gacha.buddypoint_free_remain_second = br.ReadInt32();
		gacha.mile = br.ReadInt32();
		gacha.event_tab_lv5 = br.ReadInt32();
		gacha.event_tab_lv4 = br.ReadInt32();
		gacha.color_tab_lv5 = br.ReadInt32();
		gacha.color_tab_lv4 = br.ReadInt32();
		return gacha;
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_Gacha_Cooltime_Update
{
	public MsgBase msgBase;
	public int premium_free_remain_second;
	public int buddypoint_free_remain_second;
	public SC_Gacha_Cooltime_Update()
	{
	}

	public static object Parse(BinaryReader br)
	{
		SC_Gacha_Cooltime_Update gacha;
		gacha = new SC_Gacha_Cooltime_Update();
		gacha.msgBase = (MsgBase) MsgBase.Parse(br);
		// These are the same two fields that SC_Gacha_Page carries, read here as an 8-byte body.
		gacha.premium_free_remain_second = br.ReadInt32();
		gacha.buddypoint_free_remain_second = br.ReadInt32();
		return gacha;
	}
}
