/*
 * Shows the evolution preview popup for a card and runs the evolution flow. Open builds a before
 * card and an after card from the card's evolution record and fills the stat, skill and material
 * slots. It enables the confirm button only when every material is present and gold suffices.
 * Confirming sends the request with the material handles. OnRecvEvolution stores the reply and
 * plays EvolutionEffect, then ShowEffect's card animation. OnFinishPerform then closes the popup,
 * opens the card info popup for the replaced card and refreshes whichever screen is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolutionPopupBehaviour : MonoBehaviour
{
	// ===========================================================
	// Inspector Field
	// ===========================================================
	public UILabel m_TitleLabel;
	public UILabel m_CharLabel;

	public UILabel m_BeforeTitleLabel;
	public UILabel m_AfterTitleLabel;

	public FullSizeCard m_BeforeFullSizeCard;
	public BasicStatDisplayBehaviour m_BeforePOWDisplayer;
	public BasicStatDisplayBehaviour m_BeforeTECDisplayer;
	public BasicStatDisplayBehaviour m_BeforePHYDisplayer;
	public BasicStatDisplayBehaviour m_BeforeSPDDisplayer;
	/// <summary>
	/// Open matches these before slots by index with m_AfterSkillSlots, so this list needs at least
	/// as many slots as the after list.
	/// </summary>
	public List<SpecializeSlotBehaviour> m_BeforeSkillSlots;
	public UISprite m_BeforeFakeSpr;

	public FullSizeCard m_AfterFullSizeCard;
	public BasicStatDisplayBehaviour m_AfterPOWDisplayer;
	public BasicStatDisplayBehaviour m_AfterTECDisplayer;
	public BasicStatDisplayBehaviour m_AfterPHYDisplayer;
	public BasicStatDisplayBehaviour m_AfterSPDDisplayer;
	public List<SpecializeSlotBehaviour> m_AfterSkillSlots;
	public UISprite m_AfterFakeSpr;

	/// <summary>
	/// Filled from the evolution record in Open. StartEvolutionEffect later reads them back,
	/// stopping at the first empty or fictional slot.
	/// </summary>
	public List<CardListUIContentCopy> m_MatSlots;
	public UILabel m_GoldLabel;

	public UIButton m_ConfirmBtn;

	public EvolutionEffect m_Evolution;
	public UnityEngine.GameObject m_ScreenCoverObj;
	public ShowEffect m_ShowEffect;


	// ===========================================================
	// Private Member Variable
	// ===========================================================
	private InvenCard m_BeforeCard;
	private InvenCard m_AfterCard;
	private List<InvenCard> m_MatCards;
	/// <summary>
	/// Holds the server reply until the animations finish. It is null until OnRecvEvolution runs,
	/// and OnFinishPerform opens the card info popup only when it is set.
	/// </summary>
	private SC_Evolution m_TempRecvMsg = null;


	// ===========================================================
	// Property
	// ===========================================================
	public static EvolutionPopupBehaviour Instance { get; private set; }


	// ===========================================================
	// Implements / Inherited
	// ===========================================================
	void OnEnable()
	{
		// Instance is set only while the popup is enabled, and OnDisable clears it.
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;

		// Turning the popup off from any path stops and hides the evolution effect, the cover and
		// the card animation.
		m_Evolution.ResetEffect();
		m_Evolution.gameObject.SetActive(false);
		m_ScreenCoverObj.SetActive(false);
		m_ShowEffect.ResetAni();
	}



	// ===========================================================
	// Public Member Function
	// ===========================================================
	public bool Open(InvenCard card, List<InvenCard> matCards, List<bool> hasMatCard, bool bShortageGold)
	{
		// Clears any reply from an earlier evolution so it cannot reopen an old card.
		m_TempRecvMsg = null;

		// The before card is a new InvenCard built from the given card, with its owner set to NONE
		// like the after card below.
		m_BeforeCard = new InvenCard(card, true);
		m_BeforeCard.CardOwner = eINVENCARD_OWN.NONE;

		m_MatCards = matCards;

		string title = GetEvolutionText(card);
		m_TitleLabel.text = title;
		m_BeforeTitleLabel.text = GetEvolutionText(card, true);
		m_AfterTitleLabel.text = GetEvolutionText(card, false, true);

		m_CharLabel.text = string.Format("{0} {1}"
									   , SingletonBehaviour<DBManager>.Instance.GetText(card.CharInfo.Ch_Name_ID_Symbol)
									   , string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_detail_stats_popup_grade"), card.CharInfo.Ch_Value));

		// Only the character's first evolution id is used. Without a record, Open returns false
		// before the popup is shown.
		Evolution ev = SingletonBehaviour<DBManager>.Instance.GetEvolution(card.CharInfo.Ch_Evolution1);

		if (ev == null)
			return false;

		// The after card keeps the handle, level, exp and upgrade counts of the original but takes
		// the evolution result as its character. It passes zeros and nulls for the remaining
		// values.
		m_AfterCard = new InvenCard(card.Handle
								  , ev.Evol_Result
								  , card.Lv
								  , card.Exp
								  , card.LimitBreakCnt
								  , card.POWPlusCnt
								  , card.TECPlusCnt
								  , card.PHYPlusCnt
								  , card.SPDPlusCnt
								  , 0
								  , null
								  , null
								  , card.UpgradedValueCnt
								  , card.LvBreakCnt
								  , card.CloverCnt
								  , 0
								  , 0
								  , true);
		m_AfterCard.CardOwner = eINVENCARD_OWN.NONE;

		// Activated before rendering, which runs OnEnable and sets Instance.
		this.gameObject.SetActive(true);

		// RenderCard reads m_AfterCard even when rendering the before card, so m_AfterCard must be
		// assigned above before these calls.
		RenderCard(m_BeforeCard, m_BeforeFullSizeCard, m_BeforePOWDisplayer, m_BeforeTECDisplayer, m_BeforePHYDisplayer, m_BeforeSPDDisplayer, m_BeforeSkillSlots);
		RenderCard(m_AfterCard, m_AfterFullSizeCard, m_AfterPOWDisplayer, m_AfterTECDisplayer, m_AfterPHYDisplayer, m_AfterSPDDisplayer, m_AfterSkillSlots);

		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_BeforeFakeSpr, m_BeforeCard);
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_AfterFakeSpr, m_AfterCard);

		// Highlights an after slot that gains a skill or holds a different key than its before
		// slot. Example: null before and a skill after plays the effect, while equal keys or a
		// skill lost after evolution do not.
		for (int i = 0; i < m_AfterSkillSlots.Count; i++)
		{
			Skill bef = m_BeforeSkillSlots[i].SkillInfo;
			Skill aft = m_AfterSkillSlots[i].SkillInfo;
			if ((bef == null && aft != null) || (bef != null && aft != null && bef.Key != aft.Key))
			{
				m_AfterSkillSlots[i].StartEff();
			}
		}

		m_GoldLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_detail_stats_popup_consume"), UIUtil.ConvertToNumStrWithComma((int)ev.Evol_Cost));

		for (int i = 0; i < m_MatSlots.Count; i++)
		{
			CardListUIContentCopy mat = m_MatSlots[i];
			// Missing entries in the material id or count lists count as 0, and a 0 in either
			// leaves the slot empty. Example: an id with count 3 shows a level 1 card labelled *3,
			// while count 1 shows no label.
			int ch_num = ev.Evol_Materials.Count > i ? ev.Evol_Materials[i] : (int)0;
			int count = ev.Evol_Material_counts.Count > i ? ev.Evol_Material_counts[i] : 0;

			if (ch_num != 0 && count != 0)
			{
				mat.CardInfo = new InvenCard(0, ch_num, 1);

				if (count > 1) mat.PrintText(string.Format("*{0}", count));

				// hasMatCard is indexed by slot, so it needs an entry for every slot that has a
				// material.
				mat.IsFictional = !hasMatCard[i];
			}
			else
			{
				mat.CardInfo = null;
			}
		}

		UILabel btnLabel = this.m_ConfirmBtn.GetComponentInChildren<UILabel>();
		bool bEnabled = true;
		bool bHasMat = true;

		// An empty hasMatCard counts as having every material.
		foreach (bool b in hasMatCard)
		{
			if (b == false)
			{
				bHasMat = false;
				break;
			}
		}

		// A missing material takes priority over a gold shortage for the button text. When both
		// checks pass, the button shows the popup title.
		if (bHasMat == false)
		{
			btnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_evol_material_fail");
			bEnabled = false;
		}
		else if (bShortageGold)
		{
			btnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_upg_run_fail");
			bEnabled = false;
		}
		else
		{
			btnLabel.text = title;
		}

		this.m_ConfirmBtn.SetEnableWithLabel(bEnabled);

		return true;
	}

	private string GetEvolutionText(InvenCard card, bool bBefore = false, bool bAfter = false)
	{
		// bBefore wins over bAfter, and with neither set the button text key is used. Special
		// cards switch to the keys ending in 2.
		string key = bBefore ? "ui_detail_stats_popup_arousal_ago" : (bAfter ? "ui_detail_stats_popup_arousal_later" : "ui_lt_arousal_button");

		if (card != null && card.CharInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD)
		{
			key = bBefore ? "ui_detail_stats_popup_arousal_ago2" : (bAfter ? "ui_detail_stats_popup_arousal_later2" : "ui_lt_arousal_button2");
		}

		return SingletonBehaviour<DBManager>.Instance.GetText(key);
	}


	// ===========================================================
	// Private Member Function
	// ===========================================================
	private void RenderCard(InvenCard card
						  , FullSizeCard fullSizeCard
						  , BasicStatDisplayBehaviour powDisplay
						  , BasicStatDisplayBehaviour tecDisplay
						  , BasicStatDisplayBehaviour phyDisplay
						  , BasicStatDisplayBehaviour spdDisplay
						  , List<SpecializeSlotBehaviour> skSlots)
	{
		// Manager cards hide the four stat displays and fill their skill slots with manager levels
		// instead of specialize levels.
		bool bManager = card.CharInfo.Ch_Position.IsManager();

		fullSizeCard.CardInfo = card;
		powDisplay.Display(card.POW, card.POWPlusCnt, card, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcPOW), card.IncPOWByOutside);
		tecDisplay.Display(card.TEC, card.TECPlusCnt, card, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcTEC), card.IncTECByOutside);
		phyDisplay.Display(card.PHY, card.PHYPlusCnt, card, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcPHY), card.IncPHYByOutside);
		spdDisplay.Display(card.SPD, card.SPDPlusCnt, card, new BasicStatDisplayBehaviour.StatCalculator(NumValCalculator.CalcSPD), card.IncSPDByOutside);

		powDisplay.gameObject.SetActive(!bManager);
		tecDisplay.gameObject.SetActive(!bManager);
		phyDisplay.gameObject.SetActive(!bManager);
		spdDisplay.gameObject.SetActive(!bManager);

		int i = 0;
		Skill sk = null;

		foreach (SpecializeSlotBehaviour skSlot in skSlots)
		{
			sk = card.GetSpecializedSkill(i);

			if (bManager)
			{
				// The manager's active skill is shown at level 1 with its main skill level. On the
				// before card it also gets the after card's active skill as the next skill, and on
				// the after card that value is null.
				if (sk == card.ActiveSkill)
				{
					Skill nextSk = card == m_AfterCard ? null : m_AfterCard.ActiveSkill;
					skSlot.SetData(sk, (byte)1, card.Lv, true, (byte)card.MainSkLv, nextSk);
				}
				else
				{
					skSlot.SetData(sk, (byte)card.ManagerPassiveSkLv, card.Lv, true);
				}
			}
			else
			{
				// Non-manager slots take the specialize skill and level at the same index i.
				skSlot.SetData(sk, card.GetSpecializeLv(i), card.Lv);
			}

			i++;
		}
	}

	private void OnClickCancelBtn()
	{
		this.gameObject.SetActive(false);
	}

	private void OnClickConfirmBtn()
	{
		CS_Evolution sendMsg = new CS_Evolution();

		sendMsg.original_card_handle = m_BeforeCard.Handle;

		int i = 0;

		// Null entries are skipped and the rest are packed from index 0. Example: [A, null, B]
		// sends A at 0 and B at 1.
		foreach (InvenCard item in m_MatCards)
		{
			if (item != null)
			{
				sendMsg.material_card_handle[i++] = item.Handle;
			}
		}

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);
	}

	private void StartEvolutionEffect()
	{
		m_Evolution.gameObject.SetActive(true);

		// Materials for the animation come from the display slots, not m_MatCards. Collection
		// stops at the first empty or fictional slot, so later slots are ignored.
		List<InvenCard> mats = new List<InvenCard>();
		
		foreach (CardListUIContentCopy mat in m_MatSlots)
		{
			if (mat.CardInfo == null || mat.IsFictional)
				break;

			mats.Add(mat.CardInfo);
		}

		// The effect's finish calls OnFinishedEvolution with its default argument, which goes on
		// to the card animation.
		m_Evolution.StartEvolutionEffect(m_BeforeCard, m_AfterCard, mats, () => { OnFinishedEvolution(); });
	}

	private void OnFinishedEvolution(bool bDoNextPerform = true)
	{
		// Passing false skips the card animation. The back button uses this to jump straight to
		// the end.
		if (bDoNextPerform)
		{
			m_ShowEffect.StartCardAni(m_AfterCard, OnFinishPerform, null);
		}

		m_Evolution.gameObject.SetActive(false);
		m_ScreenCoverObj.SetActive(false);
	}

	private void OnFinishPerform()
	{
		// Deactivating runs OnDisable first, so the effects are reset and Instance cleared before
		// the follow-up popup opens.
		this.gameObject.SetActive(false);

		if (m_TempRecvMsg != null)
		{
			// The info popup sits on the parent object and shows the card now in the inventory
			// under the replaced handle. It is flagged new when isnewcard is 1.
			transform.parent.GetComponent<CardInfoPopup>().Open(Inventory.Instance.GetCard(m_TempRecvMsg.replaced_card.iHandle), m_TempRecvMsg.isnewcard == 1);
		}

		if (MenuMain.instance != null)
		{
			// At most one of these happens: the team formation refresh is checked first, then the
			// management selection close.
			if (MenuMain.instance.teamformationView != null && MenuMain.instance.teamformationView.IsOpen)
				MenuMain.instance.teamformationView.UpdateTeam();
			else if (ManagementMain.Instance != null && ManagementMain.Instance.ManagementSelection != null && ManagementMain.Instance.ManagementSelection.IsOpen)
				ManagementMain.Instance.ManagementSelection.setClose();

			// Card management is notified only when that scene is loaded.
			if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN_CARDMANAGE && CardManageMain.Instance != null)
			{
				CardManageMain.Instance.OnEvolutionFinished();
			}
		}

		MissionRewardManager.Instance.ShowMissionRewardPopup();
	}


	// ===========================================================
	// Public Member Function ( Callback on Event )
	// ===========================================================
	/// <summary>
	/// 진화 결과를 받았을 때
	/// </summary>
	public void OnRecvEvolution(SC_Evolution msg)
	{
		// The reply is kept for OnFinishPerform, and the cover goes up before the effect starts.
		m_TempRecvMsg = msg;

		m_ScreenCoverObj.SetActive(true);

		this.StartEvolutionEffect();
	}

	public void OnAppBackButtonClick()
	{
		CSoundManager.Instance.StopSound();

		// While the effect or the card animation is running (the card animation is detected by its
		// enabled collider), back skips to the end without the card animation. Otherwise it just
		// closes the popup.
		if (m_Evolution.gameObject.activeSelf || m_ShowEffect.collider.enabled)
		{
			OnFinishedEvolution(false);
			OnFinishPerform();
		}
		else
		{
			OnClickCancelBtn();
		}
	}
}
