/*
 * Keeps the player's currencies, regenerating resources, buffs, team affection and event schedules
 * in one scene singleton that UI widgets observe. Most asset setters write into the shared
 * PlayerAsset and then call every registered PlayerAssetUpdater, so the UI redraws on each change.
 * Regeneration works from absolute target times: each *_RemainRefill_Time setter turns a
 * millisecond delay into a DateTime, FixedUpdate turns those back into Show* countdowns every
 * step, and when one reaches zero a Refresh method grants the earned units and sets the next
 * delay. FixedUpdate also prunes expired buffs through UpdateBuffItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PlayerAssetManager : SingletonBehaviour<PlayerAssetManager>
{

	/// <summary>
	/// Refill intervals are in milliseconds, since they are added with AddMilliseconds and compared
	/// against TotalMilliseconds countdowns.
	/// </summary>
	public const int c_nSTRefillTime		= 300000;	// 5분 간격, 5분 정수
	public const int c_nBPRefillTime		= 180000;	// 3분 간격, 3분 정수
	public const int c_nGlobeRefillTime		= 1800000;	// 30분 간격
	public const int c_nClubGlobeRefillTime	= 41400000;
	/// <summary>
	/// Caps applied by the Globe and ClubGlobe setters and by the FixedUpdate refill checks.
	/// </summary>
	public const int c_nMaxGlobe			= 4;
	public const int c_nMaxClubGlobe		= 2;

	/// <summary>
	/// Absolute times at which the next unit of each resource arrives; FixedUpdate derives the
	/// Show* countdowns from them, so they are set through the *_RemainRefill_Time setters.
	/// </summary>
	private System.DateTime SP_RemainRefill_Time_Date;
	private int nSP_RemainRefill_Time;

	private System.DateTime ST_RemainRefill_Time_Date;
	/// <summary>
	/// Last delay passed to ST_RemainRefill_Time, used there to compute how long until stamina is
	/// full.
	/// </summary>
	private int nST_RemainRefill_Time;

	private System.DateTime Globe_RemainRefill_Time_Date;
	private System.DateTime ClubGlobe_RemainRefill_Time_Date;

	/// <summary>
	/// Widgets notified by UpdateUpdater; a HashSet, so a widget registered twice is still called
	/// once per change.
	/// </summary>
	HashSet<PlayerAssetUpdater>	m_Updaters = new HashSet<PlayerAssetUpdater>();

	public List<BasicBuffInfo> BuffList = new List<BasicBuffInfo>();

	public Dictionary<int, BasicTeamAffection> m_TeamAffectionList = new Dictionary<int, BasicTeamAffection>();

	public List<String> EventBannerNoticeList = new List<string>();

	PlayerAssetManager()
	{
	}

	/// <summary>
	/// Backing store for nearly every property below; AssetInfo exposes it directly, and writes
	/// made through it skip the updaters and the clamps.
	/// </summary>
	PlayerAsset	m_Asset = new PlayerAsset();

	public Int64 Gold
	{
		get { return m_Asset.Gold; }
		// Gold and Cash also call Save after notifying updaters; the other currency setters only
		// notify.
		set
		{
			m_Asset.Gold = value;

			UpdateUpdater();
			Save();
		}
	}

	public Int64 Cash
	{
		get { return m_Asset.Cash; }
		set
		{
			m_Asset.Cash = value;

			UpdateUpdater();
			Save();
		}
	}

	public Int64 GP
	{
		get { return m_Asset.GP; }
		set
		{
			m_Asset.GP = value;

			UpdateUpdater();
		}
	}

	public Int64 FP
	{
		get { return m_Asset.FP; }
		set
		{
			m_Asset.FP = value;

			UpdateUpdater();
		}
	}

	public int GachaTicket
	{
		get { return m_Asset.GachaTicket; }
		set
		{
			m_Asset.GachaTicket = value;

			UpdateUpdater();
		}
	}

	// BOSS

	public bool IsBossOpen
	{
		get { return m_Asset.IsBossOpen; }
		set
		{
			m_Asset.IsBossOpen = value;

			UpdateUpdater();
		}
	}

	public int BossPointIcon
	{
		get { return m_Asset.BossPointIcon; }
		set
		{
			m_Asset.BossPointIcon = value;

			UpdateUpdater();
		}
	}

	public DateTime SeasonEndTime { get; set; }

	public int BossPoint
	{
		get { return m_Asset.BossPoint; }
		set
		{
			m_Asset.BossPoint = value;

			UpdateUpdater();
		}
	}

	// EVENT

	public bool IsEventMileageOpen
	{
		get { return m_Asset.IsEventMileageOpen; }
		set
		{
			m_Asset.IsEventMileageOpen = value;

			UpdateUpdater();
		}
	}

	public int EventMileageIcon
	{
		get { return m_Asset.EventMileageIcon; }
		set
		{
			m_Asset.EventMileageIcon = value;

			UpdateUpdater();
		}
	}

	public int EventMileageSeasonID { get; set; }

	public DateTime EventMileageSeasonEndTime { get; set; }

	public int EventMileage
	{
		get { return m_Asset.EventMileage; }
		set
		{
			m_Asset.EventMileage = value;

			UpdateUpdater();
		}
	}

	// END

	public int DimensionStone
	{
		get { return m_Asset.DimensionStone; }
		set
		{
			m_Asset.DimensionStone = value;

			UpdateUpdater();
		}
	}

	public int PVPScore
	{
		get { return m_Asset.PVPScore; }
		set
		{
			m_Asset.PVPScore = value;

			UpdateUpdater();
		}
	}

	public string NickName
	{
		get { return Util.GetStringTrimNull(m_Asset.NickName); }
	}

	public int ST
	{
		get { return m_Asset.Stamina; }
		// Stores the value unclamped, and RefreshST does its own capping. Reaching the maximum
		// cancels local push 1, the stamina notification that ST_RemainRefill_Time schedules.
		set
		{
			m_Asset.Stamina = value;

			if (m_Asset.Stamina >= m_Asset.MaxStamina)
			{
				// 스테미너 알림 끈다.
				DRATADEXPushManager.Instance.PushPlugin.unRegisterLocalpush(1);
			}

			UpdateUpdater();
		}
	}

	public int BP
	{
		get { return m_Asset.Spirit; }
		// Caps at MaxSpirit but sets no lower bound; the Globe and ClubGlobe setters cap the same
		// way at their constants.
		set
		{
			m_Asset.Spirit = value;

			if (m_Asset.Spirit >= m_Asset.MaxSpirit)
			{
				m_Asset.Spirit = m_Asset.MaxSpirit;
			}

			UpdateUpdater();
		}
	}

	public int Globe
	{
		get { return m_Asset.Globe; }
		set
		{
			m_Asset.Globe = value;

			if (m_Asset.Globe >= c_nMaxGlobe)
			{
				m_Asset.Globe = c_nMaxGlobe;
			}

			UpdateUpdater();
		}
	}

	// 동맹채팅 입장권
	public int ClubGlobe
	{
		get { return m_Asset.ClubGlobe; }
		set
		{
			m_Asset.ClubGlobe = value;

			if (m_Asset.ClubGlobe >= c_nMaxClubGlobe)
			{
				m_Asset.ClubGlobe = c_nMaxClubGlobe;
			}

			UpdateUpdater();
		}
	}

	public ushort Level
	{
		get { return m_Asset.HomeLv; }
		set
		{
			m_Asset.HomeLv = value;

			UpdateUpdater();
		}
	}

	public uint Exp
	{
		get { return m_Asset.HomeExp; }
		set
		{
			m_Asset.HomeExp = value;

			UpdateUpdater();
		}
	}

	public int PureMaxInven
	{
		get { return m_Asset.ExtendInven + 60; }
	}

	/// <summary>
	/// Linear search returning the first buff whose BuffInfo.buff_id matches, or null when none
	/// does.
	/// </summary>
	public BasicBuffInfo GetBasicBuffInfo(int buffid)
	{

		foreach (BasicBuffInfo buff in BuffList)
		{
			BasicBuff basicbuff = ((BasicBuffInfo)buff).BuffInfo;

			if (basicbuff.buff_id == buffid)
				return buff;
		}
		return null;
	}

	public int TeamAffectionCard
	{
		get;
		set;
	}

	public int TeamAffectionId
	{
		get;
		set;
	}

	// 입장권
	public int ClubGlobeResetCount
	{
		get;
		set;
	}

	/// <summary>
	/// Returns null for a missing key, since TryGetValue leaves the out value at its default.
	/// </summary>
	public BasicTeamAffection GetBasicTeamAffection(int nKey)
	{
		BasicTeamAffection basicAffection = null;
		m_TeamAffectionList.TryGetValue(nKey, out basicAffection);
		return basicAffection;
	}

	public string EventHeroineImageName
	{
		get;
		set;
	}

	// ############################
	public int SP_RemainRefill_Time
	{
		// Write-only: records the delay for display and fixes SP_RemainRefill_Time_Date as now
		// plus the delay, which FixedUpdate counts down from.
		set
		{
			ShowRemainSPTime = value;

			if (nSP_RemainRefill_Time != value)
			{
				nSP_RemainRefill_Time = value;
			}

			SP_RemainRefill_Time_Date = DateTime.Now.AddMilliseconds(value);
		}
	}
	public int ST_RemainRefill_Time
	{
		set
		{
			ShowRemainSTTime = value;

			if (nST_RemainRefill_Time != value)
			{
				nST_RemainRefill_Time = value;
			}

			ST_RemainRefill_Time_Date = DateTime.Now.AddMilliseconds(value);

			// 최대 스테미너 충전까지 30분 이상 남았으면 알림 보낸다.
			if (ST < AssetInfo.MaxStamina && Singleton<OptionManager>.Instance.PushOn)
			{
				// Seconds until stamina is full: the current tick's delay plus one full interval
				// for each further point. Example: MaxStamina 50, ST 45 and a delay of 120000 give
				// (120000 + 4 * 300000) / 1000 = 1320 seconds, not over 1800, so the notification
				// is cancelled.
				long nSendSecond = (nST_RemainRefill_Time + (AssetInfo.MaxStamina - ST - 1) * c_nSTRefillTime) / 1000;
				DateTime calSendTime = DateTime.Now.AddSeconds(nSendSecond);
				// The notification is registered only when more than 1800 seconds remain and the
				// local hour of the computed time is 8 or later; otherwise any pending one is
				// cancelled.
				if (nSendSecond > 1800 && calSendTime.Hour >= 8)
				{
					DRATADEXPushManager.Instance.PushPlugin.registerLocalpush(1, SingletonBehaviour<DBManager>.Instance.GetText("ui_pushmessage_title"), SingletonBehaviour<DBManager>.Instance.GetText("ui_pushmessage_stamina"), string.Empty, "bar", "app_icon", string.Empty, "app", nSendSecond);
				}
				else
				{
					DRATADEXPushManager.Instance.PushPlugin.unRegisterLocalpush(1);
				}
			}
			else
			{
				DRATADEXPushManager.Instance.PushPlugin.unRegisterLocalpush(1);
			}
		}
	}

	public int Globe_RemainRefill_Time
	{
		// Globe and ClubGlobe delays only set the display value and target time; no push
		// notification is tied to them.
		set
		{
			ShowRemainGlobeTime = value;

			Globe_RemainRefill_Time_Date = DateTime.Now.AddMilliseconds(value);
		}
	}

	// 입장권
	public int ClubGlobe_RemainRefill_Time
	{
		set
		{
			ShowRemainClubGlobeTime = value;

			ClubGlobe_RemainRefill_Time_Date = DateTime.Now.AddMilliseconds(value);
		}
	}

	/// <summary>
	/// Remaining milliseconds until the next unit, rewritten by FixedUpdate every step; zero or
	/// below means the refill is due, and the magnitude is the overdue time the Refresh methods
	/// use.
	/// </summary>
	public float ShowRemainSPTime
	{
		get;
		set;
	}

	public float ShowRemainSTTime
	{
		get;
		set;
	}

	public float ShowRemainGlobeTime
	{
		get;
		set;
	}

	// 입장권
	public float ShowRemainClubGlobeTime
	{
		get;
		set;
	}

	public DateTime	EndDailyEvent
	{
		get;
		set;
	}

	public PlayerAsset AssetInfo
	{
		get
		{
			return m_Asset;
		}
	}

	public int EarnedExp
	{
		get;
		set;
	}

	public Int64 EffectGold
	{
		get;
		set;
	}

	public UInt16 EffectHomeLv
	{
		get;
		set;
	}

	public UInt32 EffectHomeExp
	{
		get;
		set;
	}

	// #############################
	public List<EventDate> EventDateList = new List<EventDate>();

	/// <summary>
	/// Returns the first entry whose list_num equals the schedule's integer value, or null.
	/// </summary>
	public EventDate GetEventDateInfo(eSCHEDULE eSchedule)
	{
		foreach (EventDate eventdate in EventDateList)
		{
			BasicEventDate basiceventdate = eventdate.EventDateInfo;
			if (basiceventdate.list_num == (int)eSchedule)
				return eventdate;
		}
		return null;
	}

	public void RemoveEventDateInfo(eSCHEDULE eSchedule = eSCHEDULE.NONE)
	{
		// NONE clears every entry. CHANGE_NAME_COOLTIME also removes CHANGE_CLUBNAME_COOLTIME and
		// CHANGE_NICK_180DAYS_COOLTIME.
		if (eSchedule == eSCHEDULE.NONE)
			EventDateList.Clear();
		else if (eSchedule == eSCHEDULE.CHANGE_NAME_COOLTIME)
		{
			EventDateList.RemoveAll(data => data.EventDateInfo.list_num == (int)eSCHEDULE.CHANGE_NAME_COOLTIME || data.EventDateInfo.list_num == (int)eSCHEDULE.CHANGE_CLUBNAME_COOLTIME || data.EventDateInfo.list_num == (int)eSCHEDULE.CHANGE_NICK_180DAYS_COOLTIME);
		}
		else
		{
			EventDateList.RemoveAll(data => data.EventDateInfo.list_num == (int)eSchedule);
		}
	}

	/// <summary>
	/// Countdowns are recomputed from the stored target dates rather than decremented, so they stay
	/// correct after any gap between steps; DateTime.Now is read once so all four share one
	/// instant.
	/// </summary>
	void FixedUpdate()
	{
		// 남은 회복 시간 실시간으로 계산
		var currentTime = DateTime.Now;
		ShowRemainSTTime = (float)(ST_RemainRefill_Time_Date - currentTime).TotalMilliseconds;
		ShowRemainSPTime = (float)(SP_RemainRefill_Time_Date - currentTime).TotalMilliseconds;
		ShowRemainGlobeTime = (float)(Globe_RemainRefill_Time_Date - currentTime).TotalMilliseconds;
		// 동맹채팅 입장권
		ShowRemainClubGlobeTime = (float)(ClubGlobe_RemainRefill_Time_Date - currentTime).TotalMilliseconds;

		// 스테미너 한틱 채움
		if (ST < AssetInfo.MaxStamina && ShowRemainSTTime <= 0)
		{
			RefreshST();
		}

		// BP refills whenever it differs from MaxSpirit, while ST refills only when below
		// MaxStamina.
		if (BP != AssetInfo.MaxSpirit && ShowRemainSPTime <= 0)
		{
			RefreshLP();
		}

		if (Globe != c_nMaxGlobe && ShowRemainGlobeTime <= 0)
		{
			RefreshGlobe();
		}

		// 입장권
		if (ClubGlobe != c_nMaxClubGlobe && ShowRemainClubGlobeTime <= 0)
		{
			RefreshClubGlobe();
		}

		// Stops at the first expired buff because UpdateBuffItem removes items from BuffList,
		// which would invalidate this enumerator; UpdateBuffItem itself removes every expired
		// buff.
		foreach (BasicBuffInfo buff in BuffList)
		{
			if (DateTime.Now > buff.EndTime)
			{
				UpdateBuffItem();
				break;
			}
		}
	}

	public void RegisterUpdater(PlayerAssetUpdater updater)
	{
		if (m_Updaters.Contains(updater) == false)
		{
			m_Updaters.Add(updater);
		}
	}

	public void DeregisterUpdater(PlayerAssetUpdater updater)
	{
		if (m_Updaters.Contains(updater))
		{
			m_Updaters.Remove(updater);
		}
	}

	/// <summary>
	/// Calls each widget synchronously, so every single setter write causes a full redraw of every
	/// registered widget.
	/// </summary>
	void UpdateUpdater()
	{
		foreach (PlayerAssetUpdater updater in m_Updaters)
		{
			updater.UpdateData();
		}
	}

	public void Load()
	{
		if (NetworkManager.Instance.IsActivated)
			return;
	}

	public void Save()
	{
		if (NetworkManager.Instance.IsActivated)
			return;
	}

	// #############################

	private void RefreshLP()
	{
		Debug.Log("Call RefreshLP");

		// The countdown is at or below zero here, so its magnitude is how overdue the refill is;
		// one unit is granted for the due tick plus one per full interval elapsed since. Example:
		// -400000 gives 400000 / 180000 + 1 = 3 units and a next delay of 180000 - 40000 = 140000.
		int nElapsedTime = (int)Mathf.Abs(ShowRemainSPTime);
		BP += nElapsedTime / c_nBPRefillTime + 1;

		if (BP >= AssetInfo.MaxSpirit)
		{
			SP_RemainRefill_Time = 0;
		}
		else
		{
			SP_RemainRefill_Time = c_nBPRefillTime - nElapsedTime % c_nBPRefillTime;
		}
	}

	private void RefreshST()
	{
		Debug.Log("Call RefreshST");

		int nElapsedTime = (int)Mathf.Abs(ShowRemainSTTime);

		if (ST < AssetInfo.MaxStamina)
		{
			// Mathf.Min stops the grant at MaxStamina, since the ST setter does not clamp.
			// Example: ShowRemainSTTime of -420000 gives 420000 / 300000 + 1 = 2 points and a next
			// delay of 300000 - 120000 = 180000.
			ST = Mathf.Min(ST + nElapsedTime / c_nSTRefillTime + 1, AssetInfo.MaxStamina);
		}

		// Setting ST_RemainRefill_Time also reschedules or cancels the stamina notification.
		if (ST >= AssetInfo.MaxStamina)
		{
			ST_RemainRefill_Time = 0;
		}
		else
		{
			ST_RemainRefill_Time = c_nSTRefillTime - nElapsedTime % c_nSTRefillTime;
		}
	}

	private void RefreshGlobe()
	{
		Debug.Log("Call RefreshGlobe");

		// Same scheme as RefreshLP; the Globe setter caps the grant at c_nMaxGlobe.
		int nElapsedTime = (int)Mathf.Abs(ShowRemainGlobeTime);
		Globe += nElapsedTime / c_nGlobeRefillTime + 1;

		if (Globe >= c_nMaxGlobe)
		{
			Globe_RemainRefill_Time = 0;
		}
		else
		{
			Globe_RemainRefill_Time = c_nGlobeRefillTime - nElapsedTime % c_nGlobeRefillTime;
		}
	}

	// 입장권
	private void RefreshClubGlobe()
	{
		Debug.Log("Call RefreshClubGlobe");

		// Same scheme as RefreshLP; the ClubGlobe setter caps the grant at c_nMaxClubGlobe.
		int nElapsedTime = (int)Mathf.Abs(ShowRemainClubGlobeTime);
		ClubGlobe += nElapsedTime / c_nClubGlobeRefillTime + 1;

		if (ClubGlobe >= c_nMaxClubGlobe)
		{
			ClubGlobe_RemainRefill_Time = 0;
		}
		else
		{
			ClubGlobe_RemainRefill_Time = c_nClubGlobeRefillTime - nElapsedTime % c_nClubGlobeRefillTime;
		}
	}

	public void UpdateBuffItem()
	{
		int			i = 0;
		// The index advances only when nothing was removed, because Remove shifts later items down
		// into the current slot.
		while(i < BuffList.Count)
		{
			BasicBuffInfo buff = BuffList[i];

			if (DateTime.Now > buff.EndTime)
			{
				BuffList.Remove(buff);
			}
			else
			{
				i++;
			}
		}
		// The list is pruned in every scene, but the main menu buff list is refreshed only outside
		// battle and only when MenuMain and its buff object exist.
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
		{
			return;
		}

		if (MenuMain.instance == null || MenuMain.instance.BuffItemListObject == null)
		{
			return;
		}

		MenuMain.instance.BuffItemListObject.GetComponent<CMainBuffItemList>().UpdateMainBuffItemList();
	}

	public void InitTeamAffection()
	{
		TeamAffectionCard = 0;
		TeamAffectionId = 0;
	}

	/// <summary>
	/// True if any entry for the schedule has CheckTime inside its start and end as judged by
	/// Util.IsValidDateTime; each entry for that schedule is checked in turn.
	/// </summary>
	public bool IsIngEventSchedule(eSCHEDULE eSchedule, DateTime CheckTime)
	{
		for (int i = 0; i < EventDateList.Count; i++)
		{
			EventDate eventdate = EventDateList[i];
			if (eventdate.EventDateInfo.list_num != (int)eSchedule)
				continue;

			if (Util.IsValidDateTime(CheckTime, eventdate.StartTime, eventdate.EndTime))
				return true;
		}
		return false;
	}
	// #############################
}
