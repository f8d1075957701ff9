/*
 * Fills one row of the ranking list, either from a server rank record (SetRankItem) or from the
 * local player's own state (SetRankItemMe). Both paths choose between a top-rank layout, which
 * shows one of ParentHigh's Rank children, and a normal layout with formatted rank text. They then
 * set the card thumbnail, league icon and name, country flag, nickname, club and score. Most
 * widgets are found by child name on each call.
 */
using UnityEngine;

public class CPVPRankItem : MonoBehaviour
{
	private Transform m_transform;

	public Transform ParentHigh;
	public Transform ParentNormal;
	public UILabel LabelLeague;
	public UISprite CountryIcon;
	public UILabel LabelName;
	public UILabel LabelPoint;
	public UISprite SprCard;
	public UISprite SprLeague;

	public void SetRankItem( GalaxyRank RankInfo )
	{
		// Cached at the start of each setter, since the class has no Awake.
		m_transform = transform;
		
		// Rank 0 hides the whole row and skips all other setup.
		if( RankInfo.rank == 0 )
		{
			m_transform.gameObject.SetActive( false );
			return;
		}
		else
		{
			m_transform.gameObject.SetActive( true );
		}
		
		ParentHigh.gameObject.SetActive( false );
		ParentNormal.gameObject.SetActive( false );
		
		bool isHighRank = Singleton<PVPLeagueManager>.Instance.IsHighRank( RankInfo.rank );
		
		if( isHighRank == true )
		{
			ParentHigh.gameObject.SetActive( true );

			// 모두 꺼준다.
			foreach( Transform child in ParentHigh )
			{
				child.gameObject.SetActive( false );
			}

			// The child name is the rank minus one, so rank 1 shows Rank0 and rank 3 shows Rank2.
			// All siblings were switched off just above, so only that one is visible.
			int nIndex = RankInfo.rank-1;
			Transform rankParent = ParentHigh.Find( string.Format( "Rank{0}", nIndex ) );
			rankParent.gameObject.SetActive( true );
			
			UILabel LabelRank = rankParent.Find("LabelRank").GetComponent<UILabel>();
			LabelRank.text = RankInfo.rank.ToString();
		}
		else
		{
			ParentNormal.gameObject.SetActive( true );
			
			UILabel LabelRank = ParentNormal.Find("LabelRank").GetComponent<UILabel>();
			LabelRank.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_arena_ranking" ), RankInfo.rank );
		}
		
		// thumbnail
		Character c = SingletonBehaviour<DBManager>.Instance.GetCharacter( RankInfo.ace_card );
		byte szBasicSetIndex = RankInfo.basic_skin_equip;
		byte szSpecialSetIndex = RankInfo.special_skin_equip;
		// The enchant level is passed as 0 for ranked rows.
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr( SprCard, c, 0, true, null , szBasicSetIndex, szSpecialSetIndex );

		// League
		UISprite SprLeague = m_transform.Find("SprLeague").GetComponent<UISprite>();
		// The locals SprLeague, LabelLeague, LabelName and LabelPoint shadow the public fields of
		// the same names, so the child found by name is what gets written, not the inspector
		// reference. The league sprite and name both derive from the score cast to int.
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName( Singleton<PVPManager>.Instance.GetLeague( (int)RankInfo.score ) );
		
		UILabel LabelLeague = m_transform.Find("LabelLeague").GetComponent<UILabel>();
		LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName( (int)RankInfo.score );

		// country icon
		if (CountryIcon != null)
		{
			// The flag is optional: it is set only when CountryIcon is assigned, and shown only on
			// a global server with a non-empty country code.
			string country = Util.GetStringTrimNull(RankInfo.country);
			CountryIcon.gameObject.SetActive( Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty( country ) );
			if (CountryIcon.gameObject.activeSelf)
			{
				CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(country);
				CountryIcon.MakePixelPerfect();
			}
		}

		// Nickname
		UILabel LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
		LabelName.text = Util.GetStringTrimNull( RankInfo.nickname );

		// Club
		UILabel LabelClub = m_transform.Find("ClubName").GetComponent<UILabel>();
		// A null club name becomes an empty string.
		LabelClub.text = ( RankInfo.club_name == null ? string.Empty : Util.GetStringTrimNull( RankInfo.club_name ) );
		
		// Point
		UILabel LabelPoint = m_transform.Find("LabelPoint").GetComponent<UILabel>();
		LabelPoint.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_arena_ranking_score" ), RankInfo.score );
	}

	public void SetRankItemMe()
	{
		// The local player's row takes its rank, ace card, score and country from the managers
		// instead of from a rank record.
		m_transform = transform;
		
		ParentHigh.gameObject.SetActive( false );
		ParentNormal.gameObject.SetActive( false );
		
		bool isHighRank = Singleton<PVPLeagueManager>.Instance.IsHighRank( Singleton<PVPLeagueManager>.Instance.UserRank );
		
		if( isHighRank == true )
		{
			ParentHigh.gameObject.SetActive( true );

			// 모두 꺼준다.
			foreach( Transform child in ParentHigh )
			{
				child.gameObject.SetActive( false );
			}

			// Uses the same naming as above, so UserRank 2 shows Rank1.
			int nIndex = Singleton<PVPLeagueManager>.Instance.UserRank-1;
			Transform rankParent = ParentHigh.Find( string.Format( "Rank{0}", nIndex ) );
			rankParent.gameObject.SetActive( true );

			UILabel LabelRank = rankParent.Find("LabelRank").GetComponent<UILabel>();
			LabelRank.text = Singleton<PVPLeagueManager>.Instance.UserRank.ToString();
		}
		else
		{
			ParentNormal.gameObject.SetActive( true );
			
			UILabel LabelRank = ParentNormal.Find("LabelRank").GetComponent<UILabel>();
			LabelRank.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_arena_ranking" ), Singleton<PVPLeagueManager>.Instance.UserRank );
		}
		
		// thumbnail
		UISprite SprCard = m_transform.Find("SprCard").GetComponent<UISprite>();
		// This overload takes the ace card directly, without skin or enchant arguments.
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr( SprCard, Singleton<PVPManager>.Instance.PVPAceCard, true, null );

		// League
		UISprite SprLeague = m_transform.Find("SprLeague").GetComponent<UISprite>();
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName( Singleton<PVPManager>.Instance.GetLeague( Singleton<PVPManager>.Instance.PVPScore ) );
		
		UILabel LabelLeague = m_transform.Find("LabelLeague").GetComponent<UILabel>();
		LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName( Singleton<PVPManager>.Instance.PVPScore );

		// country icon
		if (CountryIcon != null)
		{
			// The flag uses the country held by NetworkManager rather than a rank record.
			string country = SingletonBehaviour<NetworkManager>.Instance.Country;
			CountryIcon.gameObject.SetActive( Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty( country ) );
			if (CountryIcon.gameObject.activeSelf)
			{
				CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(country);
				CountryIcon.MakePixelPerfect();
			}
		}

		// Nickname
		UILabel LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
		LabelName.text = Util.GetStringTrimNull( SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName );

		// Club
		UILabel LabelClub = m_transform.Find("ClubName").GetComponent<UILabel>();
		// The club name comes from ClubManager as returned, with no null check here.
		LabelClub.text = Singleton<ClubManager>.Instance.GetClubName();
		
		// Point
		UILabel LabelPoint = m_transform.Find("LabelPoint").GetComponent<UILabel>();
		LabelPoint.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_arena_ranking_score" ), Singleton<PVPManager>.Instance.PVPScore );
	}
}
