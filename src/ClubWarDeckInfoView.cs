/*
 * Shows a club PvP player's eleven-card lineup. SetData maps the player's slot ids onto the
 * supplied deck, picks the ace, fills empty slots with generated extras and derives the formation
 * from slot 10's position. SetUserPlayerCardObject then destroys the old thumbnails, regroups the
 * cards into four ranks and lays them out under POS_0 to POS_3. It also updates the capacity
 * display and the user or rival background. Both lists are rebuilt on every SetData, so one view
 * can show different players in turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubWarDeckInfoView : MonoBehaviour
{
    /// <summary>
    /// Width plus spacing gives the 110-unit step used to place cards within a rank.
    /// </summary>
    private const float c_fCardItemWidth = 100.0f;
    private const float c_fCardSpace = 10.0f;

    public Transform m_ParentBack;
    public Transform m_ParentUserCards;
	public Transform m_ParentTopInfo;
    public Transform m_ParentLeftPanel;
    public Transform m_ParentRightPanel;
	public Transform m_ParentCapacity;

    private InvenCard[] m_TeamCards;
    private InvenCard m_AceCard;
    private ePLAYER m_PlayerType;
    private FormationType m_eFormationType;
    /// <summary>
    /// Four ranks of cards; it starts as four null lists, which is why SetUserPlayerCardObject
    /// checks each entry before clearing it.
    /// </summary>
    private List<InvenCard>[] m_UserPosInvenCardList = new List<InvenCard>[4];
    /// <summary>
    /// Every thumbnail spawned by CreateUserPlayerCards, kept so the next SetData can destroy it.
    /// </summary>
    private List<GameObject> m_UserCardObjectList = new List<GameObject>();

    private void OnDisable()
    {
        // Closes the top info panel and resets MenuCardThumbBase's previously moving thumb
        // whenever the view is hidden.
        m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setClose();
        MenuCardThumbBase.ClearPrevMovingThumb();
    }

    public void SetData(Club_Pvp_MatchInfo info, Club_Pvp_Matching_Player player, List<Card_Pvp> deck)
    {
        // camp_sort 0 marks the user's side; any other value is treated as the rival.
        m_PlayerType = player.camp_sort == 0 ? ePLAYER.PLAYER_USER : ePLAYER.PLAYER_RIVAL;
        m_TeamCards = new InvenCard[player.pos_sid.Length];
        // Indexes the deck by inven_sid; a repeated sid keeps the last card.
        Dictionary<int, InvenCard> dic = new Dictionary<int, InvenCard>();
        // Stays 0 when no card matches ace_player_id, so slot 0, or else the first filled slot,
        // then becomes the ace.
        int AceCardIndex = 0;
        for (int i = 0; i < deck.Count; i++)
        {
            Card_Pvp deck_card = deck[i];
            dic[deck_card.inven_sid] = new InvenCard(ref deck_card, player.camp_sort == 0 ? eINVENCARD_OWN.USER : eINVENCARD_OWN.RIVAL);
        }

        // pos_sid holds one inventory id per slot; an id not found in the deck leaves a null slot,
        // to be filled below.
        for (int i = 0; i < player.pos_sid.Length; i++)
        {
            if (dic.ContainsKey(player.pos_sid[i]))
            {
                m_TeamCards[i] = dic[player.pos_sid[i]];
                if (player.ace_player_id == m_TeamCards[i].CharInfo.Ch_ID)
                    AceCardIndex = i;
            }
            else
                m_TeamCards[i] = null;
        }
        m_AceCard = m_TeamCards[AceCardIndex];
        // If the ace slot is empty, the first non-null slot becomes the ace. At least one slot
        // must resolve, because the fill loop reads the ace's level and element.
        for (int i = 0; m_AceCard == null && i < m_TeamCards.Length; i++)
            m_AceCard = m_TeamCards[i];

        eChPosition position = eChPosition.NONE;
        int group = 0;
        // Fills empty slots 0 to 10, so pos_sid needs at least 11 entries. position steps one enum
        // value past NONE at i = 0, 3, 6 and 9: slots 0-2 get NONE+1, 3-5 get NONE+2, 6-8 get
        // NONE+3 and 9 gets NONE+4, while slot 10 is always created as MF.
        for (int i = 0; i < 11; i++)
        {
            group = i % 3;
            if (group == 0)
                position += 1;

            if (m_TeamCards[i] == null || m_TeamCards[i].CharInfo == null || m_TeamCards[i].CharInfo.Ch_ID == 0)
            {
                m_TeamCards[i] = TeamFormationManager.Instance.CreateExceptitonExtra(i == 10 ? eChPosition.MF : position, m_AceCard.Lv, m_AceCard.CharInfo.Ch_Elements[0]);
            }
        }

        // Slot 10's position decides which rank gets a fourth card: FW gives f334, DF gives f433,
        // and MF or anything else gives f343.
        switch (m_TeamCards[10].CharInfo.Ch_Position)
        {
            case eChPosition.FW: m_eFormationType = FormationType.f334; break;
            case eChPosition.MF: m_eFormationType = FormationType.f343; break;
            case eChPosition.DF: m_eFormationType = FormationType.f433; break;
            default: m_eFormationType = FormationType.f343; break;
        }
        SetUserPlayerCardObject();

        gameObject.SetActive(true);
		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setOpen();
    }

    GameObject CreateCardThumbnail(InvenCard InvenCardData, Transform Parent)
    {
        // Loads the prefab from Resources on each call and parents it at unit scale and the
        // origin; the caller positions it afterwards.
        GameObject ObjThumbnail = Instantiate(Resources.Load("Prefab/Main/CardThumb")) as GameObject;
        ObjThumbnail.transform.parent = Parent;
        ObjThumbnail.transform.localScale = Vector3.one;
        ObjThumbnail.transform.localPosition = Vector3.zero;
        MenuCardThumb CardThumb = ObjThumbnail.GetComponent<MenuCardThumb>();
        UISprite ImgTexture = CardThumb.SprTexCard.GetComponent<UISprite>();
        ResourceManager.Instance.SetCharThumbnailImgSpr(ImgTexture, InvenCardData);
        CardThumb.LabelLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), InvenCardData.Lv);

        return ObjThumbnail;
    }

    void CreateUserPlayerCards()
    {
        // Cards per rank: three in ranks 0-2 and one in rank 3, after which the formation raises
        // one of ranks 0-2 to four.
        int[] rankCount = { 3, 3, 3, 1 };
        switch (m_eFormationType)
        {
            case FormationType.f334: rankCount[0] = 4; break;
            case FormationType.f343: rankCount[1] = 4; break;
            case FormationType.f433: rankCount[2] = 4; break;
        }

        int cardIndex = 0;
        m_UserPosInvenCardList = new List<InvenCard>[4];
        // Ranks 0-2 take slots in order and rank 3 takes the next one, so slots 0 to 9 are used; a
        // fourth card in a rank (j == 3) is always the last slot. For f343: rank 0 gets 0,1,2;
        // rank 1 gets 3,4,5 plus the last slot; rank 2 gets 6,7,8; rank 3 gets 9.
        for (int i = 0; i <= 3; i++)
        {
            m_UserPosInvenCardList[i] = new List<InvenCard>();
            for (int j = 0; j < rankCount[i]; j++)
            {
                if (j == 3)
                {
                    m_UserPosInvenCardList[i].Add(m_TeamCards[m_TeamCards.Length - 1]);
                }
                else
                {
                    m_UserPosInvenCardList[i].Add(m_TeamCards[cardIndex++]);
                }
            }
        }

        for (int i = 0; i < m_UserPosInvenCardList.Length; i++)
        {
            Transform BaseTrs = m_ParentUserCards.Find(string.Format("POS_{0}", i));
            // posx is the first card's x from UIUtil for this rank's card count; each later card
            // sits 110 units further right.
            float posx = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fCardItemWidth, m_UserPosInvenCardList[i].Count, c_fCardSpace);
            for (int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
            {
                InvenCard card = m_UserPosInvenCardList[i][j];
                // The ace is matched by reference, so only the exact InvenCard picked in SetData
                // is flagged.
                bool bIsAce = m_AceCard == card;
                GameObject LocalTrs = null;
                LocalTrs = CreateCardThumbnail(card, BaseTrs);

                MenuCardThumbBase CardThumb = LocalTrs.GetComponent<MenuCardThumbBase>();
                CardThumb.Init(card, i, j, bIsAce, false, true, ClubManager.Instance.EnemyWeather);

                float distX = posx + j * 110.0f;
                LocalTrs.transform.localPosition = Vector3.right * distX;
                CardThumb.SetColliderPos(distX);
                m_UserCardObjectList.Add(LocalTrs);
            }
        }
    }

    void SetUserPlayerCardObject()
    {
        // Destroys the previous lineup's thumbnails; null entries are skipped.
        for (int i = 0; i < m_UserCardObjectList.Count; i++)
        {
            GameObject obj = m_UserCardObjectList[i];
            if (obj != null)
            {
                Destroy(obj);
            }
        }

        m_UserCardObjectList.Clear();


        for (int i = 0; i < m_UserPosInvenCardList.Length; i++)
        {
            if (m_UserPosInvenCardList[i] != null)
            {
                m_UserPosInvenCardList[i].Clear();
            }
        }
        // CreateUserPlayerCards allocates a fresh array, and SetTeamRank reads it, so that call
        // must come first.
        m_UserPosInvenCardList = null;

        CreateUserPlayerCards();

        SetTeamRank(true, m_UserPosInvenCardList);

        UpdateBackGround(m_PlayerType);
    }

    /// <summary>
    /// Wraps each lineup entry in a Card and recalculates the InvenCard's game stats. The rank
    /// index becomes the skill effect position, except rank 3, which is flagged as goalkeeper and
    /// uses DF.
    /// </summary>
    void SetUserPlayerCards()
    {
        for (int i = 0; i < m_UserPosInvenCardList.Length; i++)
        {
            for (int j = 0; j < m_UserPosInvenCardList[i].Count; j++)
            {
                Card card = new Card();
                card.data = m_UserPosInvenCardList[i][j];

                if (card.data == m_AceCard)
                {
                    card.isAce = true;
                }


                if (i == 3)
                {
                    card.IsGK = true;
                }

                card.eSkillEffPos = (eSKILL_EFF_POS)i;
                if (i == 3)
                {
                    card.eSkillEffPos = eSKILL_EFF_POS.DF;
                }

                card.data.CalcGameStats();
            }
        }
    }

    void UpdateTeamCapacity(int nTotalCapacity)
    {
        UILabel powerLabel = m_ParentCapacity.Find("ValLabel").GetComponent<UILabel>();
        powerLabel.text = nTotalCapacity.ToString();
    }

    void ClearCardObjects(Transform ParentCards)
    {
        // Expects one child per index, named POS_0 upward, and destroys every thumbnail under each
        // one.
        for (int i = 0; i < ParentCards.childCount; i++)
        {
            Transform BaseTrs = ParentCards.Find(string.Format("POS_{0}", i));
            foreach (Transform child in BaseTrs)
            {
                Destroy(child.gameObject);
            }
        }
    }

    void SetTeamRank(bool bUserTeam, List<InvenCard>[] InvenCardList)
    {
        // The capacity is computed from the four ranks and drives both the icon sprite and the
        // numeric label.
        int TotalCapacity = TeamFormationManager.Instance.GetTeamCapacity(InvenCardList);
        var icon = m_ParentTopInfo.Find("TeamCapacity").Find("CapacityIcon").GetComponent<UISprite>();
        icon.gameObject.SetActive(true);
        ResourceManager.Instance.SetSprTeamCapacity(m_ParentTopInfo.Find("TeamCapacity").Find("CapacityIcon").GetComponent<UISprite>(), TotalCapacity);
        UpdateTeamCapacity(TotalCapacity);
    }

    void UpdateBackGround(ePLAYER player)
    {
        // Both grounds are hidden first, so a player value that is neither user nor rival shows no
        // ground.
        Transform TargetGround = m_ParentBack.Find("BG");
        TargetGround.Find("GroundUser").gameObject.SetActive(false);
        TargetGround.Find("GroundRival").gameObject.SetActive(false);

        if (player == ePLAYER.PLAYER_USER)
        {
            TargetGround.Find("GroundUser").gameObject.SetActive(true);
        }
        else if (player == ePLAYER.PLAYER_RIVAL)
        {
            TargetGround.Find("GroundRival").gameObject.SetActive(true);
        }
    }

}
