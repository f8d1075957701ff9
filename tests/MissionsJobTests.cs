// Missions, rewards, events, tutorials, options and the game guide (issue 19): each job from the main
// page as README "Jobs" types it, the servers' stand-in answering from the account.
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsJobTests
{
	static string Text(string name) { return UnityPlayer.Find(name).GetComponent<UILabel>().text; }

	static bool Shown(string name) { return UnityPlayer.Find(name) != null; }

	// The game's notice box's text, and the reward box's first reward (its kind's child and value).
	static string Notice() { return MsgBoxManager.Instance.MsgBoxNotice.m_DescLabel.text; }

	static string Reward()
	{
		Transform content = MsgBoxManager.Instance.MsgBoxReward.m_RewardListItems[0].m_ContentObj.transform;
		Transform shown = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i)).Single(c => c.gameObject.activeSelf);
		return shown.name + " " + shown.GetComponentInChildren<UILabel>().text;
	}

	[Fact]
	public void SponsorAndChainMissions()
	{
		using (TestPlayer.StartToMain())
		{
			PlayerLoop.LoggedExceptions.Clear();
			long gold = SingletonBehaviour<PlayerAssetManager>.Instance.Gold;

			// The daily sponsor's missions: the login's calendar gold (100) cleared the two gold missions.
			TestPlayer.Type("MenuMain SponsorBtnClick");
			TestPlayer.Until(() => Shown("ItemPrefab(Clone)#4"));
			Assert.Equal("Daily sponsor Ardent", Text("m_NameLabel#1"));
			Assert.Equal(new[] { "Earn 100 gold", "Earn 50 gold", "Score 1 goals", "Win 1 matches" }, Enumerable.Range(1, 4).Select(i => Text("m_DescLabel#" + i)));
			Assert.Equal("100/100", Text("m_ValueLabel#1"));

			// One reward, then the rest at once.
			TestPlayer.Type("ItemPrefab(Clone)#1 OnClick");
			TestPlayer.Until(() => Shown("MsgBoxReward"));
			Assert.Equal("GOLD *100", Reward());
			TestPlayer.Type("MsgBoxReward OnClickConfirmBtn");
			TestPlayer.Type("m_MissionPopup AllReceiveBtnClick");
			TestPlayer.Until(() => Shown("MsgBoxReward"));
			Assert.Equal("CASH *5", Reward());
			TestPlayer.Type("MsgBoxReward OnClickConfirmBtn");
			Assert.Equal(gold + 100, SingletonBehaviour<PlayerAssetManager>.Instance.Gold);

			// A season sponsor: the daily one is refused with the game's box, another taken.
			TestPlayer.Type("m_MissionPopup ChangeBtnClick");
			TestPlayer.Type("Sponsor0 SponsorListItemClick");
			Assert.Equal("Sponsor Borealis", Text("LabelName#2"));
			TestPlayer.Type("m_SponsorMissionUI OnClickChangeBtn");
			TestPlayer.Until(() => Shown("MsgBoxNotice"));
			Assert.Equal("That sponsor is already yours", Notice());
			TestPlayer.Type("MsgBoxNotice OnClickYesBtn");
			TestPlayer.Type("Sponsor1 SponsorListItemClick");
			TestPlayer.Type("m_SponsorMissionUI OnClickChangeBtn");
			TestPlayer.Until(() => !Shown("m_ChangePopup"));
			Assert.Equal("Sponsor Borealis", Text("m_NameLabel#2"));
			TestPlayer.Type("LogoSeason OnClick");
			TestPlayer.Until(() => Text("m_DescLabel#1") == "Score 3 goals");

			// The chain missions: the cleared one's reward, and the one it opens.
			TestPlayer.Type("LogoChallenge OnClick");
			TestPlayer.Until(() => Text("m_DescLabel#1") == "Earn gold");
			TestPlayer.Type("ItemPrefab(Clone)#1 OnClick");
			TestPlayer.Until(() => Shown("MsgBoxReward"));
			Assert.Equal("GOLD *100", Reward());
			TestPlayer.Until(() => Singleton<SponsorManager>.Instance.CMissionList.Exists(m => m.mission_id == 3));
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}
}
