/*
 * Draws one bracket match from two slot records. What is shown depends on comparing nMatchItemStep
 * with the league's NowStage. Future rounds show a placeholder naming the round, the current round
 * shows both players, and finished rounds also mark the winner and dim the loser. The winner is
 * the slot with the lower final_league, unless the local user is in the match; then the user's
 * side is shown as the winner.
 */
using UnityEngine;

public class CPVPMatchItem : MonoBehaviour
{
	private Transform m_transform;
	
	private GalaxySlot m_LeftSlotInfo;
	private GalaxySlot m_RightSlotInfo;

	public int nMatchItemStep = 16;

	private void Awake()
	{
		m_transform = transform;
	}

	public void SetPVPMatchItem( GalaxySlot LeftSlotInfo, GalaxySlot RightSlotInfo )
	{
		m_LeftSlotInfo = LeftSlotInfo;
		m_RightSlotInfo = RightSlotInfo;

		bool isEnable = IsEnable();

		m_transform.Find( "Enable" ).gameObject.SetActive( isEnable );
		m_transform.Find( "Disable" ).gameObject.SetActive( !isEnable );

		if( isEnable == true )
		{
			SetEnableInfo();
		}
		else
		{
			SetDisable();
		}
	}

	private bool IsEnable()
	{
		// Enabled from the current stage onward. With step 8, NowStage 16 shows the placeholder,
		// NowStage 8 shows the players without results, and NowStage 4 also shows the results.
		return ( nMatchItemStep >= Singleton<PVPLeagueManager>.Instance.NowStage );
	}

	private bool IsPrevLeague()
	{
		return ( nMatchItemStep > Singleton<PVPLeagueManager>.Instance.NowStage );
	}

	private bool IsInUser()
	{
		if( m_LeftSlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle ||
		    m_RightSlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle )
		{
			return true;
		}

		return false;
	}

	private void SetEnableInfo()
	{
		Transform enableTf = m_transform.Find( "Enable" );
		
		Transform leftInfoTf = enableTf.Find("LeftInfo");
		Transform rightInfoTf = enableTf.Find("RightInfo");

		bool isPrevLeague = IsPrevLeague();

		// 앞 라운드로 넘어가면 각 포지션을 보고 승자/패자를 가린다.
		bool isLeftWin = ( m_LeftSlotInfo.final_league < m_RightSlotInfo.final_league );
		SetWinResultUser( ref isLeftWin, m_LeftSlotInfo , m_RightSlotInfo );

		SetEnableChild( leftInfoTf, m_LeftSlotInfo, isPrevLeague, isLeftWin );
		SetEnableChild( rightInfoTf, m_RightSlotInfo, isPrevLeague, !isLeftWin );
		
		UISprite sprFrame = enableTf.Find("SprUserFrame").GetComponent<UISprite>();
		// The frame highlights the match when the local user occupies either slot.
		sprFrame.gameObject.SetActive( IsInUser() );
	}

	private void SetWinResultUser(ref bool bLeftWin, GalaxySlot LeftGalaxySlotInfo, GalaxySlot RightGalaxySlotInfo)
	{
		if( LeftGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
		{
			bLeftWin = true;
		}
		
		if( RightGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
		{
			bLeftWin = false;
		}
	}

	private void SetDisable()
	{
		Transform disableTf = m_transform.Find( "Disable" );
		UILabel label = disableTf.Find( "Label" ).GetComponent<UILabel>();
		
		// The round text is built from the step number, then replaced by dedicated texts for steps
		// 4 and 2.
		label.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_result_quarterfinal" ), nMatchItemStep );
		
		if( nMatchItemStep == 4 )
		{
			label.text = SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_result_semifinal" );
		}
		else if( nMatchItemStep == 2 )
		{
			label.text = SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_result_final" );
		}
	}

	private void SetEnableChild( Transform Parent, GalaxySlot GalaxySlotInfo, bool bPrevLeague, bool bWin )
	{
		// Club
		UILabel LabelClub = Parent.Find("ClubName").GetComponent<UILabel>();
		// A null club_name becomes an empty string for both the label and the club ranking.
		LabelClub.text = ( GalaxySlotInfo.club_name == null ? string.Empty : Util.GetStringTrimNull( GalaxySlotInfo.club_name ) );
		LabelClub.alpha = 1f;

		ClubRankingHelper clubRanking = Parent.Find("ClubRanking").GetComponent<ClubRankingHelper>();
		clubRanking.SetData(GalaxySlotInfo.club_name == null ? string.Empty : Util.GetStringTrimNull(GalaxySlotInfo.club_name));

		// Nickname
		UILabel LabelName = Parent.Find("LabelName").GetComponent<UILabel>();
		LabelName.text = Util.GetStringTrimNull( GalaxySlotInfo.nickname );
		LabelName.alpha = 1f;		

		// card thumbnail
		UISprite SprThumb = Parent.Find("SprThumb").GetComponent<UISprite>();
		SprThumb.alpha = 1f;
		Character c = SingletonBehaviour<DBManager>.Instance.GetCharacter( GalaxySlotInfo.card_id );
		byte szBasicSetIndex = GalaxySlotInfo.basic_skin;
		byte szSpecialSetIndex = GalaxySlotInfo.special_skin;
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr( SprThumb, c, GalaxySlotInfo.special_enchant_lv, true, null, szBasicSetIndex, szSpecialSetIndex );

		// Win
		UISprite SprWin = Parent.Find("SprWin").GetComponent<UISprite>();
		// Alpha and the win/die markers are reset on every call, so a reused item does not keep a
		// dimmed or marked look from an earlier stage.
		SprWin.alpha = 1f;
		SprWin.gameObject.SetActive( false );
		
		// Die
		UISprite SprDie = Parent.Find("SprDie").GetComponent<UISprite>();
		SprDie.gameObject.SetActive( false );

		// prev league setting
		if( bPrevLeague == true )
		{
			// In finished rounds the winner shows SprWin and the loser shows SprDie. The loser's
			// club, name, thumbnail and win marker are dimmed to 0.6.
			SprWin.gameObject.SetActive( bWin );
			SprDie.gameObject.SetActive( !bWin );
			
			if( bWin == false )
			{
				LabelClub.alpha = 0.6f;
				LabelName.alpha = 0.6f;
				SprThumb.alpha = 0.6f;
				SprWin.alpha = 0.6f;
				SprDie.gameObject.SetActive( true );
			}
		}

		// country icon
		UISprite countryIcon = Parent.Find("CountryIconParent").Find("CountryIcon").GetComponent<UISprite>();
		string countryCode = Util.GetStringTrimNull( GalaxySlotInfo.country );
		// The flag is shown only on a global server, only for a non-empty country code, and only
		// when this side is not showing its win marker, so a winner's flag stays hidden.
		countryIcon.gameObject.SetActive( Singleton<OptionManager>.Instance.IsGlobalServer && !SprWin.gameObject.activeSelf && !string.IsNullOrEmpty( countryCode ) );
		if (countryIcon.gameObject.activeSelf)
		{
			countryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(countryCode);
			countryIcon.MakePixelPerfect();
		}
	}
}
