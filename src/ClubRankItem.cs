/*
 * Fills one row of a ranking list, either from a club ranking entry with club name and emblem, or
 * from a member ranking entry with nickname, character thumbnail and, on the global server, a
 * country icon. Both SetData overloads hide the row when the rank or the id is zero. Ranks 1 to 3
 * show the high rank container with one matching decoration, and other ranks show as plain text.
 * The row's "mine" marker compares the entry with the player's own club or account.
 */
using UnityEngine;

/// <summary>
/// 랭킹1위,2위,3위는 따로 나오고, 4위부터는 랭킹이 나옴
/// m_HighRank, m_HighRankDeco, m_Rank
/// </summary>
public class ClubRankItem : MonoBehaviour
{
	public UILabel m_Point;														// 점수

	public UILabel m_Nickname;													// 닉네임
	public UISprite m_CharIcon;													// 캐릭터 아이콘
	public GameObject m_CountryParent;
	public UILabel m_ClubName;													// 클럽이름
	public EmblemBehaviour m_ClubEmblem;										// 클럽문장

	public UILabel m_Rank;														// 랭킹
	public GameObject m_HighRank;												// 1~3위 컨테이너
	public GameObject[] m_HighRankDeco;											// 1~3위 장식 UISprite들

	public GameObject m_Mine;													// 내 데이터

	public void SetData(ClubPvp_Rank rank)
	{
		// A zero rank or zero club id marks an empty slot, so the row is hidden and nothing else
		// is set.
		if (0 == rank.rank || 0 == rank.club_sid)
		{
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);

		m_Nickname.text = string.Empty;
		m_CharIcon.gameObject.SetActive(false);
		m_ClubName.text = Util.GetStringTrimNull(rank.club_name);
		// The scroller is restarted after the text changes so a long name scrolls from its start.
		SetLabelScroller(m_ClubName);
		m_ClubEmblem.SetData(rank.emblem);
		m_ClubEmblem.gameObject.SetActive(true);

		switch (rank.rank)
		{
			case 1:
			case 2:
			case 3:
				m_HighRank.SetActive(true);
				m_Rank.text = string.Empty;
				for (int i = 0; i < m_HighRankDeco.Length; ++i)
				{
					m_HighRankDeco[i].SetActive(false);
				}
				// The index is rank minus one, so rank 2 lights m_HighRankDeco[1]; the array needs
				// at least three entries.
				m_HighRankDeco[rank.rank - 1].SetActive(true);
				m_Rank.text = rank.rank.ToString();
				break;
			default:
				m_HighRank.SetActive(false);
				m_Rank.text = rank.rank.ToString();
				break;
		}

		m_CountryParent.SetActive(false);

		// Score is shown with thousands separators, e.g. 12345 as "12,345".
		m_Point.text = UIUtil.ConvertToNumStrWithComma(rank.score);

		// Marks the row when the entry is the player's own club.
		m_Mine.SetActive(rank.club_sid == Singleton<ClubManager>.Instance.MyClub.Club.club_sid);
	}

	public void SetData(ClubPvpMemRank rank)
	{
		int rankNum = rank.rank;
		if (0 == rankNum || 0 == rank.account_sid)
		{
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);

		m_Nickname.text = Util.GetStringTrimNull(rank.nickname);
		SetLabelScroller(m_Nickname);
		// The card is built only from the ace player id and the two skin indexes, and here serves
		// just to choose the thumbnail sprite.
		InvenCard card = new InvenCard(0, rank.ace_player_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0, false);
		card.CardOwner = eINVENCARD_OWN.NONE;
		card.EquipBasicSkinIdx = rank.basic_skin_equip;
		card.EquipSpecialSkinIdx = rank.special_skin_equip;
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharIcon, card, true);
		m_CharIcon.gameObject.SetActive(true);
		m_ClubName.text = string.Empty;
		m_ClubEmblem.gameObject.SetActive(false);

		switch (rankNum)
		{
			case 1:
			case 2:
			case 3:
				m_HighRank.SetActive(true);
				m_Rank.text = string.Empty;
				for (int i = 0; i < m_HighRankDeco.Length; ++i)
				{
					m_HighRankDeco[i].SetActive(false);
				}
				m_HighRankDeco[rankNum - 1].SetActive(true);
				m_Rank.text = rankNum.ToString();
				break;
			default:
				m_HighRank.SetActive(false);
				m_Rank.text = rankNum.ToString();
				break;
		}

		m_CountryParent.SetActive(false);
		UISprite countr = m_CountryParent.transform.Find("CountryIcon").GetComponent<UISprite>();
		string country = Util.GetStringTrimNull(rank.country);
		// The country icon shows only on the global server and only when the entry has a non-empty
		// country.
		countr.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(country));
		if (countr.gameObject.activeSelf)
		{
			countr.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(country);
			// Resizes the sprite to the chosen icon's native size.
			countr.MakePixelPerfect();
		}

		m_Point.text = UIUtil.ConvertToNumStrWithComma(rank.score);

		// Marks the row when the entry is the player's own account.
		m_Mine.SetActive(rank.account_sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);

		gameObject.SetActive(true);
	}

	private void SetLabelScroller(UILabel LabelName)
	{
		// A label without a LabelScroller is left as a plain label.
		LabelScroller scroller = LabelName.GetComponent<LabelScroller>();
		if (scroller != null)
		{
			scroller.Stop();
			// Playback starts only when Init(true) reports success.
			if (scroller.Init(true))
			{
				scroller.Play();
			}
		}
	}
}
