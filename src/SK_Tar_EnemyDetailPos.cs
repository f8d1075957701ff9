using System.Collections.Generic;

/// <summary>
/// The enemy's cards in the current line that stand on the skill card's DetailPos, as in
/// SK_Con_ActionOpposite.
/// </summary>
public class SK_Tar_EnemyDetailPos : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		List<Card> LineCards = new List<Card>();
		AddLineCards(GetEnemyUser(_CardSkill), ref LineCards, false);
		foreach (Card CardInfo in LineCards)
		{
			if (CardInfo.DetailPos == _CardSkill.CardInfo.DetailPos)
				TargetList.Add(CardInfo);
		}
	}
}
