using System.Collections.Generic;

/// <summary>
/// The card that receives the long pass (BattlePlayManager.LongPassReceiveCard).
/// </summary>
public class SK_Tar_ActiveLongPass : SK_Tar_Base
{
	public override void GetTargetList(CardSkill _CardSkill, ref List<Card> TargetList)
	{
		if (BattlePlayManager.Instance.LongPassReceiveCard != null)
			TargetList.Add(BattlePlayManager.Instance.LongPassReceiveCard);
	}
}
