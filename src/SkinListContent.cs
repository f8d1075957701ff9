/*
 * Fills one entry of the skin list dialog, either a basic evolution-stage skin through
 * SetBasicSkin or a special purchasable skin through SetSpecialSkin. Both begin with Clear, so a
 * reused entry starts from a neutral state. Special skins then run repeating cycles built from
 * Invoke and tween finish callbacks: the name label alternates with the stat and clover notes, the
 * price alternates between original and discounted values, and unique-class skins loop a star
 * sparkle. Two coroutines check every fixed update for the end of the sale window and the end of
 * the discount, and either ending switches off the matching display. Clicks send an equip request
 * or open the parent dialog's buy box, and press and release forward a preview to the optional
 * CardInfoPopup.
 */
using System;
using System.Collections;
using UnityEngine;


public class SkinListContent : MonoBehaviour
{
	/// <summary>
	/// Local Y of the special text block. Clear restores the default, and SetSpecialSkin moves the
	/// block to the selectable Y when it shows the select checkbox for an owned skin.
	/// </summary>
	private const float SpecialTextsDefaultY = -166f;
	private const float SpecialTextsSelectableY = -226f;

	public FullSizeCard m_FullSizeCard;
	public GameObject m_FinishedObj;
	public GameObject m_LimitedObj;
	public UISlider m_RemainTimeProgressBar;
	public UILabel m_RemainTimeLabel;
	public GameObject m_UniqueObj;
	public UISpriteAnimationInstant m_UniqueStarEff0;
	public UISpriteAnimationInstant m_UniqueStarEff1;
	public GameObject m_SelectObj;
	public UIButton m_SelectCheckbox;
	public GameObject m_SelectCheckboxActiveObj;
	public GameObject m_DiscountStickerObj;
	public UILabel m_DiscountPercentLabel;
	public GameObject m_NotOwnObj;
	public GameObject m_OwnObj;
	public GameObject m_NotExistObj;
	public GameObject m_SpecialTextsObj;
	public TweenAlphaGroup m_TwSpecialTexts;
	public UILabel m_SpecialNameLabel;
	public GameObject m_SpecialNonNameLabelsObj;
	public UILabel m_SpecialStatNoticeLabel;
	public UILabel m_SpecialCloverNoticeLabel;
	public GameObject m_SpecialVoiceNoticeLabelObj;
	public GameObject m_BasicTextsObj;
	public UILabel m_BasicStateLabel;
	public UILabel m_BasicNameLabel;
	/// <summary>
	/// Colors for owned and not-owned basic skins, applied to both the state label and the name
	/// label.
	/// </summary>
	private readonly static Color BasicTextsOwnColor = Color.white;
	private readonly static Color BasicTextsOwnEffColor = (Color)new Color32(137, 83, 59, 255);
	private readonly static Color BasicTextsNotOwnColor = (Color)new Color32(84, 57, 28, 255);
	private readonly static Color BasicTextsNotOwnEffColor = (Color)new Color32(156, 127, 95, 255);
	public GameObject m_PurchaseObj;
	public TweenAlphaGroup m_PurchasePanel;
	public UILabel m_CrystalLabel;
	public UILabel m_DimensionStoneLabel;
	public UIButton m_PurchaseBtn;
	public UILabel m_PurchaseBtnLabel;
	public TweenAlphaGroupCustom m_TwDiscount;
	public GameObject m_DiscountObj;
	public GameObject m_CancelLineObj;

	/// <summary>
	/// Position in the parent list. It picks the evolution character a basic skin shows, is stored
	/// plus one as the preview card's equip index, and is sent as skin_index in equip requests.
	/// </summary>
	public int m_Index;
	private MsgBoxSkinList m_ParentMsgBox;

	/// <summary>
	/// Selection is held only in whether the checkbox's active object is visible; there is no
	/// separate field.
	/// </summary>
	public bool IsSelected
	{
		get { return m_SelectCheckboxActiveObj.activeSelf; }
		set { m_SelectCheckboxActiveObj.SetActive(value); }
	}

