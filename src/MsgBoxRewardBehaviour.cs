/*
 * Shows a reward popup that lists one or more rewards in a row of item slots, with a title, an
 * optional title icon, a background particle effect and an optional notice bar. Each public Open
 * variant sets the title text and which of the three title icons is visible, turns its input into
 * a list of RewardData, and passes it to Open. Open fills the slots and stores the close callback.
 * On confirm or back, the popup first shows a card info popup for each slot flagged as a new card,
 * one at a time, and only then runs the stored close callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxRewardBehaviour : MonoBehaviour {
	public GameObject m_BackStar;
	public UISprite m_TitleIcon;
	public UISprite m_TitleIconLeague;
	public UISprite m_TitleIconMission;

	public UILabel m_TitleLabel;
	public UIGrid m_Grid;
	/// <summary>
	/// Fixed set of slots filled in order from the reward list; rewards beyond the slot count are
	/// not shown, and slots beyond the reward count get null.
	/// </summary>
	public List<RewardListItem> m_RewardListItems;

	public GameObject m_NoticeBar;
	public UILabel m_NoticeBarLabel;
	
	/// <summary>
	/// Set by every Open call, including to null, so a later Open replaces the callback of an
	/// earlier one.
	/// </summary>
	System.Action m_OnCloseFunc;
	
	bool m_IsInit = false;
	/// <summary>
	/// Slot index from which CheckNewCard resumes scanning; reset to 0 by Open so each opening
	/// checks every slot again.
	/// </summary>
	int m_NextCheckNewCardIdx = 0;

	/// <summary>
	/// Holds 1 until Init first runs, so Init must come before any grid positioning.
	/// </summary>
	private float m_HalfCellWidth = 1;

	/// <summary>
	/// Chains the notice bar tweens: when the position tween finishes, the alpha tween plays from
	/// its start, and when that ends the bar is hidden.
	/// </summary>
	void Awake() {
		var p = m_NoticeBar.GetComponent<TweenPosition>();
		var ta = m_NoticeBar.GetComponent<TweenAlpha>();
		p.onFinished = delegate(UITweener tween) {
			ta.Play(true);
			ta.Reset();
		};

		ta.onFinished = delegate(UITweener tween) {
			m_NoticeBar.SetActive(false);
		};
	}

	#region app back button event
	void OnEnable() {
		AppBackButtonManager.Instance.AddObject(this);
		AppBackButtonManager.Instance.Waiting = false;
		CSoundManager.Instance.PlaySound("snd_button_open1");
	}

    /// <summary>
    /// Runs on every close, so the notice bar is hidden and the mission reward popup request is
    /// made each time this popup is deactivated.
    /// </summary>
    void OnDisable() {
		AppBackButtonManager.Instance.RemoveObject(this);
		m_NoticeBar.gameObject.SetActive(false);
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
    }
	#endregion

	/// <summary>
	/// Caches half the grid cell width only once, so later changes to the grid's cellWidth are not
	/// picked up.
	/// </summary>
	private void Init() {
		if(m_IsInit == false) {
			m_HalfCellWidth = m_Grid.cellWidth / 2f;
			m_IsInit = true;
		}
	}

	public void OpenAllStarReward(List<RewardData>rewardList, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(true);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		this.Open(rewardList, onCloseFunc);
	}

	public void OpenCollectionReward(SC_CollectionReward msg, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		List<RewardData> rewardList = new List<RewardData>();
		rewardList.Add(new RewardData(eRewardType.CASH, msg.value));
		this.Open(rewardList, onCloseFunc);
		CSoundManager.Instance.PlaySound("snd_match_get");
	}

	public void OpenTradeResult(SC_Enchant msg, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_trade_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		
		List<RewardData> cardList = new List<RewardData>();
		// Only this path can flag a card as new, which makes CheckNewCard open a card info popup
		// for it on close.
		cardList.Add(new RewardData_Card(msg.new_card, (ushort)1, (msg.isnewcard == 1), msg.iPOWplusCnt, msg.iTECplusCnt, msg.iPHYplusCnt, msg.iSPDplusCnt));
		this.Open(cardList, onCloseFunc);
	}

	public void OpenGiftResult(eRewardType type, int value, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_giftbox_open_result_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		
		List<RewardData> rewardList = new List<RewardData>();
		if (type == eRewardType.CARD) {
			rewardList.Add(new RewardData_Card(value, 1, false, 0, 0, 0, 0));
		} else {
			rewardList.Add(new RewardData(type, value));
		}

		this.Open(rewardList, onCloseFunc);
		CSoundManager.Instance.PlaySound("snd_match_get");
	}

	public void OpenMailRandomBox(int nRewardType, int nValue, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_randombox_reward_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		
		eRewardType msgType = (eRewardType)nRewardType;
		List<RewardData> rewardList = new List<RewardData>();
		// CARD and CARDBOX are both shown as a single card with nValue as its id, and ITEMBOX is
		// shown as an ITEM.
		if(msgType == eRewardType.CARD)
		{
			rewardList.Add(new RewardData_Card(nValue, 1, false, 0, 0, 0, 0));
		}
		else if(msgType == eRewardType.CARDBOX)
		{
			rewardList.Add(new RewardData_Card(nValue, 1, false, 0, 0, 0, 0));
		}
		else if(msgType == eRewardType.ITEMBOX)
		{
			rewardList.Add(new RewardData(eRewardType.ITEM, nValue));
		}
		else
		{
			rewardList.Add(new RewardData(msgType, nValue));
		}

		this.Open(rewardList, onCloseFunc);
		CSoundManager.Instance.PlaySound("snd_match_get");
	}

	public void OpenSpiritStoneEvolution(SpiritStone resultStone, System.Action onCloseFunc = null)
	{
		this.OpenSpiritStoneReward(resultStone, "ui_item_evol_title", onCloseFunc);
	}

	public void OpenSpiritStoneReward(SpiritStone rewardStone, string titleTxtID, System.Action onCloseFunc = null)
	{
		if (rewardStone == null) {
			return;
		}
		
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(titleTxtID);
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(false);
		

		List<RewardData> rewardList = new List<RewardData>();
		rewardList.Add(new RewardData(eRewardType.ITEM, rewardStone.ID));
		this.Open(rewardList, onCloseFunc);
	}

	/// <summary>
	/// bReward decides whether the background particles play and whether the reward sound is heard.
	/// </summary>
	public void OpenLeagueMatchReward(int nLeagueChapterId, bool bReward, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("chapter_win_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(true);
		m_TitleIconMission.gameObject.SetActive(false);

		Chapter chapter = SingletonBehaviour<DBManager>.Instance.GetGameChapter(nLeagueChapterId, eCONTENT.NORMAL, Singleton<MatchManager>.Instance.CurrentMode);
		eRewardType rewardType = Util.GetRewardType(chapter.chapter_reword);
		List<RewardData> rewardList = new List<RewardData>();
		if (rewardType == eRewardType.CARD) {
			rewardList.Add(new RewardData_Card(chapter.chapter_rewordrate, 1, false, 0, 0, 0, 0));
		} else {
			rewardList.Add(new RewardData(rewardType, chapter.chapter_rewordrate));
		}
		
		this.Open(rewardList, onCloseFunc, bReward);
		if (bReward) {
			CSoundManager.Instance.PlaySound("snd_match_get");
		}
	}

    public void OpenPVPRewardCards( int cardid, int cardcnt, int vipstonecnt )
    {
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_season_result_title");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(true);
		
		List<RewardData> rewardList = new List<RewardData>();
		if (cardcnt > 0)
			rewardList.Add(new RewardData_Card(cardid, 1, false, 0, 0, 0, 0, (ushort)cardcnt));
		if (vipstonecnt > 0)
			rewardList.Add(new RewardData(eRewardType.VSTONE, vipstonecnt));
		
		// This popup passes no close callback, so closing it only runs the new card check and the
		// confirm sound.
		this.Open(rewardList, null);
		CSoundManager.Instance.PlaySound("snd_match_get");
    }
	
	public void OpenMissionReward(eMissionRewardType rewardType, int nValue, System.Action onCloseFunc = null, string noticeTxt = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(true);
		
		eRewardType msgType = Util.GetRewardType(rewardType);
		
		List<RewardData> rewardList = new List<RewardData>();
		if(msgType == eRewardType.CARD)
		{
			rewardList.Add(new RewardData_Card(nValue, 1, false, 0, 0, 0, 0));
		}
		else if(msgType == eRewardType.CARDBOX)
		{
			rewardList.Add(new RewardData_Card(nValue, 1, false, 0, 0, 0, 0));
		}
		else if(msgType == eRewardType.ITEMBOX)
		{
			rewardList.Add(new RewardData(eRewardType.ITEM, nValue));
		}
		else
		{
			rewardList.Add(new RewardData(msgType, nValue));
		}

		this.Open(rewardList, onCloseFunc, true, noticeTxt);
		CSoundManager.Instance.PlaySound("snd_match_get");
	}

	public void OpenMissionRewardList(byte[]arRewardType, int[]arRewardValue, System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(true);

		List<RewardData> rewardList = new List<RewardData>();
		// Reads arRewardValue at the same index, so it must be at least as long as arRewardType.
		for (int i = 0; i < arRewardType.Length; ++i) {
			if (arRewardType[i] == 0) {
				continue;
			}
			// A type byte of 0 means an empty entry; other bytes are shifted down by one, so byte
			// 1 maps to mission reward type 0.
			eMissionRewardType rewardType = (eMissionRewardType)(arRewardType[i] - 1);
			eRewardType msgType = Util.GetRewardType(rewardType);

			int rewardValue = arRewardValue[i];
			
			if(msgType == eRewardType.CARD)
			{
				rewardList.Add(new RewardData_Card(rewardValue, 1, false, 0, 0, 0, 0));
			}
			else
			{
				rewardList.Add(new RewardData(msgType, rewardValue));
			}
		}

		if (rewardList.Count == 0) {
			gameObject.SetActive(false); // 이때는 보상이 하나도 없음 
			return;
		}

		this.Open(rewardList, onCloseFunc);
	}

	public void OpenColosseumReward(eMissionRewardType rewardType, int nValue, int chawonsuk,  System.Action onCloseFunc = null)
	{
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rmatch_reward");
		m_TitleIcon.gameObject.SetActive(false);
		m_TitleIconLeague.gameObject.SetActive(false);
		m_TitleIconMission.gameObject.SetActive(true);
		eRewardType msgType = Util.GetRewardType(rewardType);
		List<RewardData> rewardList = new List<RewardData>();
		rewardList.Add(new RewardData(msgType, nValue));
		if(chawonsuk > 0)
			rewardList.Add(new RewardData(eRewardType.VSTONE, chawonsuk));

		// Always shows the notice bar text, even when no VSTONE entry was added.
		this.Open(rewardList, onCloseFunc, true, SingletonBehaviour<DBManager>.Instance.GetText("ui_notice_vipstone_receive"));
		CSoundManager.Instance.PlaySound("snd_match_get");
	}
	
	public void Open(List<RewardData>rewardList, System.Action onCloseFunc = null, bool bPlaySWF = true, string noticeTxt = null)
	{
		// Init has to run before the grid offset below, or the offset would use the default half
		// width of 1.
		Init();
		this.gameObject.SetActive(true);
		m_NextCheckNewCardIdx = 0;
		m_OnCloseFunc = onCloseFunc;

		// When bPlaySWF is false, the particles are stopped rather than left as they were.
		if (bPlaySWF) {
			m_BackStar.particleSystem.Play();
		} else {
			m_BackStar.particleSystem.Stop();
		}

		if (noticeTxt == null) {
			m_NoticeBar.SetActive(false);
		} else {
			m_NoticeBar.SetActive(true);
			m_NoticeBarLabel.text = noticeTxt;

			// Restarting the position tween while the alpha tween is disabled at alpha 1 keeps the
			// bar fully visible until the Awake chain fades it.
			var p = m_NoticeBar.GetComponent<TweenPosition>();
			var ta = m_NoticeBar.GetComponent<TweenAlpha>();
			p.Play(true);
			p.Reset();
			ta.enabled = false;
			ta.alpha = 1;
		}

		// Shifts the grid left by half a cell for each reward after the first: with cellWidth 200
		// and 3 rewards, x = 2 * -100 = -200, and with 1 reward, x = 0.
		m_Grid.transform.localPosition = new Vector3( (rewardList.Count - 1) * -m_HalfCellWidth, 0 , 0 );
		int i = 0;
		foreach (RewardListItem item in m_RewardListItems) {
			RewardData data = rewardList.Count > i ? rewardList[i] : null;	
			item.SetData(data);
			++i;
		}
	}
	
	/// <summary>
	/// Re-entered from the card info popup's close, so each pass hides this popup, advances past
	/// one new card, and runs the close callback only once no new card is left.
	/// </summary>
	void OnClickConfirmBtn()
	{
		this.gameObject.SetActive(false);
		if (this.CheckNewCard()) {
			return;
		}

		if (m_OnCloseFunc != null) {
			m_OnCloseFunc();
		}

		CSoundManager.Instance.PlaySound("snd_button_confirm");
	}

	/// <summary>
	/// Finds the next slot from m_NextCheckNewCardIdx that is a new card with card info and opens
	/// its card info popup, recording where the next pass should resume.
	/// </summary>
	private bool CheckNewCard() {
		for (int i = m_NextCheckNewCardIdx; i < m_RewardListItems.Count; ++i) {
			RewardListItem item = m_RewardListItems[i];
			if (item.IsNewCard == false) {
				continue;
			}

			RewardData_Card cardInfo = item.CardInfo;
			if (cardInfo != null) {
				m_NextCheckNewCardIdx = i + 1;
				// Setting the popup's close action to OnClickConfirmBtn is what chains the new
				// card popups one after another.
				MsgBoxManager.Instance.CardInfoPopup.OnCloseFunc = OnClickConfirmBtn;
				MsgBoxManager.Instance.CardInfoPopup.Open(
					new InvenCard( 0, cardInfo.ID, cardInfo.Lv, 0, 0, cardInfo.POWPlusCnt, cardInfo.TECPlusCnt,
					              cardInfo.PHYPlusCnt, cardInfo.SPDPlusCnt, 0, null, null, 0, 0, 0, 0, 0, false ),
				               true, true
				);
				return true;
			}
		}

		return false;
	}

	#region app back button event
	/// <summary>
	/// Back works the same way as confirm, including the new card chain.
	/// </summary>
	public void AppBackButtonClick()
	{
		OnClickConfirmBtn();
	}
	#endregion
}
