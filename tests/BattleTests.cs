// The battle (issue 9): a match played by the game's own state machine (BattleSceneManager), play
// manager and AI on the shipped tables, from the kick-off to the result it reports; and rules the
// match rests on: the skill gauge per tick, the skill effect values, the goal rewards, the instant effects that chain its steps.
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : System.IDisposable
{
	public void Dispose() { System.Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null); }

	[Fact]
	public void AutoPlayedMatchReportsTheResultOfItsScore()
	{
		TestGame.Reset();
		// The special chapter allows auto play; the player left it on.
		PlayerPrefs.SetInt("AutoAI_SPECIAL", 1);
		NetworkManager net = BattleScene.Start(eCONTENT.SPECIAL, eCHAPTER.SPECIAL, 301, 40101);

		// Played until the stage end reports the match (the server is out of reach: the message is held).
		Assert.True(PlayerLoop.RunUntil(() => TestNet.Held(net).OfType<CS_MatchComplete>().Any() || PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30));
		Assert.Empty(PlayerLoop.LoggedExceptions);

		CS_MatchComplete sent = TestNet.Held(net).OfType<CS_MatchComplete>().Single();
		Assert.Equal(40101, sent.match_id);
		Assert.Equal(BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER).Score, sent.point);
		eSTAGERESULT expected = sent.point > sent.lose_point ? eSTAGERESULT.WIN : sent.point == sent.lose_point ? eSTAGERESULT.DRAW : eSTAGERESULT.LOSE;
		Assert.Equal(expected, BattlePlayManager.Instance.StageResult);
		Assert.True(BattlePlayManager.Instance.Round >= BattlePlayManager.Instance.BattleEndTime);
	}

	[Fact]
	public void SkillIsReadyWhenItsCoolTimeInTicksHasPassed()
	{
		Player user = new Player();
		// A card in play (no skill effects on it) with a cool time of 3 rounds of 5 ticks.
		Card card = new Card { MaxSkillATBOrigin = 15, ListSKEffect = new System.Collections.Generic.List<SKCardEffect>() };
		user.SetCardList(new ArrayList { card }, FormationType.f433);

		for (int tick = 1; tick < 15; tick++) user.IncCardsHPByATBTick();
		Assert.False(card.IsValidSkillATB());
		user.IncCardsHPByATBTick();
		Assert.True(card.IsValidSkillATB());
	}

	[Fact]
	public void EachSkillEffectGetsItsOwnValueForTheBattleLog()
	{
		TestGame.Reset();
		BattleSkillManager skills = PlayerLoop.CreateSceneObject<BattleSkillManager>("BattleSkillManager");
		Skill skill = new Skill { Sk_Effect_Value1 = 10, Sk_Effect_Value2 = 20, Sk_Level_Growth2 = 1 };
		float[] values = new float[skill.SkEffectInfoList.Length];

		skills.GetSkillEffectValues(skill, ref values, 1, 3);

		Assert.Equal(new[] { 10f, 22f, 0f, 0f, 0f }, values);
	}

	[Fact]
	public void GoalsPastTheFifthTakeTheLastRewardSlot()
	{
		BattleInfo info = new BattleInfo();
		info.SetBattleRewardID(new byte[5], new[] { 11, 12, 13, 14, 15 }, new byte[5], new byte[5], new byte[5], new byte[5], 1);

		Assert.Equal(new[] { 15, 15, 15 }, new[] { info.GetRewardID(4), info.GetRewardID(5), info.GetRewardID(6) });
	}

	[Fact]
	public void InstantEffectShowsWhenPlayedAndReportsItsEnd()
	{
		TestGame.Reset();
		UISpriteAnimationInstant effect = PlayerLoop.CreateSceneObject<UISpriteAnimationInstant>("Effect");
		effect.gameObject.SetActive(false);
		bool finished = false;

		effect.Reset();
		effect.OnFinished = () => finished = true;
		PlayerLoop.Run(1);

		Assert.True(effect.gameObject.activeSelf);
		Assert.True(finished);
	}
}
