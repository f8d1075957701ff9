// The club war VS panel (ClubMatchVSMemberInfo): each side shows its club's place in the club war
// ranking (a medal for the top three), not the club's level.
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
}
