/*
 * Fills one side of a club PvP match card: club name, emblem, ranking, nickname, win rate, ace
 * thumbnail, team-capacity sprite and flag colors. Four SetData overloads pick whose data to show:
 * the own or enemy club from match info, a given matching player, that player with a win/loss
 * tint, or the local player's stored formation. All of them feed the shared widgets through
 * RefreshTeam and SetClubRanking. Own-club data comes from the club manager singleton and the
 * local player from the player asset manager, and most widgets are null-checked so a prefab may
 * leave them unassigned.
 */
using UnityEngine;


public class ClubMatchVSMemberInfo : MonoBehaviour {

	public UILabel m_ClubMatchWinRate;
	public UILabel m_Nickname;
	public UISprite m_TeamCapacity;
	public UILabel m_TeamCapacityLabel;
	public UISprite m_Flag;
	public UISprite m_Flag2;
	public UISprite m_FlagLabel;
	public UISprite m_PlayerAce;

	public UILabel m_ClubName;
	public EmblemBehaviour m_Emblem;

	public UILabel m_ClubRanking;
	public UISprite m_ClubRankingImg;

	public GameObject m_Defeated;
	public GameObject m_Bgs;


	/// <summary>
	/// With enemyF set, only the enemy club's name, emblem and rank are filled; nickname, win rate
	/// and team widgets keep whatever they showed before. Otherwise the local club and player are
	/// shown.
	/// </summary>
	public void SetData(Club_Pvp_MatchInfo matchInfo, bool enemyF = false)
	{
		if(enemyF)
		{
			if(m_ClubName != null)
			{
				m_ClubName.text = Util.GetStringTrimNull(matchInfo.enemy_club_name);
			}
			if(m_Emblem != null)
			{
				m_Emblem.SetData(matchInfo.enemy_club_emblem);
			}

			int rank = matchInfo.enemy_club_rank;
			SetClubRanking(rank);
		}
		else
		{
			BasicClub myClub = Singleton<ClubManager>.Instance.MyClub.Club;

			if(m_ClubName != null)
			{
				m_ClubName.text = Util.GetStringTrimNull(myClub.club_name);
			}
			if(m_Emblem != null)
			{
				m_Emblem.SetData(myClub);
			}

			if(m_ClubMatchWinRate != null)
			{
				m_ClubMatchWinRate.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_main_winning_rate"), matchInfo.win_rate);
			}

			if(m_Nickname != null)
			{
				// The stored account nickname is shown first and is replaced below by the roster
				// name if the local account appears in match_player; if it does not, the team
				// widgets are left unchanged.
				m_Nickname.text = SingletonBehaviour<PlayerAssetManager>.Instance.NickName;
			}

			// Linear search comparing account_sid with the local user handle; the break stops at
			// the first matching entry.
			for(int i = 0; i < matchInfo.match_player.Length; ++i)
			{
				Club_Pvp_Matching_Player member = matchInfo.match_player[i];
				if(member.account_sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
				{
					if(m_Nickname != null)
					{
						m_Nickname.text = Util.GetStringTrimNull(member.nickname);
					}
					RefreshTeam(member);
					break;
				}
			}

			int rank = myClub.clubpvp_rank;
			SetClubRanking(rank);
		}
	}

	/// <summary>
	/// A camp_sort of 0 shows the own club and any other value shows the enemy club; the rank
	/// widgets are not touched by this overload.
	/// </summary>
	public void SetData(Club_Pvp_MatchInfo matchInfo, Club_Pvp_Matching_Player member)
	{
		if(member.camp_sort != 0)
		{
			if(m_ClubName != null)
			{
				m_ClubName.text = Util.GetStringTrimNull(matchInfo.enemy_club_name);
			}
			if(m_Emblem != null)
			{
				m_Emblem.SetData(matchInfo.enemy_club_emblem);
			}
		}
		else
		{
			BasicClub myClub = Singleton<ClubManager>.Instance.MyClub.Club;

			if(m_ClubName != null)
			{
				m_ClubName.text = Util.GetStringTrimNull(myClub.club_name);
			}
			if(m_Emblem != null)
			{
				m_Emblem.SetData(myClub);
			}
		}

		if(m_Nickname != null)
		{
			m_Nickname.text = Util.GetStringTrimNull(member.nickname);
		}

		RefreshTeam(member);
	}

	/// <summary>
	/// When userWin is false, m_Defeated is shown and every UISprite under m_Bgs and under the ace
	/// thumbnail's parent, inactive children included, is grayed; true restores white. None of this
	/// happens when m_Defeated is unassigned.
	/// </summary>
	public void SetData(Club_Pvp_MatchInfo matchInfo, Club_Pvp_Matching_Player member, bool userWin)
	{
		SetData(matchInfo, member);

		if(m_Defeated != null)
		{
			m_Defeated.SetActive(!userWin);
			if(m_Bgs != null)
			{
				UISprite[] sprs = m_Bgs.GetComponentsInChildren<UISprite>(true);
				foreach(UISprite spr in sprs)
				{
					spr.color = (userWin) ? Color.white : Color.gray;
				}
			}
			if(m_PlayerAce != null)
			{
				UISprite[] sprs = m_PlayerAce.transform.parent.GetComponentsInChildren<UISprite>(true);
				foreach(UISprite spr in sprs)
				{
					spr.color = (userWin) ? Color.white : Color.gray;
				}
			}
		}
	}

	private void RefreshTeam(Club_Pvp_Matching_Player member)
	{
		// Builds a display-only card from the member's ace id with 1 in the third argument and the
		// other stats zeroed; ace_st_lv is cast to byte, so values above 255 wrap.
		InvenCard inven = new InvenCard(
			0, member.ace_player_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null,
			0, 0, 0, 0, 0, false);
		inven.CardOwner = eINVENCARD_OWN.NONE;
		inven.UpgradedValueCnt = (byte)member.ace_st_lv;
		inven.EquipBasicSkinIdx = member.basic_skin_equip;
		inven.EquipSpecialSkinIdx = member.special_skin_equip;
		// The member's ability value is used as the team capacity number.
		RefreshTeam(inven, member.ability);
	}

	private void RefreshTeam(InvenCard ace, int nTeamCapacity)
	{
		if(m_PlayerAce != null)
		{
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_PlayerAce, ace);
		}
		if(m_TeamCapacity != null)
		{
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_TeamCapacity, nTeamCapacity);
		}
		if(m_TeamCapacityLabel != null)
		{
			m_TeamCapacityLabel.text = nTeamCapacity.ToString();
		}
		// Flag colors follow the rank bucket for the capacity: S and SS give red, SSS violet, and
		// every other rank brown. m_Flag2 and m_FlagLabel are written only inside this block.
		if(m_Flag != null)
		{
			eTEAMRANK team = Singleton<ResourceManager>.Instance.GetTeamRank(nTeamCapacity);
			switch(team)
			{
				case eTEAMRANK.S:
				case eTEAMRANK.SS:
					m_Flag.spriteName = "colosseumFlag_red";
					m_Flag2.spriteName = "colosseumFlag_red";
					m_FlagLabel.spriteName = "shop_label";
					break;
				case eTEAMRANK.SSS:
					m_Flag.spriteName = "colosseumFlag_violet";
					m_Flag2.spriteName = "colosseumFlag_violet";
					m_FlagLabel.spriteName = "shop_label_violet";
					break;
				default:
					m_Flag.spriteName = "colosseumFlag_brown";
					m_Flag2.spriteName = "colosseumFlag_brown";
					m_FlagLabel.spriteName = "shop_label_brown";
					break;
			}
		}
	}

	/// <summary>
	/// Shows the local player from local data rather than match info: club from the club manager,
	/// win rate from the first roster entry whose Account_sid equals the user handle (left
	/// unchanged if none), and team from formation 5, whose capacity excludes the manager.
	/// </summary>
	public void SetData(System.Collections.Generic.List<ClubMatchMemberData> pvpmembers)
	{
		BasicClub myClub = Singleton<ClubManager>.Instance.MyClub.Club;
		if(m_ClubName != null)
		{
			m_ClubName.text = Util.GetStringTrimNull(myClub.club_name);
		}
		if(m_Emblem != null)
		{
			m_Emblem.SetData(myClub);
		}

		if(m_ClubMatchWinRate != null)
		{
			foreach(ClubMatchMemberData matchData in pvpmembers)
			{
				if(matchData.Account_sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
				{
					m_ClubMatchWinRate.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_clubwar_main_winning_rate"), matchData.Win_rate);
					break;
				}
			}
		}

		if(m_Nickname != null)
		{
			m_Nickname.text = SingletonBehaviour<PlayerAssetManager>.Instance.NickName;
		}
		TeamFormation formation = Singleton<TeamFormationManager>.Instance.GetFormation(5);
		RefreshTeam(formation.Ace, formation.CalcTeamCapacityExceptManager());
	}

	/// <summary>
	/// Ranks 1 to 3 show a medal sprite with empty text; any other value, including 0 or negatives,
	/// hides the sprite and formats the number into the ui_arena_ranking text, so rank 7 shows that
	/// text with 7. Without the image widget the number text is always used.
	/// </summary>
	private void SetClubRanking(int rank)
	{
		if(m_ClubRanking != null)
		{
			if(m_ClubRankingImg != null)
			{
				string spriteName = null;
				switch (rank)
				{
					case 1: spriteName = "club_ranking_1st"; break;
					case 2: spriteName = "club_ranking_2nd"; break;
					case 3: spriteName = "club_ranking_3rd"; break;
					default:break;
				}

				if (spriteName == null)
				{
					m_ClubRankingImg.gameObject.SetActive(false);
					m_ClubRanking.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), rank);
				}
				else
				{
					m_ClubRankingImg.gameObject.SetActive(true);
					m_ClubRankingImg.spriteName = spriteName;
					m_ClubRanking.text = string.Empty;
				}
			}
			else
			{
				m_ClubRanking.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), rank);
			}
		}
	}

}
