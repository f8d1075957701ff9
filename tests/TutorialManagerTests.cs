// The tutorial (TutorialManager): a lost tutorial match started again from the notice's button.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialManagerTests
{
	[Fact]
	public void LostTutorialMatchRestartsWithItsKeeperInTheKeeperRow()
	{
		TestGame.Reset();
		PlayerLoop.CreateSceneObject<CSoundManager>("SoundManager");
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		NetworkManager net = TestNet.Offline();
		Singleton<OptionManager>.Instance.Initialize();
		PlayerLoop.Run(1);
		List<object> cards = new List<object>();
		long[] handles = new long[11];
		for (int i = 0; i < 10; i++)
		{
			handles[i] = i + 1;
			cards.Add(new BasicCard { iHandle = i + 1, iId = 1001 + i, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iCreate_Date = i + 1 });
		}
		Account account = new Account { iUserHandle = 1, iMaxStamina = 31, iStamina = 31, iMaxSpirit = 11, iSpirit = 11, iHomeLv = 1, iHomeMaxExp = 100, iMaxInven = 100, iMaxItemInven = 100, iCost = 105, iMaxFriend = 21, iTutorial = 3 };
		TestNet.Receive(net, new SC_AllBasicData { accountInfo = account, card_count = cards.Count }, cards.ToArray());
		TestNet.Receive(net, new SC_AllTeamData { main_team_index = 0, TeamCount = 1 }, new Team { iTeamId = 0, iCardHandle = handles, iAceIndex = 1 });
		TestNet.Receive(net, new SC_Friend { my_friend_count = 1 }, new BasicFriendInfo { friend_info = new BasicRecommendFriendInfo { card_id = 1011, card_lv = 1, skill_lv = 1 } });
		MsgBoxManager boxes = PlayerLoop.CreateSceneObject<MsgBoxManager>("MsgBoxManager");
		PlayerLoop.LoggedExceptions.Clear();	// its other popups' placeholders, which this test does not use

		SingletonBehaviour<TutorialManager>.Instance.ExceptionNormalMatchTutorial();
		boxes.MsgBoxNotice.SendMessage("OnClickYesBtn");

		Assert.Empty(PlayerLoop.LoggedExceptions);
		User user = Singleton<BattleInfo>.Instance.UserPlayer;
		Assert.Equal(11, user.m_CardList.Count);
		Card keeper = user.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
		Assert.True(keeper.IsGK);
		Assert.Equal(eSKILL_EFF_POS.DF, keeper.eSkillEffPos);
	}
}