	private CardInfoPopup m_CardInfoPopup;
	private eSkinType m_SkinType;
	private int m_CharBaseID;
	private int m_SkinID;
	private CharacterSkin m_SkinInfo;
	private const int SpecialSkinCrystalCost = 300;
	private const int SpecialSkinDimensionStoneCost = 30;
	/// <summary>
	/// Set only when the discount end time is still in the future. It gates the price alternation,
	/// the sticker and the strike-through line, and StopDiscounting clears it.
	/// </summary>
	private bool m_IsDiscounting;
	private System.DateTime m_SaleEndTime;
	private uint m_SaleTermSec;
	/// <summary>
	/// Discount end shifted onto the local clock, so it can be compared with DateTime.Now.
	/// </summary>
	private DateTime m_DiscountEndTime;
	private string m_DiscountRemainTimeTxt;


	public void SetParent(MsgBoxSkinList parent)
	{
		m_ParentMsgBox = parent;
	}


	/// <summary>
	/// These callbacks chain the repeating effects. The second star animation finishing schedules
	/// the next sparkle, and each tween group's finish swaps content and reverses direction.
	/// </summary>
	private void Awake()
	{
		m_UniqueStarEff1.OnFinished = OnUniqueStarEffFinished;
		m_TwSpecialTexts.onFinished = new UITweener.OnFinished(OnTwSpecialTextsFinished);
		m_TwDiscount.onFinished = new UITweener.OnFinished(OnTwDiscountFinished);
	}


	private void OnUniqueStarEffFinished()
	{
		// Waits 0.75 s after the second sparkle ends, then replays both. CancelInvoke in Clear and
		// OnDisable breaks this loop.
		Invoke("StartUniqueStarEff", 0.75f);
	}


	private void StartUniqueStarEff()
	{
		m_UniqueStarEff0.Reset();
		m_UniqueStarEff1.Reset();
	}


	private void StopUniqueStarEff()
	{
		m_UniqueStarEff0.enabled = false;
		m_UniqueStarEff0.gameObject.SetActive(false);
		m_UniqueStarEff1.enabled = false;
		m_UniqueStarEff1.gameObject.SetActive(false);
	}


	public void RestartFadeOutTwSpecialTexts()
	{
		// A placeholder entry has no special texts to cycle.
		if (m_NotExistObj.activeSelf)
			return;

		// Restarts the cycle from the name label with a fresh 2 s wait, cancelling any fade that
		// is still pending.
		m_SpecialNameLabel.gameObject.SetActive(true);
		m_SpecialNonNameLabelsObj.SetActive(false);

		CancelInvoke("FadeOutTwSpecialTexts");
		StartFadeOutTwSpecialTexts();
	}


	private void StartFadeOutTwSpecialTexts()
	{
		// The currently shown texts stay visible for 2 s before the tween starts.
		Invoke("FadeOutTwSpecialTexts", 2f);
	}


	private void FadeOutTwSpecialTexts()
	{
		// Plays the group forward from its start; Reset rewinds a tween that was left at its end
		// so that it runs again.
		m_TwSpecialTexts.Play(true);
		m_TwSpecialTexts.Reset();
	}


	private void OnTwSpecialTextsFinished(UITweener tween)
	{
		// At the end of the forward run the name label and the notes are swapped, and the tween
		// plays backward. When that backward run finishes, the next 2 s hold begins, so the two
		// sets alternate until the invokes are cancelled.
		if (tween.direction == AnimationOrTween.Direction.Forward)
		{
			var active = m_SpecialNonNameLabelsObj.activeSelf;
			m_SpecialNameLabel.gameObject.SetActive(active);
			m_SpecialNonNameLabelsObj.SetActive(!active);

			tween.Play(false);
			tween.Reset();
		}
		else
		{
			StartFadeOutTwSpecialTexts();
		}
	}


	private void StartFadeOutTwDiscount()
	{
		// Each price state is held for 1 s before the tween runs.
		Invoke("FadeOutTwDiscount", 1f);
	}


	private void FadeOutTwDiscount()
	{
		m_TwDiscount.Play(true);
		m_TwDiscount.Reset();
	}


	private void OnTwDiscountFinished(UITweener tween)
	{
		if (tween.direction == AnimationOrTween.Direction.Forward)
		{
			// The strike-through line is on while original prices show, so its state decides the
			// switch. When on, discounted prices and the buy caption replace them; when off,
			// original prices and the remaining discount time return.
			var active = m_CancelLineObj.activeSelf;
			RenderPriceText(active);
			
			tween.Play(false);
			tween.Reset();

			m_PurchaseBtnLabel.text = active ? SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_buy_button") : m_DiscountRemainTimeTxt;
		}
		else
		{
			StartFadeOutTwDiscount();
		}
	}


