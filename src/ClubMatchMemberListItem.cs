/*
 * Shows one selectable club member row and reports checkbox changes to a ClubMatchMemberSelect.
 * Setting MemberData redraws the labels, ability colour, thumbnail and cooldown; FixedUpdate then
 * recomputes the cooldown every physics step, keeping the checkbox disabled and the row dimmed
 * until RefreshAt passes. Checkbox changes go to Target.OnCheckMember, and the selector numbers
 * picks through SetSelectIndex.
 */
using UnityEngine;
using System;

public class ClubMatchMemberListItem : MonoBehaviour
{
	public UILabel m_CheckedOrder;
	public UILabel m_Nickname;
	public UILabel m_Rank;
	public UISprite m_TeamCapacity;
	public UILabel m_TeamCapacityLabel;
	public UISprite m_CharImg;
	public GameObject m_Cooltime;
	public UILabel m_CooltimeLabel;

	private ClubMatchMemberData m_Member;
	public ClubMatchMemberSelect Target { get; set; }
	public ClubMatchMemberData MemberData { get { return m_Member; } set { m_Member = value; RefreshInfo(); } }

	/// <summary>
	/// Ability label colours from 0–255 RGB values; S and SS ranks use c_High, SSS uses c_VHigh,
	/// all others c_Normal.
	/// </summary>
	public static Color c_Normal = new Color(254 / 255f, 219 / 255f, 83 / 255f);
	public static Color c_High = new Color(247 / 255f, 89 / 255f, 51 / 255f);
	public static Color c_VHigh = new Color(237 / 255f, 89 / 255f, 253 / 255f);

	private void Awake()
	{
		// Needs a UICheckbox on the same object; its state changes drive OnActivateClubMember.
		var checkbox = gameObject.GetComponent<UICheckbox>();
		checkbox.onStateChange = this.OnActivateClubMember;
	}

	private void RefreshInfo()
	{
		if (m_Nickname != null)
		{
			m_Nickname.text = m_Member.Nickname;
		}
		
		if (m_Rank != null)
		{
			m_Rank.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_rank"), m_Member.Home_lv);
		}

		int Ability = m_Member.Ability;
		if (m_TeamCapacity != null)
		{
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_TeamCapacity, Ability);
		}

		if (m_TeamCapacityLabel != null)
		{
			m_TeamCapacityLabel.text = Ability.ToString();
			
			eTEAMRANK teamRank = Singleton<ResourceManager>.Instance.GetTeamRank(Ability);
			
			switch(teamRank)
			{
				case eTEAMRANK.S:
				case eTEAMRANK.SS:
					m_TeamCapacityLabel.color = c_High;
					break;
				case eTEAMRANK.SSS:
					m_TeamCapacityLabel.color = c_VHigh;
					break;
				default:
					m_TeamCapacityLabel.color = c_Normal;
					break;
			}
		}

		if (m_CharImg != null)
		{
			// A card built only for drawing carries the ace id and skin indices so the shared
			// thumbnail routine can render it.
			InvenCard card = new InvenCard(0, m_Member.Ace_player_id);
			card.CardOwner = eINVENCARD_OWN.NONE;
			card.EquipBasicSkinIdx = m_Member.Basic_skin_equip;
			card.EquipSpecialSkinIdx = m_Member.Special_skin_equip;
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, card);
		}

		if (m_Cooltime != null)
		{
			// A positive remainder means the member is still cooling down and cannot be checked;
			// this first draw shows hours and minutes only.
			TimeSpan RemainCooltime = m_Member.RefreshAt - DateTime.Now;
			bool isCooltime = RemainCooltime.TotalSeconds > 0;

			m_Cooltime.SetActive(isCooltime);
			gameObject.GetComponent<UICheckbox>().enabled = !isCooltime;

			if (isCooltime == true)
			{
				m_CooltimeLabel.text = System.String.Format("{0:d2}:{1:d2}", RemainCooltime.Hours, RemainCooltime.Minutes);

				if (m_Nickname != null)
				{
					UIWidget[] widgets = m_Nickname.transform.parent.GetComponentsInChildren<UIWidget>();
					foreach (UIWidget w in widgets)
					{
						w.alpha = 0.5f;
					}
				}
			}
		}
	}

	private void FixedUpdate()
	{
		if (m_Cooltime != null)
		{
			TimeSpan RemainCooltime = m_Member.RefreshAt - DateTime.Now;
			bool isCooltime = RemainCooltime.TotalSeconds > 0;

			m_Cooltime.SetActive(isCooltime);
			gameObject.GetComponent<UICheckbox>().enabled = !isCooltime;

			if (isCooltime == true)
			{
				m_CooltimeLabel.text = System.String.Format("{0:d2}:{1:d2}:{2:d2}", RemainCooltime.Hours, RemainCooltime.Minutes, RemainCooltime.Seconds);
			}

			if (m_Nickname != null)
			{
				UIWidget[] widgets = m_Nickname.transform.parent.GetComponentsInChildren<UIWidget>();
				foreach (UIWidget w in widgets)
				{
					// Recomputed each step: half alpha while cooling down or while checked with a
					// Target set, full alpha otherwise, overriding alpha set elsewhere.
					w.alpha = (isCooltime || (Target != null && gameObject.GetComponent<UICheckbox>().isChecked)) ? 0.5f : 1f;
				}
			}
		}
	}

	/// <summary>
	/// Stores the pick order on the member data; indices 1 to 4 map to the 2nd to 5th text keys.
	/// </summary>
	public void SetSelectIndex(int index)
	{
		MemberData.SelectIndex = index;

		string idx = string.Empty;

		switch(index)
		{
			case 1: 
				idx = "ui_ch_game_situation_2nd";
				break;
			case 2: 
				idx = "ui_ch_game_situation_3rd";
				break;
			case 3: 
				idx = "ui_ch_game_situation_4th";
				break;
			case 4: 
				idx = "ui_ch_game_situation_5th";
				break;
		}
		
		m_CheckedOrder.text = SingletonBehaviour<DBManager>.Instance.GetText(idx);
	}

	/// <summary>
	/// Without a Target the change is ignored; otherwise the row dims when checked and the selector
	/// is told.
	/// </summary>
	private void OnActivateClubMember(bool state)
	{
		if (Target != null)
		{
			if (m_Nickname != null)
			{
				UIWidget[] widgets = m_Nickname.transform.parent.GetComponentsInChildren<UIWidget>();
				foreach (UIWidget w in widgets)
				{
					w.alpha = state ? 0.5f : 1f;
				}
			}

			Target.OnCheckMember(this, state);
		}
	}
}
