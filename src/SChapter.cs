using System;
using System.IO;

/// <summary>
/// A special (event) chapter: the Chapter fields, then its kind, text and schedule. Days are
/// yyyyMMdd numbers and times hours (Util.GetDateTime); a 0 day leaves that side open.
/// chapter_day is an eDAY mask of the weekdays it runs.
/// </summary>
public class SChapter : Chapter
{
	public eSPECIALCHAPTER chapter_type { get; set; }
	public string chapter_explanation { get; set; }
	public int chapter_language { get; set; }
	public int chapter_List_num { get; set; }
	public int chapter_List_num_turn { get; set; }
	public int chapter_repeat { get; set; }
	public int chapter_reset_count { get; set; }
	public int chapter_schedule { get; set; }
	public int chapter_day { get; set; }
	public int chapter_start_day { get; set; }
	public int chapter_start_time { get; set; }
	public int chapter_end_day { get; set; }
	public int chapter_end_time { get; set; }

	/// <summary>
	/// Limited-time (guerrilla) chapters.
	/// </summary>
	public bool IsGuerrilla { get { return chapter_type == eSPECIALCHAPTER.LIMIT; } }

	/// <summary>
	/// True while nowTime is strictly inside the start and end dates.
	/// </summary>
	public bool IsValidDate(DateTime nowTime)
	{
		DateTime startTime = chapter_start_day != 0 ? Util.GetDateTime(chapter_start_day.ToString(), chapter_start_time) : DateTime.MinValue;
		DateTime endTime = chapter_end_day != 0 ? Util.GetDateTime(chapter_end_day.ToString(), chapter_end_time) : DateTime.MaxValue;
		return nowTime > startTime && nowTime < endTime;
	}

	/// <summary>
	/// The Chapter fields, then the schedule fields in the order of the properties. Read takes them
	/// back in this order.
	/// </summary>
	public new void Write(BinaryWriter bw)
	{
		base.Write(bw);
		bw.Write((int)chapter_type);
		bw.Write(chapter_explanation);
		bw.Write(chapter_language);
		bw.Write(chapter_List_num);
		bw.Write(chapter_List_num_turn);
		bw.Write(chapter_repeat);
		bw.Write(chapter_reset_count);
		bw.Write(chapter_schedule);
		bw.Write(chapter_day);
		bw.Write(chapter_start_day);
		bw.Write(chapter_start_time);
		bw.Write(chapter_end_day);
		bw.Write(chapter_end_time);
	}

	public static new SChapter Read(BinaryReader br)
	{
		SChapter data = ReadChapter(br, new SChapter());
		data.chapter_type = (eSPECIALCHAPTER)br.ReadInt32();
		data.chapter_explanation = br.ReadString();
		data.chapter_language = br.ReadInt32();
		data.chapter_List_num = br.ReadInt32();
		data.chapter_List_num_turn = br.ReadInt32();
		data.chapter_repeat = br.ReadInt32();
		data.chapter_reset_count = br.ReadInt32();
		data.chapter_schedule = br.ReadInt32();
		data.chapter_day = br.ReadInt32();
		data.chapter_start_day = br.ReadInt32();
		data.chapter_start_time = br.ReadInt32();
		data.chapter_end_day = br.ReadInt32();
		data.chapter_end_time = br.ReadInt32();
		return data;
	}
}
