/*
 * Shows the deck attached to a match forum post. SetData turns the reply's card list into cards,
 * places them in four rows by formation, and opens the top info panel. Empty slots become
 * placeholder cards whose ID comes from the row's position and the ace card's element, so they can
 * only be built after the ace is known. m_TeamCards, m_CardInfo, m_AceCard and m_eFormationType
 * are filled by SetData and read by the card-building methods, while m_UserCardObjectList holds
 * the created thumbnails so the next SetData can destroy them.
 */
using System.Collections.Generic;

using UnityEngine;

public class MatchForumDeckInfoView : MonoBehaviour {
    /// <summary>
    /// Card width and gap used to center each row; card j sits at firstX + j * 110.
    /// </summary>
    private const float c_fCardItemWidth = 100;
    private const float c_fCardSpace = 10;

	private Card_Preview_Info[] m_CardInfo;
	public Transform m_ParentBack;
	public Transform m_ParentUserCards;
	public Transform m_ParentTopInfo;
	public Transform m_ParentLeftPanel;
	public Transform m_ParentRightPanel;
	public Transform m_ParentCapacity;
	
	public MatchForumListItem m_TopMatchForumItem;
	
	private InvenCard[] m_TeamCards;
	private InvenCard m_AceCard;
	private FormationType m_eFormationType;
	private List<InvenCard>[] m_UserPosInvenCardList = new List<InvenCard>[4];
    private List<GameObject> m_UserCardObjectList = new List<GameObject>();

	void OnDisable()
	{
		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setClose();
		MenuCardThumbBase.ClearPrevMovingThumb();
	}
	
	/// <summary>
	/// team_ace_index packs two values: with n cards, (team_ace_index - 1) % n is the ace slot and
	/// (team_ace_index - 1) / n the formation. E.g. 11 cards and 25 give 24 % 11 = 2 and 24 / 11 =
	/// 2.
	/// </summary>
	public void SetData( SC_Match_BBS_Deck_View msg, BBSData bbs )
	{
		m_TopMatchForumItem.BBSData = bbs;
		
		m_TeamCards = new InvenCard[msg.info.Length];
		m_CardInfo = new Card_Preview_Info[msg.info.Length];
		int aceIndex = ((msg.team_ace_index-1) % msg.info.Length);
		m_eFormationType = (FormationType)( (msg.team_ace_index-1) / msg.info.Length);
		for (int i = 0; i < msg.info.Length; i++) 
		{
			m_TeamCards[i] = GetDummyInvenCard(msg.info[i]);
			// A null here means the slot had no card; its raw info is kept so
			// CreateUserPlayerCards can build a placeholder once m_AceCard is set below.
			if(m_TeamCards[i] == null)
			{
				m_CardInfo[i] = msg.info[i];
			}
		}
		m_AceCard = m_TeamCards[aceIndex];
        SetUserPlayerCardObject();
		
		gameObject.SetActive(true);
		
		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setOpen();
	}
	
	/// <summary>
	/// A card with an id becomes a rival-owned copy with the reply's level, plus, special value and
	/// skin. An empty slot gets null when no position is given, otherwise a placeholder chosen by
	/// position and the ace's element at the ace's level.
	/// </summary>
	InvenCard GetDummyInvenCard( Card_Preview_Info info, eChPosition pos = 0 )
	{
		if( info.id == 0 )
		{
			if( pos == eChPosition.NONE ) return null;

			int cardId = InvenCard.GetIDByPosition( pos, m_AceCard.CharInfo.Ch_Element ); 
			InvenCard card = new InvenCard( 0 , cardId, m_AceCard.Lv, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0);
			card.CardOwner = eINVENCARD_OWN.RIVAL;
			return card;
		}

		InvenCard dummyCard = new InvenCard( 0 , info.id, (ushort)info.level, 0, 0, info.plus, 0, 0, 0, 0, null, null, info.special, 0, 0);
		dummyCard.CardOwner = eINVENCARD_OWN.RIVAL;
		
		// NORMAL leaves the skin unset, BASIC sets the basic skin index, and any other type sets
		// the special one.
		if(info.skin_type == (byte)eINVENCARD_SKIN_TYPE.NORMAL)
		{
			//no skin
		}
		else if(info.skin_type == (byte)eINVENCARD_SKIN_TYPE.BASIC)
		{
			dummyCard.EquipBasicSkinIdx = info.skin_index;
		}
		else
		{
			dummyCard.EquipSpecialSkinIdx = info.skin_index;
		}
		
		return dummyCard;
	}
	
