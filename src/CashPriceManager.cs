/*
 * Holds client-side store state as a singleton. It keeps a catalog of BasicCash price entries, the
 * ID, end time and remaining count of each package offer, VIP per-category buy limits, gift box
 * status, and per-crystal selection ID arrays that are cached in memory and mirrored to
 * PlayerPrefs. Most package properties are plain setters. IsNeedPackagePopupOpen and
 * OpenPackagePopup read them to decide whether a package popup should appear on the main menu, and
 * which one. IsBonusPackageFirstPurchase, OnUpdateGiftBox and SetBeginnerPackageInfo push new
 * state into open UI whenever MenuMain or MsgBoxManager exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashPriceManager : Singleton<CashPriceManager>
{
	/// <summary>
	/// Prefix of the PlayerPrefs key for selection IDs. The full key is
	/// OptionManager.GetPlayerPrefsKey of this value followed by the crystal id digits, so crystal
	/// 5 uses that key plus "5".
	/// </summary>
	public const string c_strSaveCrystalSelectionIDs = "SaveCrystalSelectionIDs";

	private bool m_IsBonusPackageFirstPurchase = false;
	/// <summary>
	/// The list gets one entry for every PutInData call, in call order. The dictionary keeps only
	/// the last entry stored for each id.
	/// </summary>
	private List<BasicCash> m_PriceInfoList = new List<BasicCash>();
	private Dictionary<int, BasicCash> m_PriceInfoDic = new Dictionary<int, BasicCash>();
	/// <summary>
	/// Exposed through VipRemainBuyableCntDic for filling. A category that is absent reads as 0
	/// through GetVipRemainBuyableCnt.
	/// </summary>
	private Dictionary<int, int> m_VipRemainBuyableCntDic = new Dictionary<int, int>();
	private List<RewardData> m_GiftBoxHistory = new List<RewardData>();
	/// <summary>
	/// In-memory copy of selection IDs per crystal id. GetSelectionIDs falls back to PlayerPrefs
	/// when a crystal is not in it.
	/// </summary>
	private Dictionary<int, int[]> m_DicSelectionIDs = new Dictionary<int, int[]>();
	
	//Package--------------
	public List<BasicCash> PriceInfoList { get { return m_PriceInfoList; } }

	public bool IsPackagePopupOpened { get; set; }
	public byte PrevPlayedMatchType { get; set; }
	/// <summary>
	/// True only while the popup flag is unset and at least one of the one-year, daily, bonus,
	/// monthly or release packages has a nonzero ID and a remaining count above 0. The beginner and
	/// thirty-days packages never make this true.
	/// </summary>
	public bool IsNeedPackagePopupOpen
	{
		get
		{
			return (!IsPackagePopupOpened && ((OneYearPackageID != 0 && OneYearPackageRemainCnt > 0) 
				|| (DailyPackageID != 0 && DailyPackageRemainCnt > 0) || (BonusPackageID != 0 && BonusPackageRemainCnt > 0) || (MonthlyPackageID != 0 && MonthlyPackageRemainCnt > 0)
				|| (ReleasePackageID != 0 && ReleasePackageRemainCnt > 0)));
		}
	}

	//BonusPackage
	public int BonusPackageID { get; set; }
	public System.DateTime BonusPackageEndTime { get; set; }
	public int BonusPackageRemainCnt { get; set; }
	public bool IsBonusPackageFirstPurchase
	{
		get
		{
			return m_IsBonusPackageFirstPurchase;
		}
		// Besides storing the flag, refreshes the bonus package popup's first-purchase display,
		// but only while the main menu exists.
		set
		{
			m_IsBonusPackageFirstPurchase = value;
			if (MenuMain.instance != null)
				MenuMain.instance.MsgBoxBonusPackage.RefreshFirstPurchaseSafe();
		}
	}

	//MonthlyPackage
	public int MonthlyPackageID { get; set; }
	public System.DateTime MonthlyPackageEndTime { get; set; }
	public int MonthlyPackageRemainCnt { get; set; }

	//1year
	public int OneYearPackageID { get; set; }
	public System.DateTime OneYearPackageEndTime { get; set; }
	public int OneYearPackageRemainCnt { get; set; }

	//30days
	public int ThirtyDaysPackageID { get; set; }
	public System.DateTime ThirtyDaysPackageEndTime { get; set; }
	public int ThirtyDaysPackageDay { get; set; }

	//VipStore
	public System.DateTime VipStoreResetTime { get; set; }
	
	//Daily Package
	public int DailyPackageID { get; set; }
	public System.DateTime DailyPackageEndTime { get; set; }
	public int DailyPackageRemainCnt { get; set; }
	
	//Beginner Package (No Count Limit)
	public int BeginnerPackageID { get; set; }
	public byte BeginnerPackageBuyState { get; set; }
	public System.DateTime BeginnerPackageEndTime { get; set; }
	
	//Release Package
	public int ReleasePackageID { get; set; }
	public System.DateTime ReleasePackageEndTime { get; set; }
	public int ReleasePackageRemainCnt { get; set; }

	public Dictionary<int, int> VipRemainBuyableCntDic { get { return m_VipRemainBuyableCntDic; } }
	//--------------Package
	
	//Package - Review-----
	public int SuperbPackageID_ForReview { get; set; }
	public System.DateTime SuperbPackageEndTime_ForReview { get; set; }
	public int SuperbPackageRemainCnt_ForReview { get; set; }
	public int LegendPackageID_ForReview { get; set; }
	public System.DateTime LegendPackageEndTime_ForReview { get; set; }
	public int LegendPackageRemainCnt_ForReview { get; set; }
	public int PowerupPackageID_ForReview { get; set; }
	public System.DateTime PowerupPackageEndTime_ForReview { get; set; }
	public int PowerupPackageRemainCnt_ForReview { get; set; }
	//-----Package - Review

	//GiftBox
	public bool IsGiftBoxInfoValid { get; private set; }
	public int GiftBoxRemainCnt { get; private set; }
	public System.DateTime GiftBoxCooldownTm { get; private set; }
	public List<RewardData> GiftBoxHistory { get { return m_GiftBoxHistory; } }


	private CashPriceManager() {}
	
	/// <summary>
	/// Zeroes package IDs and counts and lets the popup open again. End times, the beginner package
	/// fields and the powerup review fields keep their values.
	/// </summary>
	public void ClearOnlyPackage()
	{
		//Package--------------
		IsPackagePopupOpened = false;
		PrevPlayedMatchType = 0;
		BonusPackageID = 0;
		BonusPackageRemainCnt = 0;
		MonthlyPackageID = 0;
		MonthlyPackageRemainCnt = 0;
		OneYearPackageID = 0;
		OneYearPackageRemainCnt = 0;
		ThirtyDaysPackageID = 0;
		ThirtyDaysPackageDay = 0;
		DailyPackageID = 0;
		DailyPackageRemainCnt = 0;
		ReleasePackageID = 0;
		ReleasePackageRemainCnt = 0;
		//--------------Package
		
		//Package - Review-----
		SuperbPackageID_ForReview = 0;
		SuperbPackageRemainCnt_ForReview = 0;
		LegendPackageID_ForReview = 0;
		LegendPackageRemainCnt_ForReview = 0;
		//-----Package - Review
	}
	
	/// <summary>
	/// Also empties the price catalog, so GetCashPriceInfo returns null for every id until
	/// PutInData fills it again.
	/// </summary>
	public void Clear()
	{
		ClearOnlyPackage();

		if(Singleton<OptionManager>.Instance.IsReviewServer == true)
		{
		}
		
		m_PriceInfoDic.Clear();
		m_PriceInfoList.Clear();
	}

	/// <summary>
	/// An empty array, or one holding only zeros, counts as no selection: the cache entry and the
	/// PlayerPrefs key are removed. For example {0,0} deletes them, while {0,7} is stored. The
	/// cache keeps the caller's array object itself, so later changes to that array show through
	/// GetSelectionIDs.
	/// </summary>
	public void SetSelectionIDs(int crystal_id, int[] selection_ids)
	{
		bool bundle_zero = (selection_ids.Length == 0);
		if (bundle_zero == false)
		{
			bundle_zero = true;

			for(int i=0;i<selection_ids.Length;i++)
			{
				if(selection_ids[i] != 0)
				{
					bundle_zero = false;
					break;
				}
			}
		}

		if (bundle_zero == true)
		{
			if (m_DicSelectionIDs.ContainsKey(crystal_id))
				m_DicSelectionIDs.Remove(crystal_id);

			PlayerPrefs.DeleteKey(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSaveCrystalSelectionIDs) + crystal_id.ToString());
		}
		else
		{
			m_DicSelectionIDs[crystal_id] = selection_ids;
			PlayerPrefs.SetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSaveCrystalSelectionIDs) + crystal_id.ToString(), Util.AryToStr(selection_ids));
		}
	}

	/// <summary>
	/// The cache is checked first. On a miss the stored string is parsed, with an empty string when
	/// the key is absent. The parsed array is not put into the cache, so each miss reads
	/// PlayerPrefs again.
	/// </summary>
	public int[] GetSelectionIDs(int crystal_id)
	{
		int[] out_ids;
		if (m_DicSelectionIDs.TryGetValue(crystal_id, out out_ids) == true)
		{
			return out_ids;
		}

		return Util.StrToIntAry(PlayerPrefs.GetString(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSaveCrystalSelectionIDs) + crystal_id.ToString(), string.Empty));
	}
	
	
	//Package--------------
	public void OpenPackagePopup()
	{
		if(MenuMain.instance != null)
		{
			if(OneYearPackageID != 0 && OneYearPackageRemainCnt > 0)
			{
				//1year
				Open1YearPackagePopup();
			}
			else if(ReleasePackageID != 0 && ReleasePackageRemainCnt > 0)
			{
				//Release
				OpenReleasePackagePopup();
			}
			else if(MonthlyPackageID != 0 && MonthlyPackageRemainCnt > 0)
			{
				//Monthly
				OpenMonthlyPackagePopup();
			}
			else if(DailyPackageID != 0 && DailyPackageRemainCnt > 0)
			{
				//Daily
				OpenDailyPackagePopup();
			} //Beginner package can't be oppened from main page automatically.
			else if(BonusPackageID != 0 && BonusPackageRemainCnt > 0)
			{
				//Bonus
				OpenBonusPackagePopup();
			}
			else
			{
				MsgBoxManager.Instance.MsgBoxFP.Open();
			}
		}
	}
	
	/// <summary>
	/// This and the other Open helpers dereference MenuMain.instance without a null check; only
	/// OpenPackagePopup tests it first.
	/// </summary>
	public void OpenMonthlyPackagePopup()
	{
		MenuMain.instance.MsgBoxMonthlyPackage.OpenSafe(MonthlyPackageID, MonthlyPackageEndTime);
	}
	
	public void OpenBonusPackagePopup()
	{
		MenuMain.instance.MsgBoxBonusPackage.OpenSafe(BonusPackageID, BonusPackageEndTime, BonusPackageRemainCnt);
	}
	
	public void Open1YearPackagePopup()
	{
		MenuMain.instance.MsgBox1YearPackage.OpenSafe(OneYearPackageID, OneYearPackageEndTime);
	}
	
	public void OpenDailyPackagePopup()
	{
		MenuMain.instance.MsgBoxDailyPackage.OpenSafe(DailyPackageID, DailyPackageEndTime);
	}
	
	public void OpenBeginnerPackagePopup()
	{
		MenuMain.instance.MsgBoxBeginnerPackage.OpenSafe(BeginnerPackageID, BeginnerPackageBuyState, BeginnerPackageEndTime);
	}
	
	public void OpenReleasePackagePopup()
	{
		MenuMain.instance.MsgBoxReleasePackage.OpenSafe(ReleasePackageID, ReleasePackageEndTime);
	}
	//--------------Package
	
	public void PutInData(BasicCash data)
	{
		m_PriceInfoDic[data.id] = data;
		m_PriceInfoList.Add(data);
	}
	
	/// <summary>
	/// Returns null for an id that has no stored entry.
	/// </summary>
	public BasicCash GetCashPriceInfo(int id)
	{
		BasicCash price = null;
		m_PriceInfoDic.TryGetValue(id, out price);
		return price;
	}

	/// <summary>
	/// The cooldown arrives as seconds remaining and is turned into a local clock time. The history
	/// is rebuilt from the parallel type and value arrays and stops at the first type of 0, so
	/// types {3,1,0,2} yield two entries.
	/// </summary>
	public void OnUpdateGiftBox(SC_UpdateGiftBox msg)
	{
		IsGiftBoxInfoValid = true;
		GiftBoxRemainCnt = msg.remain_count;
		GiftBoxCooldownTm = System.DateTime.Now.AddSeconds(msg.remain_second);

		m_GiftBoxHistory.Clear();
		for (int i = 0; i < msg.type.Length; i++)
		{
			if (msg.type[i] == 0) break;

			m_GiftBoxHistory.Add(new RewardData((eRewardType)msg.type[i], msg.value[i]));
		}

		if (MsgBoxManager.Instance != null)
			MsgBoxManager.Instance.MsgBoxOpenGiftBox.LoadInfo();
	}
	
	public int GetVipRemainBuyableCnt(int category_id)
	{
		int value;
		return m_VipRemainBuyableCntDic.TryGetValue(category_id, out value) ? value : 0;
	}

	/// <summary>
	/// The end time is computed from seconds remaining relative to now. With bUpdateUI false only
	/// the fields are stored. Otherwise an open beginner popup is updated, the main-page package
	/// notice is restarted unless it is still waiting for package info, and the main store is
	/// redrawn if it is showing the package category.
	/// </summary>
	public void SetBeginnerPackageInfo(ref Beginner_Package info, bool bUpdateUI = true)
	{
		BeginnerPackageID = info.index;
		BeginnerPackageBuyState = info.is_buy;
		BeginnerPackageEndTime = System.DateTime.Now.AddSeconds(info.remain_second);
		
		if(bUpdateUI == true && MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxBeginnerPackage.UpdateDataSafe(BeginnerPackageID, BeginnerPackageBuyState, BeginnerPackageEndTime); //If popup is opened

			//When main popup is shown, update the noti
			if(MenuMain.instance.CurPage == eMAINPAGE.MAIN && MenuMain.instance.PackageNotice.IsWaitingPackageInfo == false)
			{
				MenuMain.instance.PackageNotice.Stop();
				MenuMain.instance.PackageNotice.Refresh();
			}

			//Main popup store
			if(MenuMain.instance.MsgBoxMainStore != null && MenuMain.instance.MsgBoxMainStore.CurCategory == eMainStoreCategory.PACKAGE)
				MenuMain.instance.MsgBoxMainStore.RefreshContents();
		}
	}

	//Package--------------
}
