/*
 * Displays the player's assets on UI widgets, each field optional and skipped when left null, so
 * one component serves any screen that assigns only the labels it needs. Enabling the component
 * registers it with PlayerAssetManager and draws once; the manager then calls UpdateData after
 * every asset write, and disabling deregisters it. FixedUpdate separately redraws what changes
 * with time alone: refill countdowns, buff timers and the boss and event season timers.
 */
using System;
using UnityEngine;


public class PlayerAssetUpdater : MonoBehaviour
{
	// #####################
	// 각 업데이터마다 채워야 한다.
	public UILabel m_LabelNameRank;

	/// <summary>
	/// Full width of each sliced progress bar, passed to UIUtil.GetSlicedProgressBarValue along
	/// with the current and maximum values.
	/// </summary>
	public float m_fProgressBarSTFullSize = 186.0f;
	public float m_fProgressBarBPFullSize = 186.0f;
	void Awake()
	{
	}

	void OnEnable()
	{
		// Registering before the first UpdateData means this widget also receives every later
		// write; deregistering in OnDisable stops the manager from calling a disabled widget.
		PlayerAssetManager.Instance.RegisterUpdater(this);

		UpdateData();
	}

	void OnDisable()
	{
		PlayerAssetManager.Instance.DeregisterUpdater(this);
	}

	/// <summary>
	/// Polled each fixed step because these texts depend on the clock, while UpdateData runs only
	/// on setter writes.
	/// </summary>
	void FixedUpdate()
	{
		// 스테미너 남은 시간 (분:초)
		if (m_RemainST != null)
		{
			// Countdowns are milliseconds; multiplying by 0.001 gives seconds and Mathf.Max shows
			// overdue negative values as zero. Example: 95500 ms becomes 95 seconds after
			// truncation.
			int LeftTime = (int)Mathf.Max(0.0f, (PlayerAssetManager.Instance.ShowRemainSTTime * 0.001f));
			m_RemainST.text = UIUtil.ConvertToCoolTimeStr(LeftTime);

			// A full resource shows no timer; otherwise an empty formatted string is replaced with
			// "00:00". BP, Globe and ClubGlobe below compare with == against their maximum instead
			// of >=.
			if (PlayerAssetManager.Instance.ST >= PlayerAssetManager.Instance.AssetInfo.MaxStamina)
				m_RemainST.text = String.Empty;
			else if (m_RemainST.text == String.Empty)
				m_RemainST.text = "00:00";
		}

		// 라바파워 남은 시간 (분:초)
		if (m_RemainBP != null)
		{
			int LeftTime = (int)Mathf.Max(0.0f, (PlayerAssetManager.Instance.ShowRemainSPTime * 0.001f));
			m_RemainBP.text = UIUtil.ConvertToCoolTimeStr(LeftTime);

			if (PlayerAssetManager.Instance.BP == PlayerAssetManager.Instance.AssetInfo.MaxSpirit)
				m_RemainBP.text = String.Empty;
			else if (m_RemainBP.text == String.Empty)
				m_RemainBP.text = "00:00";
		}

		if (m_RemainGlobe != null)
		{
			int LeftTime = (int)Mathf.Max(0.0f, (PlayerAssetManager.Instance.ShowRemainGlobeTime * 0.001f));
			m_RemainGlobe.text = UIUtil.ConvertToCoolTimeStr(LeftTime);

			if (PlayerAssetManager.Instance.Globe == PlayerAssetManager.c_nMaxGlobe)
				m_RemainGlobe.text = String.Empty;
			else if (m_RemainGlobe.text == String.Empty)
				m_RemainGlobe.text = "00:00";
		}

		// 동맹 챗 입장권
		if (m_RemainClubGlobe != null)
		{
			int LeftTime = (int)Mathf.Max(0.0f, (PlayerAssetManager.Instance.ShowRemainClubGlobeTime * 0.001f));
			m_RemainClubGlobe.text = UIUtil.ConvertToCoolTimeStr(LeftTime);

			if (PlayerAssetManager.Instance.ClubGlobe == PlayerAssetManager.c_nMaxClubGlobe)
				m_RemainClubGlobe.text = String.Empty;
			else if (m_RemainClubGlobe.text == String.Empty)
				m_RemainClubGlobe.text = "00:00";
		}

		if (m_BuffObjectList != null)
		{
			// Buff remaining times are redrawn by the buff list component itself every step.
			m_BuffObjectList.GetComponent<CMainBuffItemList>().UpdateBuffItemRemainTime();
		}

		// BOSS

		if (m_BossRemain != null)
		{
			if (PlayerAssetManager.Instance.IsBossOpen == true)
			{
				TimeSpan remainTimeSpan = PlayerAssetManager.Instance.SeasonEndTime - DateTime.Now;
				// The timer appears only during the final day: Days < 1 covers spans under 24
				// hours, and TotalSeconds > 0 rejects an ended season, whose negative span also
				// has Days below 1. Example: 5 hours left shows; 30 hours left or 1 minute past
				// hides.
				if (remainTimeSpan.Days < 1 && remainTimeSpan.TotalSeconds > 0)
				{
					m_BossRemain.gameObject.SetActive(true);

					m_BossRemainTime.text = UIUtil.ConvertToCoolTimeStr2(ref remainTimeSpan);
				}
				else
				{
					m_BossRemain.gameObject.SetActive(false);
				}
			}
			else
			{
				m_BossRemain.gameObject.SetActive(false);
			}
		}

		// EVENT

		if (m_EventMileageRemain != null)
		{
			// Same rule as the boss timer, using the event mileage flag and season end time.
			if (PlayerAssetManager.Instance.IsEventMileageOpen == true)
			{
				TimeSpan remainTimeSpan = PlayerAssetManager.Instance.EventMileageSeasonEndTime - DateTime.Now;
				if (remainTimeSpan.Days < 1 && remainTimeSpan.TotalSeconds > 0)
				{
					m_EventMileageRemain.gameObject.SetActive(true);

					m_EventMileageRemainTime.text = UIUtil.ConvertToCoolTimeStr2(ref remainTimeSpan);
				}
				else
				{
					m_EventMileageRemain.gameObject.SetActive(false);
				}
			}
			else
			{
				m_EventMileageRemain.gameObject.SetActive(false);
			}
		}
	}
	// #####################

