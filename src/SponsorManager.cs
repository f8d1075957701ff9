using System.Collections.Generic;

/// <summary>
/// The sponsor missions (SMissionList: the daily sponsor first, the season sponsor second, as
/// SC_SponsorList gives them) and the chain missions (CMissionList), with the season's end.
/// </summary>
public class SponsorManager : Singleton<SponsorManager>
{
	public List<BasicSponsorMission> SMissionList = new List<BasicSponsorMission>();
	public List<BasicChainMission> CMissionList = new List<BasicChainMission>();

	public System.DateTime SeasonEndTime { get; set; }
	public uint SeasonTermSec { get; set; }

	/// <summary>
	/// Set when the sponsor popup is to open as soon as the sponsor list arrives.
	/// </summary>
	public bool m_bReqShowPopup = false;

	private SponsorManager()
	{
	}

	public BasicSponsorMission? GetSMission(int sponsorId)
	{
		int idx = SMissionList.FindIndex(m => m.sponsor_id == sponsorId);
		return idx < 0 ? (BasicSponsorMission?)null : SMissionList[idx];
	}

	public BasicSponsorMission? GetSMissionIndex(int idx)
	{
		return idx < SMissionList.Count ? SMissionList[idx] : (BasicSponsorMission?)null;
	}

	/// <summary>
	/// Replaces the stored entry with the same sponsor id. It is written in place, without marking
	/// the list changed, because NetworkManager calls this from inside a foreach over the list.
	/// </summary>
	public void SetSMission(BasicSponsorMission mission)
	{
		int idx = SMissionList.FindIndex(m => m.sponsor_id == mission.sponsor_id);
		if (idx >= 0) System.Runtime.InteropServices.CollectionsMarshal.AsSpan(SMissionList)[idx] = mission;
	}

	public BasicChainMission? GetCMission(int missionId)
	{
		int idx = CMissionList.FindIndex(m => m.mission_id == missionId);
		return idx < 0 ? (BasicChainMission?)null : CMissionList[idx];
	}

	/// <summary>
	/// Replaces the stored entry with the same mission id.
	/// </summary>
	public void SetCMission(BasicChainMission mission)
	{
		int idx = CMissionList.FindIndex(m => m.mission_id == mission.mission_id);
		if (idx >= 0) CMissionList[idx] = mission;
	}

	/// <summary>
	/// Missions with a reward to collect come first and collected ones last; the same state sorts
	/// by mission id.
	/// </summary>
	public static int SortByComplete(BasicChainMission a, BasicChainMission b)
	{
		int result = StatusOrder(a.status).CompareTo(StatusOrder(b.status));
		return result != 0 ? result : a.mission_id.CompareTo(b.mission_id);
	}

	private static int StatusOrder(byte status)
	{
		if (status == (byte)eMissionStatus.COMPLTE) return 0;
		if (status == (byte)eMissionStatus.COMPLTE_RECEIVE) return 2;
		return 1;
	}
}
