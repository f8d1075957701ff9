using UnityEngine;

/// <summary>
/// Shot at goal: the ball flies at the defending side, the shot's damage lands on its targets and
/// the shot is shown as a success or a failure. A success scores (STATE_GOAL with the goal
/// effect), a failure hands play to STATE_GOALFAIL. The shot scores when the shooter's
/// ExecuteShootSuccess said so (AttackSuccess), or when the goal was already given before the
/// shot (BattleState_Shoot, with GoalInUser set).
/// </summary>
public class BattleSWFState_Shoot : BattleSWFState
{
	protected BattleCard m_ShootCard;
	protected Vector3 m_ShootBeforePos;
	private bool m_bGoal;

	public virtual void SetShootState(BattleCard ShootCard, Vector3 ShootBeforePos)
	{
		m_ShootCard = ShootCard;
		m_ShootBeforePos = ShootBeforePos;
		PlayShoot();
	}

	// Start runs after SetShootState; when nobody set the shot, it is the attacking card's.
	void Start()
	{
		if (m_ShootCard != null)
			return;

		m_ShootCard = BattlePlayManager.Instance.AttackCard;
		m_ShootBeforePos = m_ShootCard.transform.localPosition;
		PlayShoot();
	}

	protected void PlayShoot()
	{
		m_bGoal = BattlePlayManager.Instance.AttackSuccess || BattlePlayManager.Instance.GoalInUser != null;
		BattlePanelManager.Instance.SetShootBallMove(m_ShootCard, m_ShootBeforePos, EndBallMove);
	}

	void EndBallMove(UITweener tween)
	{
		tween.onFinished = null;

		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; ++i)
		{
			BattleCard TargetCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			if (TargetCard.Damage != 0)
			{
				TargetCard.DecreaseHPByDamage();
				TargetCard.UpdateStatus();
			}
		}

		BattlePanelManager.Instance.HideShootBall(m_bGoal);
		if (m_bGoal)
		{
			BattlePanelManager.Instance.ShowShootSuccess(EndShootSuccess);
			BattlePanelManager.Instance.ShowSootSuccessEffect();
		}
		else
		{
			BattlePanelManager.Instance.ShowShootFail(EndShootFail);
		}
	}

	void EndShootSuccess()
	{
		User ShootUser = m_ShootCard.m_Owner;
		if (BattlePlayManager.Instance.GoalInUser == null)
		{
			BattlePlayManager.Instance.SetLineWinner(ShootUser, BattlePlayManager.Instance.GetEnemyUser(ShootUser));
			BattlePlayManager.Instance.SetGoalInUserGoalKeepUser(m_ShootCard.m_CardInfo);
		}

		int nRP = 0;
		byte byScore = 0;
		int nReward = 0;
		BattlePlayManager.Instance.SetGoalReward(BattlePlayManager.Instance.GoalInUser, ref nRP, ref byScore, ref nReward);

		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_GOAL);
		SWFPanelManager.Instance.GetComponent<BattleSWFState_Goal>().SetGoal(nRP, byScore, nReward);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOAL);
	}

	void EndShootFail()
	{
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOALFAIL);
	}
}
