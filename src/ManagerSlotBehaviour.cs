/*
 * Shows one manager slot for a fixed position and main or sub type, reading its state from
 * ManagementManager when Refresh or UpdateCoolTime is called. Init runs once, lazily, to set the
 * title, type label, icon and unlock rank. Clicks are passed by reflection to the parent
 * behaviour, which must declare a method of the same name taking (eChPosition, eManagerType). A
 * slot is "up" while its cool time runs: the use controls are hidden and the skill label takes the
 * cool-time colour. When the cool time ends, the slot drops back and plays the character's ready
 * sound.
 */
using System;
using System.Reflection;
using UnityEngine;

public class ManagerSlotBehaviour : MonoBehaviour
{
	public eChPosition m_Position;
	public eManagerType m_Type;
	public MonoBehaviour m_ParentBehaviour;
	
	public GameObject m_CardObj;
	public UITexture m_CardImgTexture;
	public UISprite m_SprCardBg;

	public GameObject m_AddObj;

	public GameObject m_LockObj;
	public UILabel m_LockRankValLabel;
	
	public UISprite m_RightTopIcon;
	public GameObject m_TimeInfoObj;
	public UILabel m_TimeLabel;
	public UILabel m_TypeLabel;
	public UILabel m_SkillLabel;

	public GameObject m_ActiveCtrls;
	public UIButton m_UseBtn;
	public InstantSpriteAnimationHelper m_UseEff;


	public UIDragPanelContents m_SlotBtn; // 슬롯 드래그 되는 곳

	public UILabel m_TitleLabel;
	
	int m_UnlockRank = 0;
	
	bool m_IsInit = false;

	bool m_IsUp = false;
	/// <summary>
	/// The setter also updates the visuals, so assigning the same value again is harmless and
	/// reapplies them.
	/// </summary>
	bool IsUp 
	{
		get { return m_IsUp; }
		set 
		{
			m_ActiveCtrls.SetActive(!value);
			m_SkillLabel.color = value ? SkillFontColor_CoolTime : SkillFontColor_Active;

			m_IsUp = value;
		}
	}

	static Color SkillFontColor_CoolTime = new Color(114/255.0f, 173/255.0f, 254/255.0f);
	static Color SkillFontColor_Active = new Color(167 / 255.0f, 254 / 255.0f, 0);
	