	// #####################
	// 리소스
	public UILabel m_GoldLabel;
	public UILabel m_CashLabel;
	public UILabel m_GpLabel;
	public UILabel m_FpLabel;
	public UILabel m_GachaTicketLabel;

	// 스태미너, 라바 파워
	public UILabel m_STLabel;
	public UILabel m_BPLabel;

	// 홈랭크 = 만프라의 랭크 레벨
	public UILabel m_OnlyLPLabel;
	public UILabel m_LevelLabel;
	public UILabel m_RemainST;
	public UILabel m_RemainBP;
	public UILabel m_RemainGlobe;
	public UILabel m_RemainClubGlobe;	// 동맹챗 입장권

	// BOSS

	public GameObject m_BossPointObj;
	public UILabel m_BossPointLabel;

	public Transform m_BossRemain;
	public UILabel m_BossRemainTime;

	// EVENT

	public GameObject m_EventMileageObj;
	public UILabel m_EventMileageLabel;

	public Transform m_EventMileageRemain;
	public UILabel m_EventMileageRemainTime;

	// END
	public UILabel m_DimensionStoneLabel;

	public UISlider m_STSlider;
	public UISlider m_BPSlider;
	public UISlider m_ExpSlider;
	public CUpdateGlobe m_UpdateGlobe;
	public CUpdateGlobe m_UpdateClubGlobe;		// 동맹챗 입장권
	public GameObject m_BuffObjectList;

	// BOSS
	public UISprite m_SprBossIcon;

