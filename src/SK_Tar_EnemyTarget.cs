using System.Collections.Generic;

/// <summary>
/// The enemy card picked as the active skill's target (CardPanelManager.SkillTargetCard).
/// </summary>
public class SK_Tar_EnemyTarget : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		if (CardPanelManager.Instance.SkillTargetCard != null)
			TargetList.Add(CardPanelManager.Instance.SkillTargetCard.m_CardInfo);
	}
}
