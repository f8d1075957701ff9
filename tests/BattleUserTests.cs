// A side of a match (User, Player, Enemy) in a rule the battle computes through it.
using System.Collections;
using UnityEngine;
using Xunit;

public class BattleUserTests
{
	[Fact]
	public void MatchPointsComeFromTheSidesThreeBestCards()
	{
		TestGame.Reset();
		BattlePlayManager play = PlayerLoop.CreateSceneObject<BattlePlayManager>("BattlePlayManager");
		play.SetMatchMaxPoint(1000);
		ArrayList cards = new ArrayList();
		foreach (int point in new[] { 300, 1200, 500, 100, 1100 })
			cards.Add(new Card { MaxMatchPoint = 2000, RealPoint = point });
		Player user = new Player();
		user.SetCardList(cards, FormationType.f433);
		CBattleGameContent content = new CBattleGameContent();

		play.SetMatchPlayerPoint(content, user, true);

		// 1200 and 1100 reach the match's max point and count at 100% and 92%; 500 counts as it is.
		Assert.Equal(1200 + 1012 + 500, content.MatchPlayerPoint);
		Assert.Equal(1200, content.MVPPoint);
	}
}