	private void OnDisable()
	{
		// Stops every pending Invoke loop and both countdown coroutines while hidden. They start
		// again only through SetBasicSkin, SetSpecialSkin or RestartFadeOutTwSpecialTexts.
		CancelInvoke();
		StopAllCoroutines();
	}


	/// <summary>
	/// Hides every optional element, returns the purchase controls to enabled and opaque, and moves
	/// the special text block back to its default Y, so each Set method only turns on what applies.
	/// </summary>
	private void Clear()
	{
		StopAllCoroutines();

		// Basic skins never set m_SkinInfo, so it stays null for them after this.
		m_SkinInfo = null;
		m_IsDiscounting = false;

		m_FullSizeCard.gameObject.SetActive(false);
		m_FinishedObj.SetActive(false);
		m_LimitedObj.SetActive(false);
		m_UniqueObj.SetActive(false);
		StopUniqueStarEff();
		CancelInvoke();
		m_SelectObj.SetActive(false);
		m_DiscountStickerObj.SetActive(false);
		m_NotOwnObj.SetActive(false);
		m_OwnObj.SetActive(false);
		m_NotExistObj.SetActive(false);
		m_SpecialTextsObj.SetActive(false);
		m_BasicTextsObj.SetActive(false);
		m_PurchaseObj.SetActive(false);
		m_PurchaseBtn.isEnabled = true;
		m_PurchasePanel.alpha = 1f;
		m_PurchaseBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_buy_button");
		m_PurchaseBtnLabel.alpha = 1f;
		m_DiscountObj.SetActive(false);
		m_TwDiscount.alpha = 1f;
		m_TwDiscount.enabled = false;
		var pos = m_SpecialTextsObj.transform.localPosition;
		pos.y = SpecialTextsDefaultY;
		m_SpecialTextsObj.transform.localPosition = pos;
	}


	/// <summary>
	/// Maps steps 0, 1 and 2 to their stage text keys; SetBasicSkin passes the slot index here.
	/// </summary>
	private string GetStateText(int step)
	{
		string txtKey = null;
		switch (step)
		{
			case 0: { txtKey = "ui_character_detail_base"; break; }
			case 1: { txtKey = "ui_character_detail_evol"; break; }
			case 2: { txtKey = "history_finality_arousal"; break; }
		}

		return SingletonBehaviour<DBManager>.Instance.GetText(txtKey);
	}


	public void SetBasicSkin(int charBaseID, bool bOwn, bool bEquip, CardInfoPopup cardInfoPopup = null)
	{
		gameObject.SetActive(true);
		Clear();

		m_SkinType = eSkinType.BASIC;
		m_CharBaseID = charBaseID;
		m_SkinID = 0;
		m_CardInfoPopup = cardInfoPopup;

		var character = SingletonBehaviour<DBManager>.Instance.GetCharacter(charBaseID);

		// A null result, meaning there is no character for this stage, falls through to the
		// not-exist placeholder.
		character = character.GetEvolChar(m_Index); // set character that corresponding to index
		if (character != null)
		{
			m_FullSizeCard.gameObject.SetActive(true);
			// A temporary, unowned InvenCard is built only to render the preview.
			// EquipBasicSkinIdx is one-based, so index 0 is stored as 1.
			InvenCard _invenCard = new InvenCard(0L, character.Key, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, true);
			_invenCard.CardOwner = eINVENCARD_OWN.NONE;
			_invenCard.EquipBasicSkinIdx = (byte)(m_Index + 1);
			m_FullSizeCard.CardInfo = _invenCard;

			m_BasicTextsObj.SetActive(true);
			m_BasicStateLabel.text = GetStateText(m_Index);

			if (bOwn)
			{
				// Owned skins get the real character name, light colors, the select checkbox and
				// no dimming cover. Not-owned skins get the "none" text, dark colors and the alpha
				// cover over the card.
				m_BasicNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(character.Ch_Name_ID_Symbol);
				m_BasicStateLabel.color = BasicTextsOwnColor;
				m_BasicStateLabel.effectColor = BasicTextsOwnEffColor;
				m_BasicNameLabel.color = BasicTextsOwnColor;
				m_BasicNameLabel.effectColor = BasicTextsOwnEffColor;
				m_OwnObj.SetActive(true);
				m_SelectObj.SetActive(true);
				m_FullSizeCard.IsAlphaCoverOn = false;
			}
			else
			{
				m_BasicNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_none");
				m_BasicStateLabel.color = BasicTextsNotOwnColor;
				m_BasicStateLabel.effectColor = BasicTextsNotOwnEffColor;
				m_BasicNameLabel.color = BasicTextsNotOwnColor;
				m_BasicNameLabel.effectColor = BasicTextsNotOwnEffColor;
				m_NotOwnObj.SetActive(true);
				m_FullSizeCard.IsAlphaCoverOn = true;
			}
		}
		else
		{
			m_NotExistObj.SetActive(true);
		}
		
		// Applied even to the placeholder, although the select object is shown only for owned
		// skins.
		IsSelected = bEquip;
	}


