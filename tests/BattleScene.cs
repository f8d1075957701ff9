// A match started as the game starts one (issue 9): the tables, the login's account, cards and team put
// through the game's own handlers (as the servers' stand-in sends them), a helper from the recommended
// list, the match picked in the team preview and its start button pressed (MainBattleTeamFormationView
// fills BattleInfo), then the "Battle" scene from the player's scene table.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class BattleScene
{
	/// <summary>
	/// The game as the first scene, LoginManager and the login leave it: the tables; the account (at
	/// this tutorial step), cards 1001-1010 and team, as the servers' stand-in sends them.
	/// </summary>
	public static NetworkManager LogIn(ushort tutorial)
	{
		// The push manager starts the next frame.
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
		Account account = new Account { iUserHandle = 1, iMaxStamina = 31, iStamina = 31, iMaxSpirit = 11, iSpirit = 11, iGold = 10000, iHomeLv = 1,
			iHomeMaxExp = 100, iMaxInven = 100, iMaxItemInven = 100, iCost = 105, iMaxFriend = 21, iTutorial = tutorial };
		TestNet.Receive(net, new SC_AllBasicData { accountInfo = account, card_count = cards.Count }, cards.ToArray());
		TestNet.Receive(net, new SC_AllTeamData { main_team_index = 0, TeamCount = 1 }, new Team { iTeamId = 0, iCardHandle = handles, iAceIndex = 1 });
		return net;
	}

	public static NetworkManager Start(eCONTENT content, eCHAPTER chapter, int chapterId, int matchId)
	{
		// No server: the reconnects the game tries while its messages are held find nothing.
		System.Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "patch-cdn.example=127.0.0.1:1");
		NetworkManager net = LogIn((ushort)TutorialManager.c_nCompleteStep);

		// A helper from the recommended list, as the friend list sends it.
		TestNet.Receive(net, new SC_FriendAndRecommend { count = 1 }, new BasicFriendInfo { friend_info = new BasicRecommendFriendInfo { card_id = 1011, card_lv = 1, skill_lv = 1 } });
		FriendInfo friend = FriendListManager.Instance.RecommendFriendList[0];

		// The team preview as SetView leaves it (its card rows as CreateUserPlayerCards lays them out, the
		// helper at the end of its own line), then its start button.
		Match match = DBManager.Instance.GetGameMatch(matchId);
		TeamFormation team = TeamFormationManager.Instance.GetFormation(TeamFormationManager.Instance.CurTeamIdx);
		List<InvenCard>[] rows = new List<InvenCard>[4];
		for (int i = 0; i < 4; i++)
		{
			rows[i] = new List<InvenCard>();
			for (int j = 0; j < (i == 3 ? 1 : 3); j++) rows[i].Add(team.GetCardExceptionExtra((eChPosition)(i + 1), j, team.Ace.Lv, team.Ace.CharInfo.Ch_Elements[0]));
		}
		rows[(int)friend.CardInfo.CharInfo.Ch_Position - 1].Add(friend.CardInfo);
		MainBattleTeamFormationView view = PlayerLoop.CreateSceneObject("TeamPreview", typeof(MainBattleTeamFormationView), typeof(TweenPosition)).GetComponent<MainBattleTeamFormationView>();
		TeamFormation copy = new TeamFormation();
		copy.Copy(team);
		foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "m_eGameType", content }, { "m_eChapterType", chapter }, { "m_TeamFormationCopy", copy },
			{ "m_Chapter", DBManager.Instance.GetGameChapter(chapterId, content) }, { "m_Match", match }, { "m_Friend", friend },
			{ "m_eWeather", (eWEATHER)match.match_weather }, { "m_Background", match.match_background }, { "m_nTeamIndex", (int)TeamFormationManager.Instance.CurTeamIdx },
			{ "m_TeamFormation", team }, { "m_UserPosInvenCardList", rows }, { "IsOpen", true } })
			typeof(MainBattleTeamFormationView).GetField(field.Key, Flags).SetValue(view, field.Value);
		view.gameObject.SendMessage("StartBtnClick");

		// The server's answer (goal rewards: characters 1011/1012), then the battle scene the view loads.
		int[] rewards = { 1011, 1012, 1011, 1012, 1011 };
		TestNet.Receive(net, new SC_MatchStart { reward_type = new byte[5], reward_card_id = rewards, reward_plus = new byte[5], isnewcard = new byte[5], reward_gettype = new byte[5], reward_card_lv = 1 });
		PlayerLoop.SceneLoader = UnityPlayer.LoadScene;
		Application.LoadLevel("Battle");
		return net;
	}

	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
}
