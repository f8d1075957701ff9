/*
 * Writes an item skill log as "skill name:description" from skill value1, with value2 and value3.
 * The log index is fixed at 1, and an unknown id leaves the label as it is.
 */
using UnityEngine;

// 아이템 카드 스킬 발생 로그
public class LOG_SkillItem : Log_Base
{
	public override void SetBattleLog(Card CardInfo, User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0, int logindex = 1)
	{
		base.SetBattleLog(CardInfo, player, _type, value1, 0, 0, 1);
		Skill cSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(value1);

		if (null != cSkill)
		{
			m_Label.text = string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText(cSkill.Sk_na_id_Symbol), cSkill.GetDescStr(value2, value3));
		}
	}
}
