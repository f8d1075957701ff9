// The battle's effect panel: the ball of a shot flies at the defending side and shrinks or
// grows with it, as the panel sets it up for each shot.
using UnityEngine;
using Xunit;

public class BattlePanelManagerTests
{
	[Fact]
	public void UserShotShrinksTheBallInFlight()
	{
		using (BattleScene.StartSpecialMatch())
		{
			PlayerLoop.Run(2);
			BattlePanelManager panel = BattlePanelManager.Instance;
			// The ball's scale tween is idle, as an earlier shot leaves it.
			TweenScale ballScale = panel.m_ParentBallShootBall.GetComponent<TweenScale>();
			ballScale.enabled = false;
			BattleCard shooter = CardPanelManager.Instance.GetPlayerCardsParent(Singleton<BattleInfo>.Instance.UserPlayer).GetChild(0).GetComponent<BattleCard>();

			panel.SetShootBallMove(shooter, shooter.transform.localPosition, null);
			PlayerLoop.RunSeconds(ballScale.duration + 0.1f);

			Assert.Equal(0.8f, panel.m_ParentBallShootBall.localScale.x, 3);
		}
	}
}
