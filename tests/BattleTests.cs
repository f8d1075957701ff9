// The battle: a match played by the game's own state machine (BattleSceneManager), play
// manager and AI on the shipped tables, from the kick-off to the result it reports; and rules the
// match rests on: the skill gauge per tick, the skill effect values, the goal rewards, the instant effects that chain its steps.
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void AutoPlayedMatchReportsTheResultOfItsScore()
	{
		using (BattleScene scene = BattleScene.StartSpecialMatch())
		{
			long gold = scene.Servers.World.Users[0].Account.iGold;
			// Auto play from the first commands (the special chapter allows it), to the result the servers answered.
			Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleCommandBtn") != null || PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30));
			// Once the view has zoomed on the card whose commands show (as a player sees them).
			PlayerLoop.RunSeconds(1f);
			UnityPlayer.Tap("m_BtnAutoAI OnClick");
			Assert.True(PlayerLoop.RunUntil(() => UnityPlayer.Find("BattleResultPopup") != null || PlayerLoop.LoggedExceptions.Count > 0, 30 * 60 * 30));
			Assert.Empty(PlayerLoop.LoggedExceptions);

			int point = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER).Score, lose = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL).Score;
			eSTAGERESULT expected = point > lose ? eSTAGERESULT.WIN : point == lose ? eSTAGERESULT.DRAW : eSTAGERESULT.LOSE;
			Assert.Equal(expected, BattlePlayManager.Instance.StageResult);
			Assert.True(BattlePlayManager.Instance.Round >= BattlePlayManager.Instance.BattleEndTime);
			// The servers kept the reported result: the match row's gold (100), half of it unless won.
			Assert.Equal(gold + (expected == eSTAGERESULT.WIN ? 100 : 50), scene.Servers.World.Users[0].Account.iGold);
		}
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

	[Fact]
	public void SkillPassWithNoTeammateToReceiveItResumesTheBattle()
	{
		using (BattleScene.StartSpecialMatch())
		{
			PlayerLoop.Run(2);
			Transform cards = CardPanelManager.Instance.GetPlayerCardsParent(Singleton<BattleInfo>.Instance.UserPlayer);
			BattleCard passer = cards.GetChild(0).GetComponent<BattleCard>();
			// Every teammate blacked out: the skill pass finds no receiver.
			for (int i = 1; i < cards.childCount; i++)
				if (cards.GetChild(i).gameObject.activeSelf)
					cards.GetChild(i).GetComponent<BattleCard>().m_CardInfo.BlackOutTick = 1;
			CardPanelManager.Instance.SetStopAllCardATB();

			passer.AutoPlayPassBtnClick(null);
			PlayerLoop.RunSeconds(0.5f);

			Assert.False(CardPanelManager.Instance.StopATB);
			Assert.True(BattlePlayManager.Instance.m_bEnableRoundTick);
			Assert.True(PlayerLoop.LoggedExceptions.Count == 0, string.Join("\n", PlayerLoop.LoggedExceptions));
		}
	}

	[Fact]
	public void PassiveSkillIsNotCreatedWhenNoneOfItsConditionsHolds()
	{
		TestGame.Reset();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		BattleSkillManager skills = PlayerLoop.CreateSceneObject<BattleSkillManager>("BattleSkillManager");
		// Any one condition holding is enough (mode 0); its only one asks for 80% HP of a card at half.
		Skill skill = new Skill { Sk_condition_check = 0, Sk_condition1 = (int)eSKCONDITION.SK_Con_Ace_OverHP, Sk_condition_value1 = 80 };
		Card card = new Card { data = new InvenCard(0, 1001, 1), ListSKEffect = new System.Collections.Generic.List<SKCardEffect>() };
		card.HP = card.MaxHP / 2f;

		Assert.False(skills.IsValidCreatePassiveConditionValue(skill, card));
		Assert.True(skills.IsValidCreatePassiveConditionValue(new Skill(), card));
	}
}
