/*
 * Holds one recall entry's data taken from a BasicRecallInfo, with its end time measured from the
 * local clock.
 */
using System;

/// <summary>リコール情報を保存するナニか </summary>
public class RecallInfo {
	public int RecallID { get; private set; }
	public int RecallCardBaseID { get; private set; }
	public bool IsRecalled { get; set; }
	public DateTime StartDate { get; private set; }
	public DateTime EndDate { get; private set; }
	public uint TermSec { get; private set; }

	public void SetData(ref BasicRecallInfo info) {
		RecallID = info.recall_id;
		RecallCardBaseID = info.card_base_id;
		IsRecalled = info.is_recalled == 1;	
		StartDate = Util.GetDateTimeByServer(Util.GetStringTrimNull(info.start_date));
		StartDate = StartDate.AddSeconds(-SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);
		// EndDate is the local time now plus remain_time seconds, e.g. 3600 gives one hour from
		// this call, and IsValidDate compares it against DateTime.Now.
		EndDate = DateTime.Now.AddSeconds(info.remain_time);
		TermSec = (uint)(EndDate - StartDate).TotalSeconds;
	}

	public bool IsValidDate() {
		return DateTime.Now < EndDate;
	}
}
