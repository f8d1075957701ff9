/*
 * Shows one player in a club match order list: a thumbnail built from the player's ace card, team
 * capacity as a sprite and as a label colored by rank, the nickname and a dimmed look when the
 * player lost. The three-argument SetData makes the item clickable and forwards clicks to a
 * ClubMatchVSInfo. The other overload is display only and can force the defeated look. SetSelected
 * marks the item as already picked, which blocks further order clicks.
 */
using UnityEngine;

public class ClubMatchOrderItem : MonoBehaviour
{
	public UISprite m_CharImg;

	public UISprite m_TeamCapacity;
	public UILabel m_TeamCapacityLabel;

	public UILabel m_Nickname;

	public GameObject m_Selected;
	public UILabel m_SelectedLabel;

	public GameObject m_Defeated;

	private bool m_SelectableF;
	private bool m_SelectedF = false;
	private ClubMatchVSInfo m_Target;
	
	public Club_Pvp_Matching_Player m_Member;

	public void SetData(Club_Pvp_Matching_Player member, bool selectableF, ClubMatchVSInfo target)
	{
		m_Member = member;

		m_Target = target;
		m_SelectableF = selectableF;

		if (m_Nickname != null)
			m_Nickname.text = Util.GetStringTrimNull(member.nickname);

		RefreshTeam(member);

		// A lost player is shown at half alpha, with the defeated marker on.
		bool defeatedF = (member.match_result == (int) eTEAM_VS_RESULT.LOSE);
		m_Defeated.SetActive(defeatedF);
		m_CharImg.alpha = defeatedF ? 0.5f : 1.0f;
		m_TeamCapacity.alpha = defeatedF ? 0.5f : 1.0f;
		m_TeamCapacityLabel.alpha = defeatedF ? 0.5f : 1.0f;
	}
	
	public void SetData(Club_Pvp_Matching_Player member, bool isDefeated = false)
	{
		m_Member = member;
		
		m_Target = null;
		m_SelectableF = false;
		
		if (m_Nickname != null)
			m_Nickname.text = Util.GetStringTrimNull(member.nickname);
		
		RefreshTeam(member);
		
		// isDefeated lets the caller dim a player whose stored result is not a loss.
		bool defeatedF = (isDefeated || member.match_result == (int) eTEAM_VS_RESULT.LOSE);
		m_Defeated.SetActive(defeatedF);
		m_CharImg.alpha = defeatedF ? 0.5f : 1.0f;
		m_TeamCapacity.alpha = defeatedF ? 0.5f : 1.0f;
		m_TeamCapacityLabel.alpha = defeatedF ? 0.5f : 1.0f;
	}

	private void RefreshTeam(Club_Pvp_Matching_Player member)
	{
		// A throwaway card built only from the ace id, level and skins, used to pick the
		// thumbnail.
		InvenCard represent_ace = new InvenCard(0, member.ace_player_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0);
		represent_ace.CardOwner = eINVENCARD_OWN.NONE;
		represent_ace.UpgradedValueCnt = (byte)member.ace_st_lv;

		represent_ace.EquipBasicSkinIdx = member.basic_skin_equip;
		represent_ace.EquipSpecialSkinIdx = member.special_skin_equip;

		RefreshTeam(represent_ace, member.ability);
	}

	private void RefreshTeam(InvenCard ace, int nTeamCapacity)
	{
		if (m_CharImg != null)
		{
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, ace);
		}

		if (m_TeamCapacity != null)
		{
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_TeamCapacity, nTeamCapacity);
		}

		if (m_TeamCapacityLabel != null)
		{
			m_TeamCapacityLabel.text = nTeamCapacity.ToString();
			eTEAMRANK rank_temp = Singleton<ResourceManager>.Instance.GetTeamRank(nTeamCapacity);
			m_TeamCapacityLabel.effectColor = Color.black;
			// Ranks S and SS use the high color, SSS the very high color, and every other rank the
			// normal color.
			switch (rank_temp)
			{
			case eTEAMRANK.S:
			case eTEAMRANK.SS:
				m_TeamCapacityLabel.color = ClubMatchMemberListItem.c_High;
				break;
			case eTEAMRANK.SSS:
				m_TeamCapacityLabel.color = ClubMatchMemberListItem.c_VHigh;
				break;
			default:
				m_TeamCapacityLabel.color = ClubMatchMemberListItem.c_Normal;
				break;
			}
		}
	}

	public void SetSelected(bool select, string txt = null)
	{
		m_SelectedF = select;
		m_Selected.SetActive(select);
		if (select)
			m_SelectedLabel.text = txt;
	}

	void OnClickMatchOrder()
	{
		// Ignored unless the item was made selectable, is not already selected and the player has
		// not lost.
		if (!m_SelectableF || m_SelectedF || m_Member.match_result == (int) eTEAM_VS_RESULT.LOSE)
			return;
		m_Target.OnClickMatchOrder(this);
	}

	void OnClickMatchOrderView()
	{
		// Still works for items that are not selectable, but the display-only overload clears
		// m_Target, so the click does nothing there.
		if (m_Target != null)
			m_Target.OnClickMatchOrderView(m_Member);
	}
}
