using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clear popup's row of the played team's cards, each with the exp it gained. The slots run in
/// the server's lineup order (FW 0-2, MF 3-5, DF 6-8, GK 9), the order of the per-card exp lists
/// in the match complete replies.
/// </summary>
public class BattleClearCardContentsPanel : MonoBehaviour
{
	public CardListUIContent[] arCardContents;

	/// <summary>
	/// Every card of the team gained the same exp.
	/// </summary>
	public void SetData(int nTeamIdx, int nCardExp)
	{
		TeamFormation Team = Singleton<TeamFormationManager>.Instance.GetFormation(nTeamIdx);
		for (int i = 0; i < arCardContents.Length; ++i)
		{
			SetCardContent(i, GetTeamCard(Team, i), nCardExp);
		}
	}

	/// <summary>
	/// Each card gained its own exp from CardExpList (account exp is shown by the popup itself).
	/// </summary>
	public void SetData(int nTeamIdx, int nAccountExp, List<int> CardExpList)
	{
		TeamFormation Team = Singleton<TeamFormationManager>.Instance.GetFormation(nTeamIdx);
		for (int i = 0; i < arCardContents.Length; ++i)
		{
			int nCardExp = (CardExpList != null && i < CardExpList.Count) ? CardExpList[i] : 0;
			SetCardContent(i, GetTeamCard(Team, i), nCardExp);
		}
	}

	/// <summary>
	/// Club match: the player's battle cards, which gain no exp.
	/// </summary>
	public void SetData(User player)
	{
		for (int i = 0; i < arCardContents.Length; ++i)
		{
			InvenCard CardInfo = (i < player.m_CardList.Count) ? ((Card)player.m_CardList[i]).data : null;
			arCardContents[i].Render(CardInfo);
		}
	}

	InvenCard GetTeamCard(TeamFormation Team, int nSlot)
	{
		eChPosition Pos;
		int nIdx;
		TeamFormation.ToFormationPosIdxFromServerIdx((byte)nSlot, out Pos, out nIdx);
		if (Team == null || Pos == eChPosition.NONE)
			return null;

		return Team.GetCard(Pos, nIdx);
	}

	void SetCardContent(int nSlot, InvenCard CardInfo, int nCardExp)
	{
		arCardContents[nSlot].Render(CardInfo);
		if (CardInfo != null)
		{
			arCardContents[nSlot].PrintText(string.Format("+{0}", nCardExp));
		}
	}
}
