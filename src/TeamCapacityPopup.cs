/*
 * Shows a summary popup for a team formation: overall capacity, current and maximum cost, attack,
 * defence and hit points, a card count for each of five elements, and the ace card. Open fills
 * every field each time it is called, and while the popup is enabled it is registered with the
 * back button manager, so the back button closes it the same way a tap on the background does.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamCapacityPopup : MonoBehaviour
{
	public UILabel m_TeamCapacityValueLabel = null;		// Team Capacity value
	public UILabel m_CostValueLabel = null;				// Team Cost
	public UILabel m_AttackValueLabel = null;			// Team Attack Point
	public UILabel m_DefenceValueLabel = null;			// Team Defence Point
	public UILabel m_HitPointValueLabel = null;			// Team Hit Point

	public UILabel m_FireCntLabel = null; 				// Fire card cnt
	public List<GameObject> m_FireCntBlockList;

	public UILabel m_ElectricCntLabel = null; 			// Electric card cnt
	public List<GameObject> m_ElectricCntBlockList;

	public UILabel m_WindCntLabel = null; 				// Wind card cnt
	public List<GameObject> m_WindCntBlockList;

	public UILabel m_LightCntLabel = null; 				// Light card cnt
	public List<GameObject> m_LightCntBlockList;

	public UILabel m_DarknessCntLabel = null; 			// Darkness card cnt
	public List<GameObject> m_DarknessCntBlockList;

	public MenuFriendListItem m_AceCardInfoItem;		// Ace Card Info

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void AppBackButtonClick()
	{
		this.OnClickBg();
	}

	void OnClickBg()
	{
		this.gameObject.SetActive(false);
	}

	public void Open(TeamFormation team)
	{
		this.gameObject.SetActive(true);

		// Every value is calculated fresh from the formation on each Open, so the popup never
		// shows stale data.
		this.m_TeamCapacityValueLabel.text = team.CalcTeamCapacity().ToString();
		// The current cost is wrapped in a color tag and followed by the player's maximum.
		// Example: 45 of 60 gives "[ABE400]45[-]/60".
		this.m_CostValueLabel.text = string.Format("{0}{1}{2}/{3}", "[ABE400]", team.CalcCurCost(), "[-]", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost);
		this.m_AttackValueLabel.text = team.CalcTeamAttack().ToString();
		this.m_DefenceValueLabel.text = team.CalcTeamDefence().ToString();
		this.m_HitPointValueLabel.text = team.CalcTeamHitPoint().ToString();

		this.SetCharacterCnt(team.GetCardCntWithElement(eChElement.fire), this.m_FireCntLabel, this.m_FireCntBlockList);
		this.SetCharacterCnt(team.GetCardCntWithElement(eChElement.electric), this.m_ElectricCntLabel, this.m_ElectricCntBlockList);
		this.SetCharacterCnt(team.GetCardCntWithElement(eChElement.wind), this.m_WindCntLabel, this.m_WindCntBlockList);
		this.SetCharacterCnt(team.GetCardCntWithElement(eChElement.light), this.m_LightCntLabel, this.m_LightCntBlockList);
		this.SetCharacterCnt(team.GetCardCntWithElement(eChElement.darkness), this.m_DarknessCntLabel, this.m_DarknessCntBlockList);

		this.m_AceCardInfoItem.InitDummyCardInfo(team.Ace);
	}

	/// <summary>
	/// Turns on the first cnt blocks and turns off the rest. Example: a count of 2 with 5 blocks
	/// turns on blocks 0 and 1. A count above the number of blocks turns all of them on, and a
	/// count of 0 or less turns them all off.
	/// </summary>
	void SetCharacterCnt(int cnt, UILabel cntLabel, List<GameObject> cntBlockList)
	{
		cntLabel.text = cnt.ToString();
		for (int i = 0; i < cntBlockList.Count; i++)
		{
			cntBlockList[i].SetActive(cnt > i);
		}
	}
}
