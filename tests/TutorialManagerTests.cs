// The tutorial (TutorialManager): a lost tutorial match started again from the notice's button.
using UnityEngine;
using Xunit;

public class TutorialManagerTests
{
	[Fact]
	public void LostTutorialMatchRestartsWithItsKeeperInTheKeeperRow()
	{
		using (TestPlayer.StartToMain())
		{
			// The tutorial's notice of a lost match (the main page's box), and its button to play again.
			SingletonBehaviour<TutorialManager>.Instance.ExceptionNormalMatchTutorial();
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");

			Assert.Empty(PlayerLoop.LoggedExceptions);
			User user = Singleton<BattleInfo>.Instance.UserPlayer;
			Assert.Equal(11, user.m_CardList.Count);
			Card keeper = user.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
			Assert.True(keeper.IsGK);
			Assert.Equal(eSKILL_EFF_POS.DF, keeper.eSkillEffPos);
		}
	}
}