	public void SetSpecialSkin(int charBaseID, ref BasicSkinDetailInfo detailInfo, CardInfoPopup cardInfoPopup = null, bool bStartFadeOutSpecialTexts = true)
	{
		gameObject.SetActive(true);
		Clear();

		m_SkinType = eSkinType.SPECIAL;
		m_CharBaseID = charBaseID;
		m_SkinID = detailInfo.skin_id;
		m_CardInfoPopup = cardInfoPopup;

		// A zero skin ID, a closed skin or a skin not on sale becomes the not-exist placeholder,
		// and the texts and prices stay off.
		if (detailInfo.skin_id == 0 || detailInfo.is_open == 0 || detailInfo.is_sale == 0)
		{
			m_NotExistObj.SetActive(true);
		}
		else
		{
			m_SkinInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(detailInfo.skin_id);
			m_SpecialNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_SkinInfo.skinName_id_Symbol);
			// skinClass 1 turns on the unique frame and its looping star sparkle.
			m_UniqueObj.SetActive(m_SkinInfo.skinClass == 1);
			if (m_UniqueObj.activeSelf)
			{
				StartUniqueStarEff();
			}
			m_SpecialTextsObj.SetActive(true);
			// Sets full alpha because Clear does not reset this group, and an earlier fade cycle
			// may have left it partly transparent.
			m_TwSpecialTexts.alpha = 1f;
			m_SpecialVoiceNoticeLabelObj.SetActive(m_SkinInfo.Ch_sound_change == 1);

			m_FullSizeCard.gameObject.SetActive(true);
			InvenCard _invenCard = new InvenCard(0L, charBaseID, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, true);
			_invenCard.CardOwner = eINVENCARD_OWN.NONE;
			_invenCard.EquipSpecialSkinIdx = (byte)(m_Index + 1);
			m_FullSizeCard.CardInfo = _invenCard;
			m_FullSizeCard.IsAlphaCoverOn = false;

			m_SpecialStatNoticeLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_addstat"), m_SkinInfo.Ch_status);
			m_SpecialCloverNoticeLabel.text = m_SkinInfo.GetLuckStr();

			m_SpecialNameLabel.gameObject.SetActive(true);
			m_SpecialNonNameLabelsObj.SetActive(false);

			// With false, the name shows without the alternation, and RestartFadeOutTwSpecialTexts
			// can start it later.
			if (bStartFadeOutSpecialTexts)
			{
				StartFadeOutTwSpecialTexts();
			}

			// is_open 2 counts as owned. Without a popup, the entry shows a dimmed, disabled
			// "owned" purchase button; inside a card info popup it shows the equip checkbox
			// instead.
			if (detailInfo.is_open == 2)
			{
				m_OwnObj.SetActive(true);

				if (cardInfoPopup == null)
				{
					m_PurchaseObj.SetActive(true);
					m_PurchasePanel.alpha = 0.3f;
					m_PurchaseBtn.isEnabled = false;
					m_PurchaseBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_own");
					m_PurchaseBtnLabel.alpha = 0.7f;
				}
				else
				{
					m_SelectObj.SetActive(true);
					IsSelected = detailInfo.is_equip == 1;
					var pos = m_SpecialTextsObj.transform.localPosition;
					pos.y = SpecialTextsSelectableY;
					m_SpecialTextsObj.transform.localPosition = pos;
				}
			}
			else
			{
				m_NotOwnObj.SetActive(true);
				m_PurchaseObj.SetActive(true);

				// The string "0" means the skin has no discount end time.
				if (m_SkinInfo.package_end_dc != "0")
				{
					m_DiscountEndTime = Util.GetDateTime(m_SkinInfo.package_end_dc);
					// Subtracts the server time offset so the end time matches the local clock
					// used in UpdateDiscountEndTime; with a 60 s offset, the end moves 60 s
					// earlier.
					m_DiscountEndTime = m_DiscountEndTime.AddSeconds(-SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);
					// False means the discount is still running, and only then is it marked active
					// and polled. The coroutine is started by name so StopDiscounting can stop it
					// by the same name.
					if (!UpdateDiscountEndTime())
					{
						m_IsDiscounting = true;
						StartCoroutine("UpdateDiscountEndTimeRoutine");
					}
				}

				// Not-for-sale takes precedence over any time limit: it shows the finished banner
				// and a dimmed, disabled button.
				if (m_SkinInfo.skin_not_forsale == 1)
				{
					m_FinishedObj.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_notforsale");
					m_FinishedObj.SetActive(true);
					m_PurchasePanel.alpha = 0.3f;
					m_PurchaseBtn.isEnabled = false;
					m_PurchaseBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_inapp_break_purchase_title");
					m_PurchaseBtnLabel.alpha = 0.7f;
				}
				else if (detailInfo.remain_time != -1)
				{
					m_FinishedObj.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_soldout");
					m_SaleEndTime = System.DateTime.Now.AddSeconds(detailInfo.remain_time);
					m_SaleTermSec = (uint)m_SkinInfo.GetSaleTermSec();
					m_LimitedObj.SetActive(true);
					// If the sale has already ended at the first check, UpdateEndTime has already
					// applied the finished state, and no polling starts.
					if (!UpdateEndTime())
					{
						StartCoroutine(UpdateEndTimeRoutine());
					}
				}
			}

			// Original prices show first. The strike line appears only if the discount is still
			// active, which a sale that has already ended will have cleared.
			RenderPriceText(false);

			if (m_IsDiscounting)
			{
				m_PurchaseBtnLabel.text = m_DiscountRemainTimeTxt;
				m_DiscountObj.SetActive(true);
				StartFadeOutTwDiscount();
				m_DiscountStickerObj.SetActive(true);

				// Each discounted price is divided by its original, and the larger ratio wins, so
				// the smaller reduction is shown. Example: crystals 300→210 (0.7) and stones 30→24
				// (0.8) give (1−0.8)×100 = 20%.
				var diamondPercent = (float)m_SkinInfo.Eb_Value3 / m_SkinInfo.Eb_Value1;
				var coinPercent = (float)m_SkinInfo.Eb_Value4 / m_SkinInfo.Eb_Value2;
                var discountPercent = (1.0f - (diamondPercent < coinPercent ? coinPercent : diamondPercent)) * 100.0f;
				// The int cast truncates, so 19.9 shows as 19%.
				m_DiscountPercentLabel.text = string.Format("{0}%", (int)discountPercent);
			}
		}
	}


	/// <summary>
	/// True shows Eb_Value3/4, the discounted prices, and hides the strike line. False shows
	/// Eb_Value1/2, the original prices, struck through only while discounting.
	/// </summary>
	private void RenderPriceText(bool bDiscount)
	{
		if (bDiscount)
		{
			m_CrystalLabel.text = m_SkinInfo.Eb_Value3.ToString();
			m_DimensionStoneLabel.text = m_SkinInfo.Eb_Value4.ToString();
			m_CancelLineObj.SetActive(false);
		}
		else
		{
			m_CrystalLabel.text = m_SkinInfo.Eb_Value1.ToString();
			m_DimensionStoneLabel.text = m_SkinInfo.Eb_Value2.ToString();
			m_CancelLineObj.SetActive(m_IsDiscounting);
		}
	}


	/// <summary>
	/// Refreshes the bar and label, and returns true once the bar reaches 1, meaning the sale
	/// period is over, after switching the entry to the sold-out state.
	/// </summary>
	private bool UpdateEndTime()
	{
		UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_SaleEndTime, m_SaleTermSec, false);
		m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_SaleEndTime, "ui_crystal_bonusp_content_1", "ui_crystal_bonusp_content_2", "ui_crystal_bonusp_content_3");

		if (m_RemainTimeProgressBar.sliderValue >= 1f) // 판매 기간 종료
		{
			m_LimitedObj.SetActive(false);
			m_FinishedObj.SetActive(true);
			m_PurchasePanel.alpha = 0.3f;
			m_PurchaseBtn.isEnabled = false;
			m_PurchaseBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_inapp_break_purchase_title");
			m_PurchaseBtnLabel.alpha = 0.7f;
			// A finished sale also ends any running discount display.
			StopDiscounting();
			return true;
		}

		return false;
	}
	/// <summary>
	/// Checks once per fixed update until the sale ends. Clear and OnDisable stop it early.
	/// </summary>
	private IEnumerator UpdateEndTimeRoutine()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			if (UpdateEndTime())
				yield break;
		}
	}


	private void StopDiscounting()
	{
		if (m_IsDiscounting)
		{
			m_IsDiscounting = false;
			m_TwDiscount.alpha = 1f;
			m_TwDiscount.enabled = false;
			m_DiscountObj.SetActive(false);
			m_DiscountStickerObj.SetActive(false);
			CancelInvoke("FadeOutTwDiscount");
			StopCoroutine("UpdateDiscountEndTimeRoutine");

			// An alpha of 1 means the purchase panel is still usable. A dimmed, sold-out panel
			// keeps the disabled caption set before this call.
			if (m_PurchasePanel.alpha == 1f)
			{
				m_PurchaseBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_buy_button");
			}

			RenderPriceText(false);
		}
	}
	/// <summary>
	/// While the discount runs, refreshes the remaining time caption and returns false. Once the
	/// discount has ended, it calls StopDiscounting and returns true.
	/// </summary>
	private bool UpdateDiscountEndTime()
	{
		if (System.DateTime.Now < m_DiscountEndTime)
		{
			m_DiscountRemainTimeTxt = UIUtil.ConvertToRemainTime(m_DiscountEndTime, "ui_store_left_days", "ui_store_left_ours", "ui_store_left_mins");
			return false;
		}

		StopDiscounting();
		return true;
	}
	private IEnumerator UpdateDiscountEndTimeRoutine()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			if (UpdateDiscountEndTime())
				yield break;
		}
	}


	private void OnPressFullSizeCard()
	{
		// The preview works only when the entry came from a card info popup and a card is shown.
		if (m_CardInfoPopup != null && m_FullSizeCard.gameObject.activeSelf)
		{
			m_CardInfoPopup.OnPressSkinPreview(m_FullSizeCard.CardInfo);
		}
	}


	private void OnReleaseFullSizeCard()
	{
		if (m_CardInfoPopup != null && m_FullSizeCard.gameObject.activeSelf)
		{
			m_CardInfoPopup.OnReleaseSkinPreview();
		}
	}


	/// <summary>
	/// Toggling an already selected entry sends an unequip (equip_type 2) and unchecks it.
	/// Selecting another entry sends an equip and unchecks every sibling in the parent list, so
	/// only one stays checked. The checkboxes change locally before the request is sent.
	/// </summary>
	private void OnClickSelect()
	{
		if (m_CardInfoPopup != null)
		{
			var eqSkin = new CS_EquipSkin();
			eqSkin.card_base_id = m_CharBaseID;
			eqSkin.skin_index = (byte)m_Index;
			eqSkin.skin_type = (byte)m_SkinType;
			eqSkin.equip_type = (byte)(IsSelected ? 2 : 1); // 1: Equip, 2: UnEquip

			if (IsSelected)
			{
				IsSelected = false;
			}
			else
			{
				foreach (var c in m_ParentMsgBox.m_ContentList)
				{
					c.IsSelected = (c == this);
				}
			}

			Singleton<CharSkinManager>.Instance.RegWaitMsgBox(m_ParentMsgBox);
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(eqSkin, false);
		}
	}


	private void OnClickPurchase()
	{
		// Only special skins open the buy box, and the current discount flag is passed with the
		// request.
		if (m_SkinType == eSkinType.SPECIAL)
		{
			m_ParentMsgBox.m_MsgBoxBuy.Open(m_CharBaseID, m_SkinID, m_Index, m_IsDiscounting, m_ParentMsgBox);
		}
	}
}
