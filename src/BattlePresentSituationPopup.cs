/*
 * Shows the battle situation for one side at a time, either the user's team or the rival's. For
 * each formation line it shows an item per card with that card's rank in action order. It also
 * fills action-order thumbnails, skill-cooldown bars and a total team power figure.
 * CreateTeamInfoItems builds the per-line item arrays for both players, and the refresh code
 * indexes those arrays by line, so they must exist before ShowedUser is assigned or FixedUpdate
 * runs. Assigning ShowedUser switches the visible team and refreshes at once. FixedUpdate re-sorts
 * and refreshes on every fixed step, and it also re-runs the line-move setup whenever the shown
 * user's position changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePresentSituationPopup : MonoBehaviour
{
	// ================================================================================================
	// 인스펙터
	// ================================================================================================

    private const float c_fItemSpace = 110f;

	public GameObject PrefabPresentSituation;

	public GameObject UserTeamInfoObject;
	public GameObject RivalTeamInfoObject;
	/// <summary>
	/// Five action-order slots. UpdateActionSpeedInfo loops over this array's Length, so the slot
	/// count is whatever the inspector assigns. Slots past the end of ActionSpeedList are hidden.
	/// </summary>
	public GameObject[] arActionSpeedObject = new GameObject[5];
	/// <summary>
	/// Seven cooldown slots, filled in SkillCoolTimeList order and hidden past its end.
	/// </summary>
	public GameObject[] arSkillCoolTimeObject = new GameObject[7];
	public UICheckbox CheckBoxUserTeam;
	public UICheckbox CheckBoxRivalTeam;
	public UILabel LabelCapacity;
	public UISprite SprCapacity;

	/// <summary>
	/// One parent transform per formation line. Line index 0..3 is cast to eBATTLEPLAY_POSITION
	/// throughout.
	/// </summary>
	public Transform[] arUserTeamInfoTransform = new Transform[4];
    /// <summary>
    /// One Transform[] per line, added in line order by CreateTeamInfoItem. The list index
    /// therefore equals the line index, and each array's length equals that line's card count when
    /// the items were built.
    /// </summary>
    public List<Transform[]> arUserTeamInfoItemList = new List<Transform[]>();
    public Transform[] arRivalTeamInfoTransform = new Transform[4];
    public List<Transform[]> arRivalTeamInfoItemList = new List<Transform[]>();

    /// <summary>
    /// ShowedUser's cards in action order, rebuilt on every refresh. A card's position here becomes
    /// the rank shown on its team item through GetSortIndex.
    /// </summary>
    public List<Card> ActionSpeedList = new List<Card>();
    /// <summary>
    /// ShowedUser's cards whose skill gauge is still charging, ordered so the one with the least
    /// remaining is first.
    /// </summary>
    public List<Card> SkillCoolTimeList = new List<Card>();

    // ================================================================================================
    // 프로퍼티
    // ================================================================================================

    public User ShowedUser { get { return m_ShowedUser; } 
        // The setter refreshes every time it is assigned, even with the same user. The radio
        // handlers return early when the user is unchanged to skip that work.
        set { m_ShowedUser = value; ChangePresentSituationUser(); } }
    private User m_ShowedUser;
    /// <summary>
    /// Last position seen for ShowedUser. FixedUpdate compares it with the live position to detect
    /// a line move.
    /// </summary>
    private eBATTLEPLAY_POSITION m_CurPosition = 0;

	//--------------------------------------------------------------------------------------------------
	//	유니티 함수
	//--------------------------------------------------------------------------------------------------
    private void Awake()
    {
        // Assigning through the property runs ChangePresentSituationUser, which switches the team
        // object and refreshes the items.
        ShowedUser = Singleton<BattleInfo>.Instance.UserPlayer;
        m_CurPosition = ShowedUser.m_CurrentPosition;

		CheckBoxUserTeam.onStateChange = UserTeamRadioStateChange;
		CheckBoxRivalTeam.onStateChange = RivalTeamRadioStateChange;

        // Starts on the user tab, which matches the ShowedUser assigned above.
        CheckBoxUserTeam.isChecked = true;
        CheckBoxRivalTeam.isChecked = false;
    }

    private void OnDisable()
    {
        // Unregisters from the back-button manager; OnEnable registers it again.
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Resets the popup to the user's team and the user tab, whichever side was shown before.
    /// </summary>
    public void InitPresentSituationPopup()
    {
        ShowedUser = Singleton<BattleInfo>.Instance.UserPlayer;

        CheckBoxUserTeam.isChecked = true;
        CheckBoxRivalTeam.isChecked = false;
    }

    /// <summary>
    /// Rebuilds the items for both sides. This must run before any refresh, because the refresh
    /// reads the item list by line index.
    /// </summary>
    public void CreateTeamInfoItems()
    {
        CreateTeamInfoItem(Singleton<BattleInfo>.Instance.UserPlayer, arUserTeamInfoTransform, arUserTeamInfoItemList);
        CreateTeamInfoItem(Singleton<BattleInfo>.Instance.RivalPlayer, arRivalTeamInfoTransform, arRivalTeamInfoItemList);
    }

    public void CreateTeamInfoItem(User player, Transform[] arTeamInfoTransform, List<Transform[]> arTeamInfoItemList)
    {
        // The list is cleared and the old children destroyed, so calling this again rebuilds each
        // line without duplicates. Unity's Destroy takes effect at the end of the frame, so
        // iterating the children while destroying them is fine.
        arTeamInfoItemList.Clear();

        // 각 라인 별 아이템 삭제
        foreach (Transform trans in arTeamInfoTransform)
        {
            foreach (Transform trans2 in trans)
            {
                Destroy(trans2.gameObject);
            }
        }

        int nIndex = 0;
        for (int itrLine = 0; itrLine < 4; ++itrLine)
        {
            // 정렬을 위한 기본 포지션값 설정
            int nCountInLine = player.GetFormationCardCont((eBATTLEPLAY_POSITION)itrLine);

	        // Items are spaced c_fItemSpace apart starting from fFirstPos. For example, the third
	        // item (itrCard 2) sits at fFirstPos + 220.
	        float fFirstPos = UIUtil.GetFirstPositionByCenterAlign(0, c_fItemSpace, nCountInLine);

            // A line with zero cards still adds an empty array, so the list index stays aligned
            // with the line index.
            Transform[] arItem = new Transform[nCountInLine];
            arTeamInfoItemList.Add(arItem);

            // 인원수 만큼 생성
            for (int itrCard = 0; itrCard < nCountInLine; ++itrCard)
            {
                // NGUITools.AddChild instantiates the prefab under this line's transform.
                var obj = NGUITools.AddChild(arTeamInfoTransform[itrLine].gameObject, PrefabPresentSituation);
                obj.transform.localPosition = Vector3.right * (fFirstPos + c_fItemSpace * itrCard);

                Card card = player.GetCard(nIndex);
                obj.GetComponent<CBattlePresentSituationItem>().CardInfo = card;

                arItem[itrCard] = obj.transform;
                ++nIndex;
            }
        }
    }

    private void OnEnable()
    {
        // Resyncs the stored position so that a move made while the popup was hidden does not fire
        // a line-move setup on the next fixed step. The popup also registers for the back button
        // here.
        m_CurPosition = ShowedUser.m_CurrentPosition;
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void FixedUpdate()
    {
        // A position change re-runs the items' line-move setup and then records the new position,
        // so it fires once per move.
        if (m_CurPosition != ShowedUser.m_CurrentPosition)
        {
            InitTeamInfoByLineMove();
            m_CurPosition = ShowedUser.m_CurrentPosition;
        }

        // Runs on every fixed step, so the lists and labels follow the battle live.
        UpdatePresentSituation();
    }

    private void ChangePresentSituationUser()
    {
		// Reference equality with BattleInfo's user player decides which team object is visible.
		bool bUser = (ShowedUser == Singleton<BattleInfo>.Instance.UserPlayer);
		UserTeamInfoObject.SetActive(bUser);
		RivalTeamInfoObject.SetActive(!bUser);
		// Records the position so the next FixedUpdate does not treat the user switch as a line
		// move.
		m_CurPosition = ShowedUser.m_CurrentPosition;

        InitTeamInfoByLineMove();
        UpdatePresentSituation();
    }

    //--------------------------------------------------------------------------------------------------
    //	갱신
    //--------------------------------------------------------------------------------------------------

    public void UpdatePresentSituation()
    {
        // The sorts must come before the updates, because UpdateTeamInfo reads ranks from
        // ActionSpeedList.
        SortActionSpeedList();
        SortSkillCoolTimeList();

        UpdateActionSpeedInfo();
        UpdateSkillCoolTimeInfo();
        UpdateTeamInfo();
    }

    private Transform[] GetTeamInfoTransform(User player)
    {
        // Picks a side by the runtime type Player rather than by comparing with
        // BattleInfo.UserPlayer. GetTeamInfoItemList uses the same test.
        if (player is Player)
        {
            return arUserTeamInfoTransform;
        }
        else 
        {
            return arRivalTeamInfoTransform;
        }
    }

    private List<Transform[]> GetTeamInfoItemList(User player)
    {
        if (player is Player)
        {
            return arUserTeamInfoItemList;
        }
        else 
        {
            return arRivalTeamInfoItemList;
        }
    }

    //--------------------------------------------------------------------------------------------------
    //	ATB 순 정렬
    //--------------------------------------------------------------------------------------------------
    private void SortActionSpeedList()
    {
        ActionSpeedList.Clear();

        // If the manager or its list is missing, ActionSpeedList stays empty. All action slots are
        // then hidden, and every team item gets rank 0 because GetSortIndex returns -1.
        if (CardPanelManager.Instance == null || CardPanelManager.Instance.m_ActionOrderList == null)
        {
            return;
        }

        foreach (Card card in CardPanelManager.Instance.m_ActionOrderList)
        {
            if (card.m_OwnUser == ShowedUser)
                ActionSpeedList.Add(card);
        }

        ActionSpeedList.Sort(SortByATB);
    }

    private void SortSkillCoolTimeList()
    {
        SkillCoolTimeList.Clear();

        foreach (Card card in ShowedUser.m_CardList)
        {
            // Skips cards with no skill gauge (max 0) and cards whose gauge is already valid, so
            // only charging cards are listed.
            if (card.MaxSkillATB == 0)
            { continue; }
            if (card.IsValidSkillATB())
            { continue; }

            SkillCoolTimeList.Add(card);
        }

        SkillCoolTimeList.Sort(SortByCoolTime);
    }

    private void UpdateActionSpeedInfo()
    {
        // 0~4 인덱스가 기물 순서 정보 창에 해당
        for (int i = 0; i < arActionSpeedObject.Length; ++i)
        {
            GameObject obj = arActionSpeedObject[i];
            // With three listed cards, slots 0 to 2 show thumbnails and slots 3 and 4 are hidden.
            if (i >= ActionSpeedList.Count)
            {
                obj.SetActive(false);
            }
            else
            {
                obj.SetActive(true);
                Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(obj.transform.Find("SprThumbnail").GetComponent<UISprite>(), ActionSpeedList[i].data);
            }
        }
    }

    private void UpdateSkillCoolTimeInfo()
    {
    	UILabel lbCool = null;
    	UILabel lbCoolType = null;

        // 0~6 인덱스가 기물 BAR 창에 해당
        for (int i = 0; i < arSkillCoolTimeObject.Length; ++i)
        {
            GameObject obj = arSkillCoolTimeObject[i];
            if (i >= SkillCoolTimeList.Count)
            {
                obj.SetActive(false);
            }
            else
            {
                Card card = SkillCoolTimeList[i];
                if (card.MaxSkillATB == 0)
                {
                    obj.SetActive(false);
                }
                else
                {
                    obj.SetActive(true);

                    Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(obj.transform.Find("SprThumbnail").GetComponent<UISprite>(), card.data);

                	lbCool = obj.transform.Find("LabelTime").GetComponent<UILabel>();
                	lbCoolType = obj.transform.Find("LabelTimeType").GetComponent<UILabel>();

                	// at is passed by ref to GetCoolTimeString, and whatever it holds afterwards
                	// becomes the time-type label.
                	string at = string.Empty;
                	lbCool.text = BattlePlayManager.Instance.GetCoolTimeString(card.SkillATB, card.MaxSkillATB, ref at).ToString();
                	lbCoolType.text = at;
                }
            }
        }
    }

    private void UpdateTeamInfo()
    {
        int nPower = 0;
	    int nIndex = 0;

	    // Walks lines and cards in the same order as CreateTeamInfoItem, so arItems[itrCard]
	    // belongs to GetCard(nIndex).
	    eBATTLEPLAY_POSITION userPosition = ShowedUser.m_CurrentPosition;
	    for (int itrLine = 0; itrLine < 4; ++itrLine)
	    {
	        int nCountInLine = ShowedUser.GetFormationCardCont((eBATTLEPLAY_POSITION)itrLine);

	        eBATTLEPLAY_POSITION curLine = (eBATTLEPLAY_POSITION)itrLine;
	        // The same-line flag tells each item whether its line matches the user's current
	        // position (see IsSameLine).
	        var bSameLine = IsSameLine(userPosition, curLine);

	        var arItems = GetTeamInfoItemList(ShowedUser)[itrLine];
            for (int itrCard = 0; itrCard < nCountInLine; ++itrCard)
            {
	        	Card card = ShowedUser.GetCard(nIndex);
        		var obj = arItems[itrCard];
	        	// A card found in ActionSpeedList gets a 1-based rank; a card not found gets -1 +
	        	// 1 = 0.
	        	int nSortIndex = GetSortIndex(card);
                obj.GetComponent<CBattlePresentSituationItem>().UpdateItemInfo(bSameLine, nSortIndex + 1);

		        ++nIndex;

		        // 전투력 계산
				Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(card.data.CharInfo.Ch_Number);
				// Power adds only cards whose character record is found and whose ID does not
				// count as an extra card.
				if (character != null && !InvenCard.IsExtraCardID(character.Ch_ID, character.Ch_Position, character.Ch_Element))
				{
					nPower += UIUtil.GetCardCapacity(card.data);
				}
            }
        }

        // The summed power goes to the label, and the capacity sprite is chosen from the same
        // value.
        LabelCapacity.text = nPower.ToString();
        Singleton<ResourceManager>.Instance.SetSprTeamCapacity(SprCapacity, nPower);
    }

    // 라인 이동시 갱신
    private void InitTeamInfoByLineMove()
    {
	    // Makes the same walk as UpdateTeamInfo but calls the item's line-move setup instead, with
	    // no power sum. It runs on a user switch and when the position changes.
	    int nIndex = 0;

	    eBATTLEPLAY_POSITION userPosition = ShowedUser.m_CurrentPosition;
	    for (int itrLine = 0; itrLine < 4; ++itrLine)
	    {
	        int nCountInLine = ShowedUser.GetFormationCardCont((eBATTLEPLAY_POSITION)itrLine);

	        eBATTLEPLAY_POSITION curLine = (eBATTLEPLAY_POSITION)itrLine;
	        var bSameLine = IsSameLine(userPosition, curLine);

	        var arItems = GetTeamInfoItemList(ShowedUser)[itrLine];
            for (int itrCard = 0; itrCard < nCountInLine; ++itrCard)
            {
	        	Card card = ShowedUser.GetCard(nIndex);
        		var obj = arItems[itrCard];
	        	int nSortIndex = GetSortIndex(card);
                obj.GetComponent<CBattlePresentSituationItem>().InitTeamInfoByLineMove(bSameLine, nSortIndex + 1);
		        ++nIndex;
            }
        }
    }

    private bool IsSameLine(eBATTLEPLAY_POSITION UserPosition, eBATTLEPLAY_POSITION CardPosition)
    {
        if (UserPosition == CardPosition)
        { return true; }
        // A user on POS_DF also counts the POS_GK line as its own. For example, a DF position
        // marks both the DF and GK items as same-line.
        if (UserPosition == eBATTLEPLAY_POSITION.POS_DF && CardPosition == eBATTLEPLAY_POSITION.POS_GK)
        { return true; }
        return false;
    }

    // 카드패널 정렬 기준
    private int SortByATB(Card A, Card B)
    {
        // Order: line-push cards first, dead cards last, then higher ATB first. Ties where either
        // card is at max ATB are passed to CardPanelManager. Other ties fall back to each card's
        // index in the action order list. Example: ATB 80 against 60 returns -1, putting the 80
        // card first.
        if (A.LinePush && B.LinePush)
        { return 0; }
        if (A.LinePush)
        { return -1; }
        if (B.LinePush)
        { return 1; }

        if (A.IsDie() && B.IsDie())
        { return 0; }
        if (A.IsDie())
        { return 1; }
        if (B.IsDie())
        { return -1; }

        if (A.ATB > B.ATB)
        { return -1; }
        if (B.ATB > A.ATB)
        { return 1; }
        if (A.IsMaxATB() || B.IsMaxATB())
        {
            return CardPanelManager.Instance.SortActionOrderList(A, B);
        }

        // A card missing from the action order list gets 100, which sorts it after any card listed
        // at a lower index.
        int nIndexA = GetCardPanelSortIndex(A);
        int nIndexB = GetCardPanelSortIndex(B);
        if (nIndexA == nIndexB)
        { return 0; }
        else if (nIndexA < nIndexB)
        { return -1; }
        else if (nIndexB < nIndexA)
        { return 1; }

        return 0;
    }

    private int GetCardPanelSortIndex(Card CardInfo)
    {
        for (int i = 0; i < CardPanelManager.Instance.m_ActionOrderList.Count; ++i)
        {
            if (CardInfo == CardPanelManager.Instance.m_ActionOrderList[i])
            { return i; }
        }
        // Value used for a card that is not in the action order list.
        return 100;
    }

    // 기물 BAR 정렬 기준
    private int SortByCoolTime(Card A, Card B)
    {
        // Remaining charge is max minus current. Example: max 100, current 70 gives 30; max 100,
        // current 40 gives 60; so the first card sorts ahead.
        int nCoolDownATBValueA = A.MaxSkillATB - A.SkillATB;
        int nCoolDownATBValueB = B.MaxSkillATB - B.SkillATB;

        if (A.MaxSkillATB == 0 && B.MaxSkillATB == 0)
        {
            return 1;
        }
        // Cards with no skill gauge go after those that have one.
        if (A.MaxSkillATB == 0)
        {
            return 1;
        }
        if (B.MaxSkillATB == 0)
        {
            return -1;
        }

        if (nCoolDownATBValueA < nCoolDownATBValueB)
        { return -1; }
        else if (nCoolDownATBValueA > nCoolDownATBValueB)
        { return 1; }
        return 0;
    }

    // 순서 인덱스
    private int GetSortIndex(Card CardInfo)
    {
        // Linear search by reference. The index is the card's position in action order, or -1 when
        // absent.
        for (int i = 0; i < ActionSpeedList.Count; ++i)
        {
            if (ActionSpeedList[i] == CardInfo)
            { return i; }
        }
        // 못찾음
        return -1;
    }

	private void UserTeamRadioStateChange(bool state)
	{
        // NGUI calls this on both check and uncheck. Only the check acts, and it returns early if
        // this side is already shown, which avoids the setter's refresh.
        if (!state) { return; }
		if (ShowedUser == Singleton<BattleInfo>.Instance.UserPlayer)
		{ return; }
		ShowedUser = Singleton<BattleInfo>.Instance.UserPlayer;
	}

	private void RivalTeamRadioStateChange(bool state)
	{
        if (!state) { return; }
		if (ShowedUser == Singleton<BattleInfo>.Instance.RivalPlayer)
		{ return; }
		ShowedUser = Singleton<BattleInfo>.Instance.RivalPlayer;
	}

    /// <summary>
    /// 닫기 버튼 클릭
    /// </summary>
    private void CloseBtnClick()
    {
 		// Closing goes through PopupPanelManager's team-info popup rather than deactivating this
 		// object directly.
 		PopupPanelManager.Instance.m_CTeamInfo.ShowPopup(false);
    }

    //--------------------------------------------------------------------------------------------------
    //	앱 뒤로가기 버튼 처리
    //--------------------------------------------------------------------------------------------------
    public void AppBackButtonClick()
    {
        // The device back button closes the popup the same way the close button does.
        CloseBtnClick();
    }
}