	// EVENT
	public UISprite m_SprEventMileageIcon;

	// PVP
	public UISprite m_SprPVPLeague;

	/// <summary>
	/// Virtual so subclasses can redraw more; it redraws every assigned widget each time, whichever
	/// asset changed.
	/// </summary>
	public virtual void UpdateData()
	{
		if (m_LabelNameRank != null)
		{
			string name = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_rank");
			// The localized rank format receives HomeLv as its first argument and is wrapped in
			// brackets ahead of the nickname, giving "[" + formatted rank + "]" + nickname.
			m_LabelNameRank.text = Util.GetAppendString(   "[",
														   string.Format(name, PlayerAssetManager.Instance.AssetInfo.HomeLv), 
														   "]",
														   PlayerAssetManager.Instance.NickName);
		}
		// #####################
		// 리소스
		if (m_GoldLabel != null)
		{
			m_GoldLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.Gold);
		}
		if (m_CashLabel != null)
		{
			m_CashLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.Cash);
		}
		if (m_GpLabel != null)
		{
			m_GpLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.GP);
		}
		if (m_FpLabel != null)
		{
			m_FpLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.FP);
		}
		if (m_GachaTicketLabel != null)
		{
			m_GachaTicketLabel.text = PlayerAssetManager.Instance.GachaTicket.ToString();
		}
		if (m_STLabel != null)
		{
			m_STLabel.text = PlayerAssetManager.Instance.AssetInfo.Stamina + "/" + PlayerAssetManager.Instance.AssetInfo.MaxStamina;
		}
		if (m_STSlider != null)
		{
			float fHomeExp = PlayerAssetManager.Instance.AssetInfo.Stamina;
			float fTotalHomeExp = PlayerAssetManager.Instance.AssetInfo.MaxStamina;

			// Stamina is capped at its maximum before scaling so an over-full value cannot
			// overfill the bar; the BP bar below relies only on the clamp.
			float fValue = UIUtil.GetSlicedProgressBarValue(m_STSlider.transform, m_fProgressBarSTFullSize, Mathf.Min(fHomeExp, fTotalHomeExp), fTotalHomeExp);
			fValue = Mathf.Clamp(fValue, 0.0f, 1.0f);


			// A zero maximum forces an empty bar.
			if (fTotalHomeExp > 0.0f)
			{
				m_STSlider.sliderValue = fValue;
			}
			else
			{
				m_STSlider.sliderValue = 0.0f;
			}
		}
		if (m_BPLabel != null)
		{
			m_BPLabel.text = PlayerAssetManager.Instance.AssetInfo.Spirit + "/" + PlayerAssetManager.Instance.AssetInfo.MaxSpirit;
		}

		if (m_OnlyLPLabel != null)
		{
			m_OnlyLPLabel.text = PlayerAssetManager.Instance.AssetInfo.Spirit.ToString();
		}

		if (m_BPSlider != null)
		{
			float fHomeExp = PlayerAssetManager.Instance.AssetInfo.Spirit;
			float fTotalHomeExp = PlayerAssetManager.Instance.AssetInfo.MaxSpirit;

			float fValue = UIUtil.GetSlicedProgressBarValue(m_BPSlider.transform, m_fProgressBarBPFullSize, fHomeExp, fTotalHomeExp);
			fValue = Mathf.Clamp(fValue, 0.0f, 1.0f);

			if (fTotalHomeExp > 0.0f)
			{
				m_BPSlider.sliderValue = fValue;
			}
			else
			{
				m_BPSlider.sliderValue = 0.0f;
			}
		}
		// #####################

		// #####################
		// 홈 랭크와 경험치바
		if (m_LevelLabel != null)
		{
			m_LevelLabel.text = PlayerAssetManager.Instance.AssetInfo.HomeLv.ToString();
		}
		if (m_ExpSlider != null)
		{
			int	nTotalReqExp	= DBManager.Instance.GetTotalReqExp(PlayerAssetManager.Instance.AssetInfo.HomeLv);
			int	nTotalNextReqExp = DBManager.Instance.GetTotalReqExp(PlayerAssetManager.Instance.AssetInfo.HomeLv + 1);
			float	fTotalReqExp	= (float) (nTotalNextReqExp - nTotalReqExp);
			// Experience is cumulative, so the bar shows progress between this level's total
			// requirement and the next one's. Example: totals 1000 and 1500 with HomeExp 1250 give
			// 250 / 500 = 0.5.
			float	fValue			= ((float)((int)PlayerAssetManager.Instance.AssetInfo.HomeExp - nTotalReqExp)) / fTotalReqExp;
			fValue					= Mathf.Clamp(fValue, 0.0f, 1.0f);
			m_ExpSlider.sliderValue = fValue;

			Rank maxRank = DBManager.Instance.GetMaxRank();
			// At the top rank the bar is forced full, whatever the requirement table returns for
			// the level above.
			if (PlayerAssetManager.Instance.AssetInfo.HomeLv == maxRank.Key)
			{
				m_ExpSlider.sliderValue = 1.0f;
			}
		}
		// #####################
		if (m_UpdateGlobe != null)
		{
			// Passes the count minus one, so 4 globes pass 3 and 0 globes pass -1.
			m_UpdateGlobe.UpdateEnableGlobe(PlayerAssetManager.Instance.Globe - 1);
		}
		// 채팅 입장권
		if ( m_UpdateClubGlobe != null )
		{
			m_UpdateClubGlobe.UpdateEnableGlobe(PlayerAssetManager.Instance.ClubGlobe - 1);
		}

		// BOSS

		if (m_BossPointObj != null)
		{
			m_BossPointObj.SetActive(PlayerAssetManager.Instance.IsBossOpen);
		}
		if (m_BossPointLabel != null)
		{
			m_BossPointLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.BossPoint);

			// A closed boss season greys the label and its effect colour; an open one uses the
			// brighter pair.
			if (PlayerAssetManager.Instance.IsBossOpen == false)
			{
				m_BossPointLabel.color = new Color(182.0f / 255.0f, 182.0f / 255.0f, 182.0f / 255.0f);
				m_BossPointLabel.effectColor = new Color(70.0f / 255.0f, 70.0f / 255.0f, 70.0f / 255.0f);
			}
			else
			{
				m_BossPointLabel.color = new Color(254.0f / 255.0f, 245.0f / 255.0f, 122.0f / 255.0f);
				m_BossPointLabel.effectColor = new Color(111.0f / 255.0f, 60.0f / 255.0f, 22.0f / 255.0f);
			}
		}

		// EVENT

		if (m_EventMileageObj != null)
		{
			m_EventMileageObj.SetActive(PlayerAssetManager.Instance.IsEventMileageOpen);
		}
		if (m_EventMileageLabel != null)
		{
			m_EventMileageLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.EventMileage);
		}

		// ######################

		if (m_DimensionStoneLabel != null)
		{
			m_DimensionStoneLabel.text = UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.DimensionStone);
		}

		// BOSS

		if (m_SprBossIcon != null)
		{
			ResourceManager.Instance.SetBossPointIconSpr(m_SprBossIcon);
		}

		// EVENT
		if (m_SprEventMileageIcon != null)
		{
			// The event icon uses the boss-point icon setter with the event's own icon value; the
			// boss icon call above passes no icon value.
			ResourceManager.Instance.SetBossPointIconSpr(m_SprEventMileageIcon, PlayerAssetManager.Instance.EventMileageIcon);
		}

		// PVP

		if (m_SprPVPLeague != null)
		{
			// The league comes from PVPManager's own PVPScore, not from
			// PlayerAssetManager.PVPScore.
			m_SprPVPLeague.spriteName = PVPManager.Instance.GetLeagueSpriteName(PVPManager.Instance.GetLeague(PVPManager.Instance.PVPScore));
		}
	}
	// #####################
}
