/*
 * Confirms using a manager's skill. Open hides the box for positions that are not managers.
 * Otherwise it stores the position and type and opens with the manager icon. Render looks up that
 * slot and hides the box when there is no card; if there is one, it shows the card's main skill at
 * the card's level and skill level.
 */
using System;

public class MsgBoxYN_UseManagerSkillBehaviour : MsgBoxYN_ChangeManagerBehaviour
{
	public SkillInfoBehaviour m_SkillInfo;

	private eChPosition m_Position;

	private eManagerType m_Type;

	public override void Open(Action onClickYesBtnFunc, eChPosition pos, eManagerType type)
	{
		if (!pos.IsManager())
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		m_Position = pos;
		m_Type = type;
		m_TopIconSprName = Singleton<ResourceManager>.Instance.GetManagerBigIconSprName(pos);
		Open(onClickYesBtnFunc, "ui_n_sc_use_skill", null, "ui_n_button_use");
	}

	protected override void Render()
	{
		base.Render();
		ManagerSlotInfo slot = Singleton<ManagementManager>.Instance.GetSlot(m_Position, m_Type);
		if (slot == null || slot.SlotCard == null)
		{
			base.gameObject.SetActive(value: false);
		}
		else
		{
			m_SkillInfo.SetSkill(SingletonBehaviour<DBManager>.Instance.GetSkill(slot.SlotCard.CharInfo.Skill_Main_ID), slot.SlotCard.Lv, slot.SlotCard.MainSkLv);
		}
	}
}
