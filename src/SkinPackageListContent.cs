/*
 * Shows one skin inside a store package. SetSpecialSkin looks up the skin, builds a preview card
 * and the original price labels, and reports whether the skin can still be bought. Owned skins get
 * a dimmed card, an "owned" caption and faded prices. Unowned skins show the name, stat, clover
 * and voice notes, and skinClass 1 adds a looping star sparkle that Clear and OnDisable cancel.
 */
using UnityEngine;


public class SkinPackageListContent : MonoBehaviour
{
	public CharacterSkin SkinInfo { get; private set; }
	public FullSizeCard m_FullSizeCard;
	public GameObject m_UniqueObj;
	public UISpriteAnimationInstant m_UniqueStarEff0;
	public UISpriteAnimationInstant m_UniqueStarEff1;
	public UILabel m_OwnLabel;
	public GameObject m_BuyableLabelsObj;
	public UILabel m_NameLabel;
	public UILabel m_StatNoticeLabel;
	public UILabel m_CloverNoticeLabel;
	public GameObject m_VoiceNoticeLabelObj;
	public TweenAlphaGroupCustom m_TwPrice;
	public UILabel m_CrystalLabel;
	public UILabel m_DimensionStoneLabel;


	private void Awake()
	{
		// When the second star animation finishes, the next sparkle is scheduled 0.75 s later,
		// which keeps the effect looping.
		m_UniqueStarEff1.OnFinished = OnUniqueStarEffFinished;
	}


	private void OnUniqueStarEffFinished()
	{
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


	private void OnDisable()
	{
		CancelInvoke();
	}


	private void Clear()
	{
		m_FullSizeCard.gameObject.SetActive(false);
		m_FullSizeCard.IsAlphaCoverOn = false;
		m_UniqueObj.SetActive(false);
		StopUniqueStarEff();
		CancelInvoke();
		m_OwnLabel.text = string.Empty;
		m_BuyableLabelsObj.SetActive(false);
		m_VoiceNoticeLabelObj.SetActive(false);
		m_TwPrice.alpha = 1f;
	}


	public bool SetSpecialSkin(int skinID)
	{
		SkinInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(skinID);

		// An unknown ID hides the entry and returns false, the same result as an owned skin.
		if (SkinInfo == null)
		{
			gameObject.SetActive(false);
			return false;
		}

		gameObject.SetActive(true);
		Clear();

		m_FullSizeCard.gameObject.SetActive(true);
		InvenCard _invenCard = new InvenCard(0L, SkinInfo.base_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, true);
		_invenCard.CardOwner = eINVENCARD_OWN.NONE;
		// The skin's position in the character's skin list becomes the preview's equip index.
		_invenCard.EquipSpecialSkinIdx = (byte)_invenCard.CharInfo.GetSkinIdx(skinID);
		m_FullSizeCard.CardInfo = _invenCard;

		m_CrystalLabel.text = SkinInfo.Eb_Value1.ToString();
		m_DimensionStoneLabel.text = SkinInfo.Eb_Value2.ToString();

		var own = Singleton<CharSkinManager>.Instance.HasSkin(skinID);
		if (own)
		{
			m_FullSizeCard.IsAlphaCoverOn = true;
			m_OwnLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_store_pack_hold"), SingletonBehaviour<DBManager>.Instance.GetText(SkinInfo.skinName_id_Symbol));
			// Prices stay visible but fade to 0.4 alpha for an owned skin.
			m_TwPrice.alpha = 0.4f;
		}
		else
		{
			m_BuyableLabelsObj.SetActive(true);
			m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(SkinInfo.skinName_id_Symbol);
			m_StatNoticeLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_addstat"), SkinInfo.Ch_status);
			m_CloverNoticeLabel.text = SkinInfo.GetLuckStr();
			m_VoiceNoticeLabelObj.SetActive(SkinInfo.Ch_sound_change == 1);

			m_UniqueObj.SetActive(SkinInfo.skinClass == 1);
			if (m_UniqueObj.activeSelf)
			{
				StartUniqueStarEff();
			}
		}

		// True only when the skin exists and is not yet owned.
		return !own;
	}
}