	GameObject CreateCardThumbnail( InvenCard InvenCardData, Transform Parent)
	{
		// The prefab is loaded from Resources on each call.
		GameObject newItem = Instantiate( Resources.Load("Prefab/Main/CardThumb") ) as GameObject;

		newItem.transform.parent = Parent;
		newItem.transform.localScale = Vector3.one;
		newItem.transform.localPosition = Vector3.zero;
		
		// 정보 설정
		MenuCardThumb thumb = newItem.GetComponent<MenuCardThumb>();
		UISprite spr = thumb.SprTexCard.GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(spr, InvenCardData, true);
		thumb.LabelLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), InvenCardData.Lv);

		return newItem;
	}
	
	/// <summary>
	/// Rows start at 3, 3, 3, 1 and the formation adds one to a row, e.g. f343 gives 3, 4, 3, 1 for
	/// 11 cards; any other formation value keeps the 10-slot layout. Cards are taken from
	/// m_TeamCards in order, and row i is position i + 1 for placeholders.
	/// </summary>
	void CreateUserPlayerCards()
	{
		
		int[] cnt = new int[]{ 3,3,3,1 };
		switch( m_eFormationType )
		{
		case FormationType.f334:
			cnt[0] = 4;	break;
		case FormationType.f343:
			cnt[1] = 4;	break;
		case FormationType.f433:
			cnt[2] = 4;	break;
		}
		
		int idx = 0;
		m_UserPosInvenCardList = new List<InvenCard>[4];
		for(int i = 0; i <= 3; ++i)
		{
			m_UserPosInvenCardList[i] = new List<InvenCard>();
			for(int j = 0; j < cnt[i]; ++j)
			{
				if( m_TeamCards[idx] == null )
				{
					m_TeamCards[idx] = GetDummyInvenCard(m_CardInfo[idx], (eChPosition)(i+1));
				}
				m_UserPosInvenCardList[i].Add( m_TeamCards[idx++] );	
			}
		}

		for(int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			// Each row is laid out under its own child named POS_0 to POS_3.
			Transform spot = m_ParentUserCards.Find(string.Format("POS_{0}", i));
			
            float firstX = UIUtil.GetFirstPositionByCenterAlign(0,c_fCardItemWidth, m_UserPosInvenCardList[i].Count, c_fCardSpace);
		
			for(int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				InvenCard info = m_UserPosInvenCardList[i][j];
				bool isAce = (m_AceCard == info);
				GameObject clone = null;
				
				clone  = CreateCardThumbnail(info, spot);
				MenuCardThumbBase cardMenu = clone.GetComponent<MenuCardThumbBase>();
				cardMenu.Init( info, i, j, isAce, false, true, eWEATHER.NONE, true );
				float x = firstX + (j * (c_fCardItemWidth + c_fCardSpace));
				clone.transform.localPosition = Vector3.right * x;
				cardMenu.SetColliderPos( x );
				m_UserCardObjectList.Add( clone );
			}
		}
	}

    /// <summary>
    /// Destroys the previous deck's thumbnails and drops the row lists before building new ones, so
    /// reopening the view does not stack cards.
    /// </summary>
    private void SetUserPlayerCardObject() 
	{
        for (int i = 0; i < m_UserCardObjectList.Count; ++i)
        {
            GameObject cardObject = m_UserCardObjectList[i];
            if(cardObject != null)
            {
                Destroy(cardObject);
            }
        }
        m_UserCardObjectList.Clear();

        for (int i = 0, max1 = m_UserPosInvenCardList.Length; i < max1; ++i)
        {
            if (m_UserPosInvenCardList[i] != null)
            {
                // 개개에 대해 메모리 해제
                m_UserPosInvenCardList[i].Clear();
            }
        }

        // 객체 자체 메모리 해제
        m_UserPosInvenCardList=null;
        CreateUserPlayerCards();
	}

	/// <summary>
	/// Row 3 is the goalkeeper row and uses the DF skill effect position; other rows use their
	/// index. Each card's stats are recalculated.
	/// </summary>
	void SetUserPlayerCards()
	{
		for(int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			for(int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				Card card = new Card();
				card.data = m_UserPosInvenCardList[i][j];
				if(card.data == m_AceCard)
				{
					card.isAce = true;
				}
				
				if(i == 3)
				{
					card.IsGK = true;
				}
				
			    card.eSkillEffPos = (eSKILL_EFF_POS)i;
				if(i == 3)
				{
					card.eSkillEffPos = eSKILL_EFF_POS.DF;
				}

				card.data.CalcGameStats();
			}
		}
	}
    
	void UpdateTeamCapacity( int nTotalCapacity )
	{
		UILabel label = m_ParentCapacity.Find("ValLabel").GetComponent<UILabel>();
		label.text = nTotalCapacity.ToString();
	}
	
	/// <summary>
	/// Destroys the children of each POS_i spot, for i below the parent's child count.
	/// </summary>
	void ClearCardObjects( Transform ParentCards )
	{

		for(int i = 0; i < ParentCards.childCount; ++i)
		{
			Transform spot = ParentCards.Find(string.Format("POS_{0}", i));
			
			foreach( Transform child in spot )
			{
				Destroy(child.gameObject);
			}
		}
	}
}
