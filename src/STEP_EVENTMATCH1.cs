/*
 * Builds both teams for the event tutorial match from Awake, then sends the match start request.
 * Awake loads the event chapter and match from DBManager and fills four position lists from
 * formation 1. It also appends one extra card to the list for that card's position.
 * CreateUserCards turns the lists into Card objects for BattleInfo, and CreateRivalCards builds
 * the rival side from the match record. Both helpers read fields that Awake sets first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class STEP_EVENTMATCH1 : TutorialState
{
	/// <summary>
	/// Character id and level of the extra card Awake adds to the user's side.
	/// </summary>
	private const int	c_nAddCharId		= 10501;
	private const int	c_nAddCharLv		= 1;

	private const ushort		c_nUserExtraLevel 		= 5;

	TeamFormation		m_TeamFormation 		= null;
	InvenCard			m_AceCard				= null;

	FormationType		m_eFormationType		= FormationType.f433;

	/// <summary>
	/// Cards per index 0 to 3; CreateUserCards uses the index as battle position and index 3 as
	/// goalkeeper.
	/// </summary>
	List<InvenCard>[]	m_UserPosInvenCardList	= new List<InvenCard>[ 4 ];

	Chapter				m_Chapter				= null;
	Match				m_Match					= null;
	int					m_nChapterId			= 0;
	int					m_nMatchId				= 0;

	ArrayList           m_arUserCardList        = null;
	ArrayList           m_arRivalCardList       = null;

    void Awake()
    {
		SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(Vector3.zero, 0f, 0f);

		m_nChapterId		= TutorialManager.st_nEventChapterId;
		m_nMatchId			= TutorialManager.st_nEventMatchId;
		
		m_TeamFormation 	= Singleton<TeamFormationManager>.Instance.GetFormation(1);
		m_AceCard       	= m_TeamFormation.Ace;
		
		m_Chapter			= SingletonBehaviour<DBManager>.Instance.GetGameChapter(m_nChapterId, eCONTENT.NORMAL, eSTORYMODE.NORMAL);
		m_Match				= SingletonBehaviour<DBManager>.Instance.GetGameMatch(m_nMatchId);

		m_UserPosInvenCardList	= new List<InvenCard>[ 4 ];
		// Card counts per index: 3 for indexes 0 to 2 and 1 for index 3, with i + 1 passed as the
		// eChPosition.
		int[] arCount = { 3, 3, 3, 1 };
		for( int i = 0; i <= 3; i++ ) 
		{
			m_UserPosInvenCardList[ i ] = new List<InvenCard>();
			for( int j = 0; j < arCount[ i ]; j++ ) 
			{
				m_UserPosInvenCardList[ i ].Add( m_TeamFormation.GetCardExceptionExtra( (eChPosition)( i + 1 ), j, c_nUserExtraLevel, eChElement.nothing ) );
			}
		}
		InvenCard addInvenCard = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), c_nAddCharId, (ushort)c_nAddCharLv, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, false);
		// Inverse of the i + 1 mapping: Ch_Position 2 goes to list 1, which then holds 4 cards.
		int nAddedCardCelPos = ( int )addInvenCard.CharInfo.Ch_Position - 1;
		m_UserPosInvenCardList[ nAddedCardCelPos ].Add( addInvenCard );

		CreateUserCards();
		CreateRivalCards();

		CS_MatchStart sendMsg	= new CS_MatchStart();
		sendMsg.match_id        = m_Match.match_id;
		sendMsg.friend_sid      = 0;
		sendMsg.team_id         = 0;

		Singleton<BattleInfo>.Instance.SelectedTeamIdx = 1;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendMsg, false);

        SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
		SingletonBehaviour<TutorialManager>.Instance.DetachNGUIAnchor();
    }
	
	void CreateUserCards()
	{
		m_arUserCardList        = new ArrayList();
		for( int i = 0; i < m_UserPosInvenCardList.Length; i++ )
		{
            for( int j = 0; j <  m_UserPosInvenCardList[ i ].Count; j++ )
			{
                Card card = new Card();
				card.data = m_UserPosInvenCardList[ i ][ j ];

		        if (card.data == m_AceCard)
                    card.isAce = true;

		        card.eFormationPos = (eBATTLEPLAY_POSITION)i;
		        card.eSkillEffPos = (eSKILL_EFF_POS)i;

		        // Index 3 is flagged as goalkeeper, and its skill effect position is set to DF
		        // instead of the cast value.
		        if (i == 3)
		        {
			        card.IsGK = true;
			        card.eSkillEffPos = eSKILL_EFF_POS.DF;
		        }

                m_arUserCardList.Add(card);
            }
        }
		
		// The list holding four cards picks the formation. If the extra card went to list 3, no
		// branch matches and the field keeps f433.
		if( m_UserPosInvenCardList[ 0 ].Count == 4 )
		{
			m_eFormationType	= FormationType.f334;
		}
		else if( m_UserPosInvenCardList[ 1 ].Count == 4 ) 		
		{
			m_eFormationType	= FormationType.f343;
		}
		else if( m_UserPosInvenCardList[ 2 ].Count == 4 ) 		
		{
			m_eFormationType	= FormationType.f433;
		}
		
        Singleton<BattleInfo>.Instance.SetPlayerCards(m_arUserCardList, m_eFormationType);
		Singleton<BattleInfo>.Instance.SetMatchData( 
			eCONTENT.NORMAL
			, eCHAPTER.NORMAL
			, m_Chapter
			, m_Match
			, (eWEATHER)m_Match.match_weather, m_Match.match_background, eWEATHER.NONE );
	}
	
	void CreateRivalCards()
	{
		// Sixteen slots in four groups of four, where the last group is the goalkeeper plus three
		// zeros. A zero id marks an empty slot.
		int[] arChId    = new int[] { 
			m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4
			, m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4
			, m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4 
			, m_Match.match_player_g, 0, 0, 0 
		};
		int[] arCharLevel   = new int[] { 
			m_Match.match_player_f1_lv, m_Match.match_player_f2_lv, m_Match.match_player_f3_lv, m_Match.match_player_f4_lv
			, m_Match.match_player_m1_lv, m_Match.match_player_m2_lv, m_Match.match_player_m3_lv, m_Match.match_player_m4_lv
			, m_Match.match_player_d1_lv, m_Match.match_player_d2_lv, m_Match.match_player_d3_lv, m_Match.match_player_d4_lv 
			, m_Match.match_player_g_lv, 0, 0, 0
		};
		
		// Counts filled slots per group; for example f1 to f3, m1 to m4, d1 to d3 and g filled
		// give 3, 4, 3, 1.
		int[] arCount	= new int[] { 0, 0, 0, 0 };
		for( int i = 0; i < 4; i++ )
		{
			for( int j = 0; j < 4; j++ )
			{
				if( arChId[ i * 4 + j ] != 0) 
				{
					arCount[ i ]++;
				}
			}
		}
		FormationType eFormationType;
		// A full first or second group picks f334 or f343; 3, 4, 3, 1 gives f343.
		if( arCount[ 0 ] == 4 )
		{
			eFormationType	= FormationType.f334;
		}
		else if( arCount[ 1 ] == 4 ) 		
		{
			eFormationType	= FormationType.f343;
		}
		else
		{
			eFormationType	= FormationType.f433;
		}

		// A copy of the group counts with positions 4 to 10 left at zero, spent one per card to
		// walk through the groups.
		int[] arPosCount		= new int[ 11 ];
		arCount.CopyTo( arPosCount, 0 );
		m_arRivalCardList   	= new ArrayList();
		int nPosIdx = 0;
		for( int i = 0; i < arChId.Length; i++ )
		{
			if( arChId[ i ] == 0 )
			{
				continue;
			}
		
            Card card       = new Card();
			InvenCard data  = new InvenCard(Singleton<HandleGenerator>.Instance.Gen(), arChId[i], (ushort)arCharLevel[ i ], 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, false);
		    card.data       = data;
		    if (arChId[i] == m_Match.match_player_ace)
                card.isAce = true;
		    if (arChId[i] == m_Match.match_player_g)
                card.IsGK = true;

			// Spend one slot of the current group, and step to the next once it drops below zero.
			// With 3, 4, 3, 1 the cards get positions 0,0,0,1,1,1,1,2,2,2,3.
			arPosCount[ nPosIdx ]--;
			if( arPosCount[ nPosIdx ] < 0) 
			{
				nPosIdx++;
				arPosCount[ nPosIdx ]--;
			}

		    card.eFormationPos = (eBATTLEPLAY_POSITION)nPosIdx;
		    card.eSkillEffPos = (eSKILL_EFF_POS)nPosIdx;
		    if (card.eSkillEffPos == eSKILL_EFF_POS.MAX)
			    card.eSkillEffPos = eSKILL_EFF_POS.DF;

            m_arRivalCardList.Add(card);
		}
		
		arPosCount							= null;
		
        Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, eFormationType);
	}
}
