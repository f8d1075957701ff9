/*
 * Runs a screen for editing five team formations. Under m_Grid, each team is a child object named
 * "1" to "5", and each slot inside it is a child named by position plus index, such as "FW0".
 * TeamIdx holds the shown team and keeps TeamFormationManager in step with it. OnEnable loads all
 * five teams into their slot widgets and hooks the card list callbacks. Clicking a list card
 * focuses the slots it can afford, and clicking a focused slot places the card through
 * SetCardInFormation, which writes to the TeamFormation and refreshes cost, capacity and chain
 * icons. Edited team numbers build up in a set, which is saved when the shown team changes or the
 * component is disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class FormationTap : MonoBehaviour
{
    public UIGrid m_Grid;
    public List<UISprite> m_TeamIdxSpots;  // 선수 11명 중에 현재 캐릭터 표시를 위한 tiny spot 객체 설정 링크
    public List<GameObject> m_TeamObjList;    // 11명을 Set으로 묶은 단위 객체들 설정링크

    public MainArrowIcon m_LeftArrow;
    public MainArrowIcon m_RightArrow;

    public CardListUI m_CardListUI;
    public CardManagePopupUI m_CardManagePopupUI;

    public UILabel m_CurCostLabel;
    public UILabel m_MaxCostLabel;

    public GameObject m_MainTeamOnObj;

    public UISprite m_SprTeamCapacity;
    public UILabel m_TeamCapacityLabel;
    public GameObject m_TeamCapacityQuestionObj;

    public TeamRankInfoPopup m_TeamRankInfoPopup;
    public TeamCapacityPopup m_TeamCapacityPopup;

    public MsgBoxSelectMainTeam m_SelectMainTeamPopup;


    /// <summary>
    /// Holds the 1-based numbers of teams edited since the last save. Because it is a set, many
    /// edits to one team still save that team only once.
    /// </summary>
    HashSet<int> m_ModifiedTeamIdxs = new HashSet<int>();

    sbyte m_TeamIdx;
    /// <summary>
    /// The 1-based number of the shown team, from 1 to 5. The setter acts only when the value
    /// changes. Because m_TeamIdx starts at 0, the first assignment in Start always runs the
    /// setter.
    /// </summary>
    sbyte TeamIdx
    {
        get { return m_TeamIdx; }
        set
        {
            if (m_TeamIdx != value)
            {
                // This runs before m_CurFormationObj is replaced, so it clears the focus of the
                // team being left rather than the new one.
                FormationFocusOff();

                // The loop counts from 1 so that spot i-1 lights up exactly when team i is shown.
                for (int i = 1; i <= m_TeamIdxSpots.Count; ++i)     // 스팟 활성 - 몇번째 팀인지 보여주는 텍스쳐
                {
                    m_TeamIdxSpots[i - 1].gameObject.SetActive(i == value);
                }
                m_TeamIdx = value;
                // The manager is updated before OnAfterTeamChanged runs, because that method reads
                // CurTeamIdx and CurTeamFormation from the manager.
                Singleton<TeamFormationManager>.Instance.CurTeamIdx = value;
                m_CurFormationObj = GetFormationObj(value);

                OnAfterTeamChanged();
            }
        }
    }
    /// <summary>
    /// The team object of the shown team. Focus, ace and deploy calls fall back to it when they are
    /// given no formation object.
    /// </summary>
    GameObject m_CurFormationObj;
    
    /// <summary>
    /// Set in Start and cleared in OnDestroy.
    /// </summary>
    public static FormationTap Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Set when the application quits, so that OnDisable skips saving and UI teardown while the app
    /// shuts down.
    /// </summary>
    bool m_IsShuttingDown;


    void OnDestroy()
    {
        Instance = null;
    }
    
    void Start()
    {
        Instance = this;

        // 배경처리
        for (int i = m_TeamObjList.Count; i > 0; --i)
        {
            // Walks the list from its end and hides every team object past the fifth, stopping at
            // the first index of 5 or less. For example, with 7 entries, entries 7 and 6 are
            // hidden.
            if (i > 5)
                m_TeamObjList[i - 1].gameObject.SetActive(false);
            else
                break;
        }

        transform.GetComponentInChildren<UIDraggablePanel>().onDragFinished = OnDragFinished;

        // Restores the team that the manager last had selected.
        TeamIdx = Singleton<TeamFormationManager>.Instance.CurTeamIdx;

        // m_TeamObjList is 0-based, so team n sits at index n-1.
        m_Grid.SetFocus(m_TeamObjList[TeamIdx - 1]);
    }

    /// <summary>
    /// Fills the slot widgets of all five teams, not just the shown one. Each team is given its own
    /// formation object.
    /// </summary>
    public void Load()
    {
        for (int i = 1; i <= 5; ++i)
        {
            TeamFormation formInfo = Singleton<TeamFormationManager>.Instance.GetFormation(i);
            LoadTeam(formInfo);
        }
    }

    /// <summary>
    /// The ace is marked only after the four field positions are filled. This order matters because
    /// IsAce forces itself off on an empty slot, and assigning CardInfo clears the ace mark.
    /// Passing isByPlayer false to SetAce changes only the mark, leaves the formation data as it is
    /// and marks nothing as modified.
    /// </summary>
    private void LoadTeam(TeamFormation formInfo)
    {
        LoadPos(formInfo, eChPosition.FW);
        LoadPos(formInfo, eChPosition.MF);
        LoadPos(formInfo, eChPosition.DF);
        LoadPos(formInfo, eChPosition.GK);

        GameObject formObj = GetFormationObj(formInfo.TeamIdx);

        SetAce(formInfo.AcePosition, formInfo.AceFormationIdx, false, formObj);

        LoadPos(formInfo, eChPosition.PVP);

        UpdateChainEffIcon(formObj);
    }

    /// <summary>
    /// FW, MF and DF each have three slots (indexes 0 to 2), while GK and PVP have one slot (index
    /// 0). Because isByPlayer is false, this updates only the widgets and does not mark the team as
    /// modified.
    /// </summary>
    private void LoadPos(TeamFormation formInfo, eChPosition pos)
    {
        int addMaxCount = 3;
        if (pos == eChPosition.GK || pos == eChPosition.PVP)
            addMaxCount = 1;

        for (int i = 0; i < addMaxCount; ++i)
        {
            SetCardInFormation(formInfo.GetCard(pos, i), pos, i, false, GetFormationObj(formInfo.TeamIdx));
        }
    }

    /// <summary>
    /// Resyncs the screen with the team the manager now holds as current. Cost goes through the
    /// CurCost setter, so the labels refresh too.
    /// </summary>
    private void OnAfterTeamChanged()
    {
        if (m_CardManagePopupUI.IsOpened)
            m_CardManagePopupUI.Close();

        m_CardListUI.CheckUsingAtFormation(true, true, (int)Singleton<TeamFormationManager>.Instance.CurTeamIdx);
        CurCost = Singleton<TeamFormationManager>.Instance.CurTeamFormation.CalcCurCost();

        RefreshTeamCapacity();

        m_MainTeamOnObj.SetActive(Singleton<TeamFormationManager>.Instance.MainTeamIdx == TeamIdx);

        // At the ends the arrows are dimmed to 0.01 alpha rather than hidden: the left arrow at
        // team 1 and the right arrow at team 5.
        m_LeftArrow.GetComponent<UISprite>().effAlpha
        = (TeamIdx <= 1) ? 0.01f : 1;

        m_RightArrow.GetComponent<UISprite>().effAlpha
        = (TeamIdx >= 5) ? 0.01f : 1;
    }

    /// <summary>
    /// Reprints the sort category on every filled slot across all five teams, so the slots match
    /// the list's new sort order.
    /// </summary>
    private void OnListUISorted(CardListUI.eSortCategory category)
    {
        for (int i = 1; i <= 5; ++i)
        {
            GameObject formObj = GetFormationObj(i);
            FormationUIContent[] fUIContents = formObj.GetComponentsInChildren<FormationUIContent>();
            foreach (FormationUIContent fuiContent in fUIContents)
            {
                if (fuiContent.CardInfo != null)
                    fuiContent.PrintCategory(m_CardListUI.SortCategory);
            }
        }
    }


    void OnEnable()
    {
        m_CardListUI.OnClickContentFunc = OnClickListContent;
        m_CardListUI.OnSortFunc = OnListUISorted;
        m_CardListUI.IsExcludeManager = true;

        m_CardListUI.InitFilter(true);

        // The modified set is cleared before Load. Load uses isByPlayer false, so the screen
        // starts with no pending edits.
        m_ModifiedTeamIdxs.Clear();
        Load();

        OnAfterTeamChanged();

        // Drops any card chosen before the screen was last hidden.
        m_CurSelCardListContent = null;

        m_LeftArrow.play();
        m_RightArrow.play();
    }

    void OnApplicationQuit()
    {
        m_IsShuttingDown = true;
    }

    /// <summary>
    /// The order here matters. The focus is cleared and the popup is closed first, then the team
    /// edits and the inventory are saved, and only then are the list flags and callbacks unhooked.
    /// </summary>
    void OnDisable()
    {
        if (m_IsShuttingDown)
            return;

        FormationFocusOff();
        m_CardManagePopupUI.ResetPos();

        if (m_CardManagePopupUI.IsOpened)
            m_CardManagePopupUI.Close(false, true);

        SaveTeam();

        Singleton<Inventory>.Instance.Save();

        m_CardListUI.UncheckAll();
        m_CardListUI.OnSortFunc = null;
        m_CardListUI.IsExcludeManager = false;

        m_LeftArrow.stop();
        m_RightArrow.stop();
    }

    private void SetModified(int idx)
    {
        m_ModifiedTeamIdxs.Add(idx);
    }

    /// <summary>
    /// Does nothing when no team was edited. Otherwise it hands the whole set to the manager and
    /// then empties it.
    /// </summary>
    private void SaveTeam()
    {
        if (m_ModifiedTeamIdxs.Count <= 0)
            return;

        Singleton<TeamFormationManager>.Instance.Save(m_ModifiedTeamIdxs);
        m_ModifiedTeamIdxs.Clear();
    }

    private void OnDragFinished()
    {
        // The grid snaps to a team object, and its name is parsed as the team number. sbyte.Parse
        // throws if the name is not numeric. Pending edits are saved only when the snapped team
        // differs from the shown one.
        GameObject go = m_Grid.Adjust(false, new AdjustCriterionInfo(m_CurFormationObj, 45, TeamIdx <= 1, TeamIdx >= 5));
        sbyte focusedIdx = System.SByte.Parse(go.name);

        if (focusedIdx != TeamIdx)
        {
            TeamIdx = focusedIdx;

            SaveTeam();
        }
    }

    /// <summary>
    /// m_TeamObjList[TeamIdx - 2] is the 0-based entry of the previous team. For example, from team
    /// 3 it focuses entry 1, which is team 2.
    /// </summary>
    private void OnLeftArrowClick()
    {
        if (TeamIdx <= 1) return;

        m_Grid.SetFocus(m_TeamObjList[TeamIdx - 2], true);
        --TeamIdx;

        SaveTeam();
    }

    /// <summary>
    /// m_TeamObjList[TeamIdx] is the 0-based entry of the next team. For example, from team 3 it
    /// focuses entry 3, which is team 4.
    /// </summary>
    private void OnRightArrowClick()
    {
        if (TeamIdx >= 5) return;

        m_Grid.SetFocus(m_TeamObjList[TeamIdx], true);
        ++TeamIdx;

        SaveTeam();
    }

    CardListUIContent m_CurSelCardListContent;

    /// <summary>
    /// A card already deployed in the shown team gets a popup that can unselect it. Any other card
    /// becomes the pending selection and gets an auto-deploy popup, and its affordable slots are
    /// highlighted only if the card is not already in use.
    /// </summary>
    private void OnClickListContent(CardListUIContent listContent)
    {
        if (listContent.IsDeployed)
        {
            m_CardManagePopupUI.ResetPos();
            m_CardManagePopupUI.Open(listContent.CardInfo, DBManager.Instance.GetText("ui_ch_button_unselect"),
            () =>
            {
                UnselectCard(listContent);
            });
        }
        else
        {
            // Remembered so that a later click on a focused slot in OnClickContent knows which
            // card to place.
            m_CurSelCardListContent = listContent;

            if (listContent.IsUsed == false)
            {
                FormationFocusOn(listContent.CardInfo);
            }

			m_CardManagePopupUI.ResetPos(true);
			m_CardManagePopupUI.Open(listContent.CardInfo, DBManager.Instance.GetText("ui_ch_button_auto_deploy"),
			() =>
			{
				AutoDeployCard(listContent);
			}, listContent.IsUsed == false, FormationFocusOff);

            if(TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_FORMAION8))
            {
                TutorialManager.Instance.SetNextStep();
            }
            
		}
    }

    /// <summary>
    /// Asks the formation for the first free slot that fits the card. A position of NONE or an
    /// index of -1 means there is none. Otherwise the slot is clicked through OnClickContent, so
    /// the slot's focus state decides whether the card is placed.
    /// </summary>
    private void AutoDeployCard(CardListUIContent listContent)
    {
        eChPosition posToPut;
        int idxToPut;
        Singleton<TeamFormationManager>.Instance.CurTeamFormation.GetFirstAvailablePosIdx(listContent.CardInfo.CharInfo, out posToPut, out idxToPut, false);
        if (posToPut == eChPosition.NONE || idxToPut == -1)
            return;

		OnClickContent(m_CurFormationObj.transform.FindChild(posToPut.ToString() + idxToPut.ToString()).gameObject);
    }

    # region 빌더 NonDLL 에러

    /// <summary>
    /// Finds the slot in the shown team that holds this exact card instance. If that card is the
    /// ace, a notice is shown and nothing changes. Otherwise the card's list flags are cleared and
    /// the slot is emptied as a player edit.
    /// </summary>
    private void UnselectCard(CardListUIContent listContent)
    {
        if (m_CurFormationObj != null)
        {
            FormationUIContent[] fUIContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>();
            foreach (FormationUIContent fuiContent in fUIContents)
            {
                if (object.ReferenceEquals(fuiContent.CardInfo, listContent.CardInfo))
                {
                    if (fuiContent.IsAce)
                    {
                        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_info_acewarning_title", "ui_info_acewarning");
                        return;
                    }

                    listContent.CardInfo.CardListRenderData.IsUsed = false;
                    listContent.CardInfo.CardListRenderData.IsDeployed = false;
                    SetCardInFormation(null, fuiContent.m_Position, fuiContent.m_Index, true);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// When bAutoResetAce is true, the ace cannot be removed. When it is false, as in the replace
    /// path of OnClickContent, the ace slot can be emptied, no new ace is picked and team capacity
    /// is not refreshed. The placement that follows handles both.
    /// </summary>
    private void UnselectCard(FormationUIContent formContent, bool bAutoResetAce)
    {
        if (formContent.CardInfo == null)
            return;

        if (bAutoResetAce == true && formContent.IsAce == true)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_info_acewarning_title", "ui_info_acewarning");
            return;
        }

        CardListUIContentData data = formContent.CardInfo.CardListRenderData;

        data.IsUsed = false;
        data.IsDeployed = false;

        SetCardInFormation(null, formContent.m_Position, formContent.m_Index, true, null, bAutoResetAce);
    }

    /// <summary>
    /// While true, a click on a focused slot makes that slot the ace instead of placing the
    /// selected card.
    /// </summary>
    bool m_IsChoosingAce;

    /// <summary>
    /// A focused slot is either picked as ace or receives the selected card, and in both cases the
    /// focus is cleared afterwards. An unfocused slot that holds a card and is not over cost opens
    /// an unselect popup instead.
    /// </summary>
    private void OnClickContent(GameObject formContentObj)
    {
        FormationUIContent formContent = formContentObj.GetComponent<FormationUIContent>();
        if (formContent.IsFocused)
        {
            if (m_IsChoosingAce)
            {
				SetAce(formContent.m_Position, formContent.m_Index, true, null);
				CSoundManager.Instance.PlaySound("snd_info_ace");
			}		
            else
            {
                // 재배치 선수와 동일한 선수는 바로 교체하자
                bool onlySameNumReplace = formContent.CardInfo != null
                    && formContent.CardInfo.CharInfo.Ch_Number == m_CurSelCardListContent.CardInfo.CharInfo.Ch_Number;

                // 신규 선수 배치를 위한 Formation 설정
                if (onlySameNumReplace || CheckSameNumCard(m_CurSelCardListContent.CardInfo))
                {
                    // Passes false so that even the ace's slot can be vacated for the incoming
                    // card.
                    UnselectCard(formContent, false);

                    m_CurSelCardListContent.CardInfo.CardListRenderData.IsUsed = true;
                    m_CurSelCardListContent.CardInfo.CardListRenderData.IsDeployed = true;

                    // bAutoResetAce is true here, so if the formation now has no ace, the placed
                    // card is made ace and the team capacity is refreshed.
                    SetCardInFormation(m_CurSelCardListContent.CardInfo, formContent.m_Position, formContent.m_Index, true, null, true);
                }

                if (m_CardManagePopupUI.IsOpened == true)
                    m_CardManagePopupUI.Close(false);

                if (TutorialManager.Instance.IsNormalState(eTutorialStep.STEP_FORMAION14))
                {
                    TutorialManager.Instance.SetNextStep();
                }
            }

            FormationFocusOff();
        }
        else if (formContent.IsCostOver == false && formContent.CardInfo != null)
        {
            m_CardManagePopupUI.ResetPos();
            m_CardManagePopupUI.Open(formContent.CardInfo, DBManager.Instance.GetText("ui_ch_button_unselect"),
            () =>
            {
                UnselectCard(formContent, true);
            });
        }
	}

    /// <summary>
    /// Returns true only when the current team has no card with the same Ch_Number, and shows an
    /// error notice otherwise. A null card returns false with no notice.
    /// </summary>
    bool CheckSameNumCard(InvenCard card)
    {
        if (card == null)
            return false;

        bool res = !Singleton<TeamFormationManager>.Instance.CurTeamFormation.HasSameNumCard(card.CharInfo.Ch_Number);
        if (res == false)
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_n_error_samechara_title", "ui_n_error_samechara");
        }

        return res;
    }

    #endregion

    /// <summary>
    /// Also ends the pending card selection and ace mode. It includes inactive slots, unlike
    /// FormationFocusOn. Setting IsFocused to false also hides any cost-over mark.
    /// </summary>
    private void FormationFocusOff()
    {
        m_CurSelCardListContent = null;
        m_IsChoosingAce = false;

        if (m_CurFormationObj == null)
            return;

        FormationUIContent[] fUIContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>(true);
        foreach (FormationUIContent fuiContent in fUIContents)
        {
            fuiContent.IsFocused = false;
        }
    }

    /// <summary>
    /// Focuses every slot where the selected card fits the remaining cost, and every PVP slot no
    /// matter the cost. For example, with a max cost of 100 and a current cost of 85, remainCost is
    /// 15. A cost-20 card on a slot holding a cost-4 card then gives 20-15-4 = 1 over, so that slot
    /// stays unfocused and shows 1.
    /// </summary>
    private void FormationFocusOn(InvenCard selectedCard)
    {
        m_IsChoosingAce = false;

        if (m_CurFormationObj == null)
            return;

        int remainCost =
            PlayerAssetManager.Instance.AssetInfo.Cost - CurCost;

        FormationUIContent[] fUIContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>();
        foreach (FormationUIContent fuiContent in fUIContents)
        {
            // A focus left from an earlier card is cleared before the cost check, since clearing
            // it also hides the cost-over mark that CalcCost shows.
            fuiContent.IsFocused = false;

            if (fuiContent.m_Position == eChPosition.PVP || fuiContent.CalcCost(remainCost, selectedCard.CharInfo.Ch_Cost))
            {
				fuiContent.IsFocused = true;
			}

			// Position bonuses are shown only on focused slots.
			if (fuiContent.IsFocused == true)
				fuiContent.CheckPositionBonus(selectedCard.CharInfo);
		}
    }

    /// <summary>
    /// Used for ace choice. It focuses each occupied non-PVP slot, and also skips GK when
    /// bExcludeGK is true. Every bonus icon is cleared by passing null.
    /// </summary>
    private void FormationFocusOnAtOccupy(bool bExcludeGK)
    {
        if (m_CurSelCardListContent != null)
        {
            m_CurSelCardListContent = null;
        }

        FormationUIContent[] fUIContents = m_CurFormationObj.GetComponentsInChildren<FormationUIContent>();
        foreach (FormationUIContent fuiContent in fUIContents)
        {
            if(fuiContent.CardInfo != null && fuiContent.m_Position != eChPosition.PVP && (false == bExcludeGK || (fuiContent.m_Position != eChPosition.GK)))
            {
                fuiContent.IsFocused = true;
            }
            else
            {
                fuiContent.IsFocused = false;
            }

            fuiContent.CheckPositionBonus(null);
        }
    }

    /// <summary>
    /// Looks up a team object by its 1-based number used as the child name.
    /// </summary>
    private GameObject GetFormationObj(int teamIdx)
	{
		return m_Grid.transform.FindChild( teamIdx.ToString() ).gameObject;
	}

    /// <summary>
    /// The single path that writes a card into a slot. With isByPlayer false, only the widget
    /// changes, which is the load path. With isByPlayer true, the TeamFormation named by
    /// formationObj is also updated and marked as modified, an ace may be chosen, and cost,
    /// capacity and chain icons refresh.
    /// </summary>
    private void SetCardInFormation(InvenCard card, eChPosition pos, int idx, bool isByPlayer, GameObject formationObj = null, bool bAutoResetAce = true)
    {
        if (formationObj == null)
        {
            formationObj = m_CurFormationObj;
            if (formationObj == null)
                return;
        }

        Transform contentTrans = formationObj.transform.FindChild(pos.ToString() + idx.ToString());
        if (contentTrans == null)
            return;

        FormationUIContent fContent = contentTrans.GetComponent<FormationUIContent>();

        // CASE-306528 [TS][주장]백업에만 있는 선수 기용 후 주장 해제시 오류
        if (bAutoResetAce == true && card == null && isByPlayer == true)
        {
            if(fContent.IsAce == true)
                return;
        }

		
        fContent.CardInfo = card;
        fContent.PrintCategory(m_CardListUI.SortCategory);

        if (isByPlayer)
        {
            // The team number comes from the object's name, so the edit goes to the team that
            // object stands for.
            TeamFormation formation = Singleton<TeamFormationManager>.Instance.GetFormation(int.Parse(formationObj.name));
            formation.SetCard(card, pos, idx);
            SetModified(formation.TeamIdx);

            // 주장 초기값 세팅
            if (formation.Ace == null && bAutoResetAce == true)
            {
                // When a slot is emptied and the team has no ace, the first occupied slot becomes
                // ace. If no card is left, no ace is set.
                if (card == null)
                {
                    formation.GetFirstExistedCardPosIdx(out pos, out idx);
                    if (pos == eChPosition.NONE || idx == -1)
                        return; // 0401 수정분
                }

                SetAce(pos, idx, true, formationObj);
            }

            if (card != null)
            {
                CSoundManager.Instance.PlayCharBattleSound(card.SoundID);
            }

            CurCost = formation.CalcCurCost();

            if (bAutoResetAce == true)
                RefreshTeamCapacity();

            UpdateChainEffIcon(formationObj);
        }
    }

    /// <summary>
    /// With isByPlayer false, this only shows the mark, which is used while loading. As a player
    /// action, choosing the card that is already ace does nothing. Otherwise the old ace's mark is
    /// cleared at the position the formation still records, and then the new ace is stored.
    /// </summary>
    private void SetAce(eChPosition pos, int idx, bool isByPlayer, GameObject formationObj = null)
    {
        if (formationObj == null)
        {
            formationObj = m_CurFormationObj;
            if (formationObj == null)
                return;
        }

        if (pos == eChPosition.NONE || idx == -1)   return;

        FormationUIContent fContent = formationObj.transform.FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();

        if (isByPlayer)
        {
            TeamFormation formation = Singleton<TeamFormationManager>.Instance.GetFormation(int.Parse(formationObj.name));
            InvenCard prevAce = formation.Ace;

            // Also returns when both are null, so an empty slot never becomes the stored ace.
            if (object.ReferenceEquals(prevAce, fContent.CardInfo))
                return;

            if (prevAce != null)
            {
                GameObject prevAecObj = formationObj.transform.FindChild(formation.AcePosition.ToString()
                    + formation.AceFormationIdx.ToString()).gameObject;
                prevAecObj.GetComponent<FormationUIContent>().IsAce = false;
            }

            formation.Ace = fContent.CardInfo;
            SetModified(formation.TeamIdx);
        }

        // IsAce turns the mark off again if the slot is empty.
        fContent.IsAce = true;
    }

	/// <summary>
	/// Only direct children of the team object that carry a FormationUIContent are updated.
	/// </summary>
	private void UpdateChainEffIcon(GameObject formationObj)
	{
        TeamFormation formation = Singleton<TeamFormationManager>.Instance.GetFormation(int.Parse(formationObj.name));
		Transform formTrans = formationObj.transform;

		for( int i = 0; i < formTrans.childCount; i++ )
		{
			FormationUIContent fContent = formTrans.GetChild(i).GetComponent<FormationUIContent>();
			if( fContent != null )
			    fContent.UpdateChainEff(formation);
		}
	}

    /// <summary>
    /// Leaves ace mode or closes the card popup before asking the player to confirm auto-deploy.
    /// </summary>
    private void OnClickAutoDeployBtn()
    {
        if (m_IsChoosingAce)
        {
            FormationFocusOff();
        }
        else if (m_CardManagePopupUI.IsOpened)
        {
            m_CardManagePopupUI.Close();
        }

        MsgBoxManager.Instance.MsgBoxYN.Open(ConfirmAutoDeploy, "ui_ch_button_auto_warning_title", "ui_ch_button_auto_warning");
    }

    /// <summary>
    /// The manager rearranges the current team, and then the widgets are reloaded from the data
    /// with isByPlayer false, so the team is marked as modified here explicitly.
    /// </summary>
    private void ConfirmAutoDeploy()
    {
        Singleton<TeamFormationManager>.Instance.CurTeamFormation.AutoDeploy();
        SetModified(Singleton<TeamFormationManager>.Instance.CurTeamIdx);

        LoadTeam(Singleton<TeamFormationManager>.Instance.CurTeamFormation);
        OnAfterTeamChanged();
    }

    /// <summary>
    /// Toggles ace mode. Turning it on focuses every occupied slot except PVP, including GK.
    /// </summary>
    private void OnClickChooseAceBtn()
    {
        if (m_IsChoosingAce)
        {
            FormationFocusOff();
        }
        else
        {
            if (m_CardManagePopupUI.IsOpened)
            {
                m_CardManagePopupUI.Close();
            }

            m_IsChoosingAce = true;
            FormationFocusOnAtOccupy(false);
        }
    }

    private void RefreshTeamCapacity()
    {
        int teamCapacity = Singleton<TeamFormationManager>.Instance.CurTeamFormation.CalcTeamCapacity();

        Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_SprTeamCapacity, teamCapacity);
        m_TeamCapacityLabel.text = teamCapacity.ToString();
    }

    private void RefreshCost()
    {
        int maxCost =
            PlayerAssetManager.Instance.AssetInfo.Cost;

        m_CurCostLabel.text = CurCost.ToString();
        m_MaxCostLabel.text = maxCost.ToString();
    }

    /// <summary>
    /// Every assignment refreshes both cost labels, so the labels change only through this setter.
    /// </summary>
    int CurCost 
    {
        get
        { return m_CurCost; }
        set
        {
            m_CurCost = value;
            RefreshCost();
        }
    }
    int m_CurCost;

    private void OnClickTeamCapacity()
    {
        m_TeamRankInfoPopup.gameObject.SetActive(true);
    }

    private void OnClickTeamCapacityPopup()
    {
        m_TeamCapacityPopup.Open(Singleton<TeamFormationManager>.Instance.CurTeamFormation);
    }

    /// <summary>
    /// Does nothing if the shown team is already the main team. When the stored preference equals
    /// 1, the confirmation popup is skipped.
    /// </summary>
    private void OnClickMainTeamBtn()
    {
        if (m_MainTeamOnObj.activeSelf == true)
            return;

        if (PlayerPrefs.GetInt("DontShowSelectMainTeamPopup", 0) == 1)
        {
            ConfirmSelectMainTeam();
        }
        else
        {
            m_SelectMainTeamPopup.Open(ConfirmSelectMainTeam);
        }
    }

    private void ConfirmSelectMainTeam()
    {
        CS_MainTeam reqSelectMainTeam = new CS_MainTeam();
        // The request uses a 0-based team id, so team 3 is sent as 2.
        reqSelectMainTeam.team_id = (byte)(TeamIdx - 1);

        NetworkManager.Instance.ReqSendMsg(reqSelectMainTeam);
    }

    /// <summary>
    /// Called once the server answers. It re-derives the main-team mark from the manager.
    /// </summary>
    public void OnRecvSelectMainTeam()
    {
        m_MainTeamOnObj.SetActive(Singleton<TeamFormationManager>.Instance.MainTeamIdx == TeamIdx);
    }

    /// <summary>
    /// nIndex is 1-based. The grid focuses the team object first, and then the TeamIdx setter
    /// refreshes the screen.
    /// </summary>
    public void SetShowTeamformation(int nIndex)
    {
        m_Grid.SetFocus(m_TeamObjList[nIndex - 1]);
        TeamIdx = (sbyte)nIndex;
    }
}
