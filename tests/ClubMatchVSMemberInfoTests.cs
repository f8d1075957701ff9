// The club war VS panel (ClubMatchVSMemberInfo): each side shows its club's place in the club war
// ranking (a medal for the top three), not the club's level. Its deck view fills a team's empty
// places even where the first place is empty and no ace is set.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ClubMatchVSMemberInfoTests
{
	[Fact]
	public void OwnSideShowsTheClubWarRanking()
	{
		TestGame.Reset();
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName = new byte[40];
		Singleton<ClubManager>.Instance.IsMyClubExist = true;
		// A level-5 club, first in the club war ranking.
		Singleton<ClubManager>.Instance.MyClub.Club = new BasicClub { club_name = new byte[60], club_rank = 5, clubpvp_rank = 1 };
		ClubMatchVSMemberInfo info = PlayerLoop.CreateSceneObject<ClubMatchVSMemberInfo>("ClubMatchMyInfo");

		info.SetData(new Club_Pvp_MatchInfo { match_player = new Club_Pvp_Matching_Player[0] }, false);
		Singleton<ClubManager>.Instance.IsMyClubExist = false;

		Assert.True(info.m_ClubRankingImg.gameObject.activeSelf);
		Assert.Equal("club_ranking_1st", info.m_ClubRankingImg.spriteName);
	}

	[Fact]
	public void DeckViewOfATeamWithAnEmptyFirstPlaceAndNoAce()
	{
		TestGame.Reset();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		ClubWarDeckInfoView view = PlayerLoop.CreateSceneObject<ClubWarDeckInfoView>("m_DeckView");
		// The pieces the view finds by name, as the scene has them.
		view.m_ParentTopInfo.gameObject.AddComponent<TweenPosition>();
		view.m_ParentTopInfo.gameObject.AddComponent<SimpleComeOutBehaviour>();
		Piece(Piece(view.m_ParentTopInfo, "TeamCapacity").transform, "CapacityIcon").AddComponent<UISprite>();
		Piece(view.m_ParentCapacity, "ValLabel").AddComponent<UILabel>();
		Transform ground = Piece(view.m_ParentBack, "BG").transform;
		Piece(ground, "GroundUser");
		Piece(ground, "GroundRival");
		// A member's team: cards 1002..1011 in places 1..10, the first place empty, no ace set.
		Club_Pvp_Matching_Player player = new Club_Pvp_Matching_Player { pos_sid = new int[11] };
		List<Card_Pvp> deck = new List<Card_Pvp>();
		for (int i = 1; i < 11; i++)
		{
			player.pos_sid[i] = i;
			deck.Add(new Card_Pvp { inven_sid = i, player_id = 1001 + i, player_lv = 7, skill_lv = 1, passive_skill = new byte[4], plus = new ushort[4],
				item = Enumerable.Range(0, 5).Select(n => new Item_Simple_Info { option_id = new int[5], option_value = new int[5] }).ToArray() });
		}

		view.SetData(new Club_Pvp_MatchInfo(), player, deck);

		Assert.True(view.gameObject.activeSelf);
	}

	static GameObject Piece(Transform parent, string name)
	{
		GameObject piece = new GameObject(name);
		piece.transform.parent = parent;
		return piece;
	}
}
