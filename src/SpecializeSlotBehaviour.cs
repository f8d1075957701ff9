/*
 * Shows one skill slot: its type-dependent sprites and colours, name, icon, lock, level points,
 * level label and description. SetData stores the skill, card level and manager flag before it
 * assigns SkLv. This order matters because the SkLv setter redraws the slot and reads those values
 * through MaxLv, IsMaxLv and the description. LvUp raises SkLv until IsMaxLv is true. Clicks go to
 * OnClickFunc, or otherwise open the skill info popup. Two optional effects loop through Start and
 * StartEff, and disabling the slot stops them along with any pending restart.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SpecializeSlotBehaviour : MonoBehaviour
{
	public UISprite m_Bg;
	public UISprite m_Cap;
	public GameObject m_MasterIconObj;
	public UISprite m_Icon;
	public UILabel m_NameLabel;
	public UILabel m_TypeLabel;
	public UILabel m_LvLabel;
	public GameObject m_LockObj;
	public List<GameObject> m_LvPoints;
	public UILabel m_DescLabel;
	public UIDraggablePanel m_ScrollPanel;
	public GameObject m_ScrollContentObj;
	public TweenScale m_Eff0;
	public UISpriteAnimationInstant m_Eff1;

	public Action<SpecializeSlotBehaviour> OnClickFunc { get; set; }
	public SkillInfoPopupBehaviour m_SkillInfoPopup;
	public Skill SkillInfo { get; private set; }
	public Skill NextSkillInfo { get; private set; }
	public string SkillTypeStr { get; private set; }

	private static Color ActiveColor = new Color(0.99607843f, 0.5372549f, 0f);
	private static Color PassiveColor = new Color(0.41960785f, 0.89411765f, 0.99607843f);

	private byte m_SkLv;
	public byte SkLv
	{
		get { return m_SkLv; }
		set
		{
			m_SkLv = value;
			RenderLvPoints();
			RenderDesc();

			if (SkillInfo == null)
			{
				m_LvLabel.text = string.Empty;
				m_MasterIconObj.SetActive(false);
			}
			else
			{
				// Shows SkLvForDisplay when it is given and the stored level otherwise. For
				// example, a non-manager slot at level 3 reads 3 / 5.
				m_LvLabel.text = string.Format("{0}" + "[A9A9A9]" + " / " + "{1}[-]", SkLvForDisplay ?? value, MaxLv);
				m_MasterIconObj.SetActive(IsMaxLv);

				if (IsMaxLv)
				{
					m_TypeLabel.text = string.Empty;
				}
			}
		}
	}

	public ushort CardLv { get; private set; }
	public bool IsManager { get; private set; }

	public byte? SkLvForDisplay { get; private set; }

	public bool IsMaxLv
	{
		get
		{
			// For a manager's active skill only SkLvForDisplay counts, so without it the slot is
			// never at max.
			if (IsManager && SkillInfo != null && SkillInfo.Sk_Type == eSkType.active)
			{
				return SkLvForDisplay.HasValue && SkLvForDisplay >= MaxLv;
			}
			else
			{
				return SkLv >= MaxLv;
			}
		}
	}

	public byte MaxLv
	{
		get
		{
			// The cap for a manager slot is 2 for active skills, 6 for other skills and 255
			// without a skill. Any other slot caps at 5.
			if (IsManager)
			{
				if (SkillInfo == null)
				{
					return byte.MaxValue;
				}
				else
				{
					return SkillInfo.Sk_Type == eSkType.active ? (byte)2 : (byte)6;
				}
			}
			else
			{
				return 5;
			}
		}
	}

	private void Start()
	{
		if (m_Eff0 != null && m_Eff1 != null)
		{
			// After the sprite animation finishes, StartEff is scheduled for one second later.
			// OnDisable cancels that call.
			m_Eff1.OnFinished = () => { Invoke("StartEff", 1f); };
		}
	}

	public void SetData(Skill skillInfo, byte skLv, ushort cardLv, bool isManager = false, byte? skLvForDisplay = null, Skill nextSkillInfo = null)
	{
		IsManager = isManager;
		SkillInfo = skillInfo;
		NextSkillInfo = nextSkillInfo;
		// Without a skill the slot uses passive styling. The same string builds sprite names such
		// as proF_passiveBg.
		SkillTypeStr = (skillInfo == null) ? "passive" : skillInfo.Sk_Type.ToString();

		m_Bg.spriteName = string.Format("proF_{0}Bg", SkillTypeStr);
		m_Bg.MakePixelPerfect();
		if (m_Cap != null)
		{
			m_Cap.spriteName = string.Format("skillCap_{0}", SkillTypeStr);
		}

		if (skillInfo == null)
		{
			m_TypeLabel.text = string.Empty;
		}
		else if (SkillTypeStr == "active")
		{
			m_TypeLabel.text = DBManager.Instance.GetText("ui_ch_title_active");
			m_TypeLabel.color = ActiveColor;
			m_LvLabel.color = ActiveColor;
			if (m_NameLabel != null)
			{
				m_NameLabel.color = ActiveColor;
			}
		}
		else
		{
			m_TypeLabel.text = DBManager.Instance.GetText("ui_ch_title_passive");
			m_TypeLabel.color = PassiveColor;
			m_LvLabel.color = PassiveColor;
			if (m_NameLabel != null)
			{
				m_NameLabel.color = PassiveColor;
			}
		}

		if (m_NameLabel != null)
		{
			m_NameLabel.text = (skillInfo == null) ? string.Empty : DBManager.Instance.GetText(skillInfo.Sk_na_id_Symbol);

			var nameLabelScroller = m_NameLabel.GetComponent<LabelScroller>();
			if (nameLabelScroller != null)
			{
				if (nameLabelScroller.Init(true))
				{
					nameLabelScroller.Play();
				}
			}
		}

		CardLv = cardLv;
		SkLvForDisplay = skLvForDisplay;
		// Assigned last of these because the setter reads SkillInfo, CardLv, IsManager and
		// SkLvForDisplay.
		SkLv = skLv;
		if (m_Icon != null)
		{
			m_Icon.gameObject.SetActive(skillInfo != null);
			if (skillInfo != null)
			{
				ResourceManager.Instance.SetSkillIconSpr(m_Icon, skillInfo.Sk_icon);
			}
		}

		if (m_LockObj != null)
		{
			m_LockObj.SetActive(skillInfo == null);
		}
	}

	private void RenderDesc()
	{
		if (m_DescLabel != null)
		{
			m_DescLabel.text = (SkillInfo == null) ? string.Empty : SkillInfo.GetDescStr(CardLv, SkLv);

			if (m_ScrollContentObj != null)
			{
				// Refits the scroll content's collider after the text changes.
				NGUITools.AddWidgetCollider(m_ScrollContentObj);
			}
		}
	}

	private void RenderLvPoints()
	{
		if (m_LvPoints != null && m_LvPoints.Count > 0)
		{
			for (int i = 0; i < m_LvPoints.Count; i++)
			{
				// Level point i lights when i is below SkLv, so level 2 lights points 0 and 1. The
				// points' grandparent object is hidden when there is no skill.
				m_LvPoints[i].SetActive(i < SkLv);
			}

			m_LvPoints[0].transform.parent.parent.gameObject.SetActive(SkillInfo != null);
		}
	}

	public bool LvUp()
	{
		if (IsMaxLv)
		{
			return false;
		}
		else
		{
			SkLv++;
			return true;
		}
	}

	public void OnClick()
	{
		// A handler in OnClickFunc takes priority over opening the skill info popup.
		if (OnClickFunc != null)
		{
			OnClickFunc(this);
		}
		else if (m_SkillInfoPopup != null)
		{
			var isManager = IsManager;
			m_SkillInfoPopup.Open(SkillInfo, SkLv, CardLv, null, null, false, isManager, SkLvForDisplay, NextSkillInfo);
		}
	}

	public void StartEff()
	{
		if (m_Eff0 != null)
		{
			m_Eff0.Play(true);
			m_Eff0.Reset();
		}
		if (m_Eff1 != null)
		{
			m_Eff1.Reset();
		}
	}

	public void StopEff()
	{
		if (m_Eff0 != null)
		{
			// Returns the scale tween to unit scale before disabling it.
			m_Eff0.scale = Vector3.one;
			m_Eff0.enabled = false;
		}
		if (m_Eff1 != null)
		{
			m_Eff1.enabled = false;
			m_Eff1.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		StopEff();
		CancelInvoke();
	}
}
