using UnityEngine;

/// <summary>
/// Normal duel, shown when an attack or a steal neither breaks a card nor ends in a counter: the
/// acting card and its targets step back, clash in the middle, the pending damage lands on both
/// sides and the cards return. Then the turn ends (or ActionEndFight runs when one was given).
/// </summary>
public class BattleSWFState_Fight : BattleSWFState
{
	private BattleCard m_ActionCard;
	private BattleCard m_TargetLeaderCard;
	private System.Action m_ActionEndFight;

	public void SetActionAndTargetLeader(BattleCard ActionCard, BattleCard TargetLeaderCard)
	{
		m_ActionCard = ActionCard;
		m_TargetLeaderCard = TargetLeaderCard;
	}

	public void SetActionEndFight(System.Action ActionEndFight)
	{
		m_ActionEndFight = ActionEndFight;
	}

	// Start runs after the caller has handed over the cards.
	void Start()
	{
		User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(m_ActionCard.m_Owner);
		CardPanelManager.Instance.SetPrepareFightMoveCard(m_ActionCard, EndPrepareMove);
		CardPanelManager.Instance.SetPrepareFightMoveCard(EnemyUser, CardPanelManager.Instance.m_TargetObjectList, null);
	}

	void EndPrepareMove(UITweener tween)
	{
		tween.onFinished = null;

		// Both sides meet at the acting card's x.
		float CenterPosX = m_ActionCard.transform.localPosition.x;
		User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(m_ActionCard.m_Owner);
		CardPanelManager.Instance.SetFightMoveCard(m_ActionCard, CenterPosX, EndFightMove);
		CardPanelManager.Instance.SetFightMoveCard(EnemyUser, CardPanelManager.Instance.m_TargetObjectList, CenterPosX, null);
	}

	void EndFightMove(UITweener tween)
	{
		tween.onFinished = null;

		BattlePanelManager.Instance.ShowFightEffect();

		// The damage gathered by the attack or steal lands now: each target takes its own, and
		// the acting card takes what the targets returned.
		int nTargetCount = CardPanelManager.Instance.m_TargetObjectList.Count;
		for (int i = 0; i < nTargetCount; ++i)
		{
			GameObject TargetObject = CardPanelManager.Instance.m_TargetObjectList[i];
			TargetObject.GetComponent<BattleCard>().SetFightWhiteFlash();
			CardPanelManager.Instance.UpdateTargetByNormalAttack(TargetObject);
		}
		m_ActionCard.SetFightWhiteFlash();
		m_ActionCard.DecreaseHPByDamage();
		m_ActionCard.UpdateStatus();

		if (m_TargetLeaderCard != null)
		{
			CardPanelManager.Instance.SetNormalAttackResult(m_ActionCard.gameObject, m_TargetLeaderCard.gameObject, nTargetCount);
		}

		CardPanelManager.Instance.SetBackMoveToPrepareFightPos(m_ActionCard, EndBackMove);
	}

	void EndBackMove(UITweener tween)
	{
		tween.onFinished = null;

		if (m_ActionEndFight != null)
		{
			m_ActionEndFight();
			return;
		}

		m_ActionCard.BackToOrigin();
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
	}
}
