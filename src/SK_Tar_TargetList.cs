using System.Collections.Generic;

/// <summary>
/// The cards in the current target list (CardPanelManager.m_TargetObjectList).
/// </summary>
public class SK_Tar_TargetList : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
			TargetList.Add(CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo);
	}
}
