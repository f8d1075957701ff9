using UnityEngine;

/// <summary>
/// Shot from outside the FW line (middle shoot skill): the view first moves to the shooter
/// (BattleSceneManager.MiddleShootCardPos, set by ExecuteMiddleShootSuccess), then the shot plays
/// out as a normal shot.
/// </summary>
public class BattleSWFState_MiddleShoot : BattleSWFState_Shoot
{
	public override void SetShootState(BattleCard ShootCard, Vector3 ShootBeforePos)
	{
		m_ShootCard = ShootCard;
		m_ShootBeforePos = ShootBeforePos;
		BattleSceneManager.Instance.LineMoveByMiddleShoot(EndLineMove);
	}

	void EndLineMove(UITweener tween)
	{
		tween.onFinished = null;
		PlayShoot();
	}
}