	/// <summary>
	/// Any position other than CT, SP or TR keeps the ui_ch_pos_tr title. The lock label always
	/// shows the rank, but main slots then have m_UnlockRank set to 0 and can never be locked.
	/// Example: a TR sub slot shows 70 and needs level 70 or more.
	/// </summary>
	void Init()
	{
		if(m_IsInit)
			return;

		string text_code = "ui_ch_pos_tr";

		if (m_Position == eChPosition.CT)
		{
			text_code = m_Type == eManagerType.MAIN ? "ui_management_scouter_main" : "ui_management_scouter_sub";
		}
		else if (m_Position == eChPosition.SP)
		{
			text_code = m_Type == eManagerType.MAIN ? "ui_management_sponsor_main" : "ui_management_sponsor_sub";
		}
		else if (m_Position == eChPosition.TR)
		{
			text_code = m_Type == eManagerType.MAIN ? "ui_management_trainer_main" : "ui_management_trainer_sub";
		}

		if (m_TitleLabel != null)
		{
			m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(text_code);
		}
		m_RightTopIcon.spriteName = Singleton<ResourceManager>.Instance.GetManagerElementIconSprName(m_Position);
		
		switch(m_Position)
		{
		case eChPosition.SP:
			m_TypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_Type == eManagerType.MAIN ? "ui_management_main_sponsor" : "ui_management_sub_sponsor");
			m_UnlockRank = 40;
			break;
		case eChPosition.TR:
			m_TypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_Type == eManagerType.MAIN ? "ui_management_main_trainer" : "ui_management_sub_trainer");
			m_UnlockRank = 70;
			break;
		case eChPosition.CT:
			m_TypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_Type == eManagerType.MAIN ? "ui_management_main_scouter" : "ui_management_sub_scouter");
			m_UnlockRank = 100;
			break;
		}

		m_LockRankValLabel.text = m_UnlockRank.ToString();

		if(m_Type == eManagerType.MAIN)
		{
			m_UnlockRank = 0;
		}
		
		m_IsInit = true;
	}
	
	/// <summary>
	/// Clicks are ignored while the lock overlay is shown.
	/// </summary>
	void OnClickSlot()
	{
		if( !m_LockObj.activeSelf )
		{
			SendClickMsgToParent("OnClickSlot");
		}
	}
	
	void OnClickUseBtn()
	{
		SendClickMsgToParent("OnClickUseBtn");
	}
	
	void SendClickMsgToParent( string funcName )
	{
		if( m_ParentBehaviour != null )
		{
			// The lookup needs those exact parameter types. If no such method exists, the click
			// does nothing.
			MethodInfo clickInfo = m_ParentBehaviour.GetType().GetMethod( funcName,
				BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.Public,
				null, new Type[2]{typeof(eChPosition), typeof(eManagerType)}, null );
			
			if( clickInfo != null )
			{
				clickInfo.Invoke( m_ParentBehaviour, new object[2]{ m_Position, m_Type} );
			}
		}
	}
	
	
	public void Refresh()
	{
		Init();
		bool bShowAddBtn = (((int) SingletonBehaviour<PlayerAssetManager>.Instance.Level) >= m_UnlockRank);
		
		// The lock state has to be set before SetCard, because Clear reads m_LockObj to decide
		// whether to show the add button.
		m_LockObj.SetActive(m_Type == eManagerType.SUB && !bShowAddBtn);
		
		ManagerSlotInfo info = Singleton<ManagementManager>.Instance.GetSlot(m_Position, m_Type);
		if(info != null)
		{
			SetCard(info.SlotCard);
		}
	}
	
	void Clear()
	{
		m_CardObj.SetActive(false);
		m_TimeInfoObj.SetActive(false);
		m_AddObj.SetActive(!m_LockObj.activeSelf);
		SetSlotPos(false);
	}
	
	void SetCard(InvenCard card)
	{
		if( card == null )
		{
			Clear();
			return;
		}

		m_AddObj.SetActive(false);
		m_CardObj.SetActive(true);
		// The texture stays disabled while the asset load runs.
		m_CardImgTexture.enabled = false;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad( 
			m_CardImgTexture.gameObject, Singleton<ResourceManager>.Instance.GetCardImageCSName(card),
			typeof(UITexture), eASSETSHADER.NONE );
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg( m_CardImgTexture.transform, card.CharInfo, null );
		
		
		m_SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(card.CharInfo.Ch_Element, card.CharInfo.Ch_Value);
		
		m_TimeInfoObj.SetActive(true);

		m_SkillLabel.text = SingletonBehaviour<DBManager>.Instance.GetFormatText("ui_{0}",DBManager.Instance.GetSkill(card.CharInfo.Skill_Main_ID).Sk_na_id);
		// Passes true so the up or down state is set directly, without the effect, popup or sound.
		UpdateCoolTime(true);
	}
	
	void SetSlotPos(bool bUp)
	{
		IsUp = bUp;
	}

	/// <summary>
	/// Does nothing unless the state changes. Going up plays the use effect and opens the skill
	/// popup; going down plays the ready sound.
	/// </summary>
	void PlaySlotPosTween(bool bUp)
	{
		if( bUp == IsUp )
		{
			return;
		}
	
		ManagerSlotInfo info = Singleton<ManagementManager>.Instance.GetSlot(m_Position, m_Type);
		if( bUp )
		{
			m_UseEff.Play();
			if( info != null && info.SlotCard != null )
				MenuMain.instance.OpenManagerUseSkillPopup(info.SlotCard.ID, info.SlotCard.Lv, info.SlotCard.CharInfo.Skill_Main_ID, info.SlotCard.MainSkLv);
		}
		else
		{
			CSoundManager.Instance.PlayCharReadySound(info.SlotCard.ID);
		}
		
		IsUp = bUp;
	}
	
	public void UpdateCoolTime(bool bInit = false)
	{
		ManagerSlotInfo info = Singleton<ManagementManager>.Instance.GetSlot(m_Position, m_Type);
		if(info != null && info.SlotCard != null)
		{
			// A positive remaining time means the slot is still cooling down and sits up.
			TimeSpan remainTime = info.ChargeCompleteTime - DateTime.Now;
			m_TimeLabel.text = UIUtil.ConvertToCoolTimeStr(ref remainTime);
			if( bInit )
			{
				SetSlotPos(remainTime.TotalSeconds > 0.0);
			}
			else
			{
				PlaySlotPosTween( remainTime.TotalSeconds > 0.0 );
			}
		}

	}
	
	/// <summary>
	/// Only hides the card object; the time info and add button keep their current state.
	/// </summary>
	public void Close()
	{
		m_CardObj.SetActive(false);
	}
}
