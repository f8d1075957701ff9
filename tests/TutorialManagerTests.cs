// The tutorial (TutorialManager): a lost tutorial match started again from the notice's button.
using UnityEngine;
using Xunit;

public class TutorialManagerTests
{
	[Fact]
	public void LostTutorialMatchRestartsWithItsKeeperInTheKeeperRow()
	{
		TestGame.Reset();
		NetworkManager net = BattleScene.LogIn(3);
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
