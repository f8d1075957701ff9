/*
 * Drives the All-Star team formation screen in two modes: CREATE, where the player places a card
 * as ace, and JOIN, where the player picks a card for a slot the server has reserved. A panel
 * calls Load to fill the slots, then sets the match through SetMatchAndFriend or EnterRoomInfo,
 * then sets CurState. That order matters because OnChangeState reads m_MatchInfo for the title. In
 * CREATE, a list click focuses slots and opens the card popup, and a focused slot click writes the
 * card into m_TeamFormationInfo and moves on to the team formation view. In JOIN, a 20 second
 * countdown runs, and picking a card sends a join request, or cancels when time runs out.
 */
using UnityEngine;
using System.Collections;

public class AllStarFormation : MonoBehaviour
{
	#region Sub-Types

	/// <summary>
	/// NONE is the default before a panel assigns a mode; CREATE and JOIN each change the back
	/// button, the title, the notice and the timer.
	/// </summary>
	public enum AllStarFormationState
	{
		NONE,
		CREATE,
		JOIN
	}

	#endregion

	#region Inspector Variables

	public CardListUI			m_CardListUI;
	public CardManagePopupUI	m_CardManagePopupUI;
	public GameObject			m_FormationParentObj;

	public FormationFriendUIContent m_FriendContent;

	public UIButton				m_PrevSceneBtn;
	public UILabel				m_TitleLabel;
	public UILabel				m_NoticeBoxLabel;
	public GameObject			m_RemainTimeObj;
	public UILabel				m_RemainTimeLabel;

	#endregion

	#region Member Variables

	/// <summary>
	/// Assign through CurState so that the UI and timer refresh in OnChangeState.
	/// </summary>
	private AllStarFormationState m_State = AllStarFormationState.NONE;

	/// <summary>
	/// List entry picked last, used by OnClickContent and OnSelectCardConfirm; FormationFocusOff
	/// and OnEnable clear it.
	/// </summary>
	private CardListUIContent m_CurSelCardListContent;

	private SC_EnterRoom m_EnterRoomInfo;
	private float m_RemainTimeSec;

	private FriendInfo m_FriendInfo;
	private RMatch m_MatchInfo;
	/// <summary>
	/// Formation that player placements are written into; Load replaces it with the caller's
	/// instance.
	/// </summary>
	private TeamFormation m_TeamFormationInfo = new TeamFormation();

	#endregion

	#region Properties

	public AllStarFormationState CurState
	{
		set
		{
			m_State = value;
			OnChangeState();
		}
		get { return m_State; }
	}

	public SC_EnterRoom EnterRoomInfo
	{
		set
		{
			// Assigning null only clears the field, which is how OnDisable resets it; a non-null
			// room also loads the match and friend card.
			if ((m_EnterRoomInfo = value) != null)
			{
				SetMatchAndFriend(value.match_id, value.raid_level, (value.hero_open == 1));

				// An index of -1 means no reserved slot, so no join receivers are registered and
				// nothing is locked; OnSelectCardConfirm checks for the same -1.
				if (value.my_reservation_index != -1)
				{
					SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN, this);
					SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, this);

					eChPosition pos;
					int idx;
					TeamFormation.ToFormationPosIdxFromServerIdx((byte)value.my_reservation_index, out pos, out idx);
					// Focus the reserved slot and lock every other slot, so that only the seat the
					// server handed out stays usable.
					FormationFocusOn(pos, idx);
					LockAllFormationsExcludeFocused();
				}
			}
		}
		get { return m_EnterRoomInfo; }
	}

	#endregion

	#region Methods (UnityFunc)

	private void OnListUISorted(CardListUI.eSortCategory category) 
	{
		// Without includeInactive, only active slots are found, and only slots holding a card are
		// reprinted.
		FormationUIContent[] formContents = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>();

		foreach (var content in formContents)
		{
			if (content.CardInfo != null)
				content.PrintCategory(m_CardListUI.SortCategory);
		}

		m_FriendContent.PrintCategory(m_CardListUI.SortCategory);
	}

	private void OnEnable()
	{
		// Hooks the shared card list to this screen each time it is shown, so list clicks and
		// sorts reach the handlers here.
		m_CardListUI.OnClickContentFunc = OnClickListContent;
		m_CardListUI.OnSortFunc = OnListUISorted;
		m_CardListUI.IsExcludeManager = true;
		m_CardListUI.InitFilter(true);

		m_CurSelCardListContent = null;
	}

	private void OnDisable()
	{
		// Deregisters both join messages even if EnterRoomInfo never registered them.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN, this);
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, this);

		// Stops the countdown, so a hidden screen never fires BackBtnClick.
		StopAllCoroutines();
		m_RemainTimeSec = 0f;

		FormationFocusOff();

		if (m_CardManagePopupUI.IsOpened)
			m_CardManagePopupUI.Close(false, true);

		m_CardListUI.UncheckAll();

		// Setting null only clears the room, because the setter returns early on null.
		EnterRoomInfo = null;
		m_FriendContent.CardInfo = null;
	}

	private void OnChangeState()
	{
		// The previous-scene button is hidden only while creating; NONE and JOIN both show it.
		m_PrevSceneBtn.gameObject.SetActive(CurState != AllStarFormationState.CREATE);

		// Title
		m_TitleLabel.text = string.Format("{0}/{1}", SingletonBehaviour<DBManager>.Instance.GetText(m_MatchInfo.match_na_id_Symbol),
													 SingletonBehaviour<DBManager>.Instance.GetText((CurState == AllStarFormationState.CREATE) ? "ui_rmatch_team_maker" : "ui_rmatch_team_enter"));
		// Title text is "match name/mode text"; m_MatchInfo must be set before the state, or the
		// match name lookup fails.
		m_NoticeBoxLabel.text = SingletonBehaviour<DBManager>.Instance.GetText((CurState == AllStarFormationState.CREATE) ? "ui_rmatch_ace_deploy" : "ui_rmatch_position_deploy");

		// Remain Time
		m_RemainTimeObj.SetActive(CurState == AllStarFormationState.JOIN);

		// The timer exists only in JOIN; each entry into JOIN resets it to 20 seconds and starts a
		// new routine.
		if (m_RemainTimeObj.activeSelf)
		{
			m_RemainTimeSec = 20.0f;
			m_RemainTimeLabel.text = "20";

			StartCoroutine(UpdateRemainTimeRoutine());
		}
	}

	#endregion

	#region Methods (Coroutine)

	private IEnumerator UpdateRemainTimeRoutine()
	{
		// Counts down by fixedDeltaTime per physics step and shows the ceiling. For example, 19.98
		// shows 20, and 0.01 still shows 1. At zero or below it shows 0, the Max clamp stops a
		// negative display, and the routine leaves through BackBtnClick.
		while (m_RemainTimeSec > 0f)
		{
			yield return new WaitForFixedUpdate();

			m_RemainTimeSec -= Time.fixedDeltaTime;

			int remainSec = Mathf.Max((int)Mathf.Ceil(m_RemainTimeSec), 0);
			m_RemainTimeLabel.text = remainSec.ToString();

			if (remainSec == 0)
			{
				BackBtnClick();
				yield break;
			}
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Only updates the slot UI and the ace mark; nothing is written back, because formInfo becomes
	/// m_TeamFormationInfo itself.
	/// </summary>
	public void Load(TeamFormation formInfo)
	{
		m_TeamFormationInfo = formInfo;

		LoadPos(formInfo, eChPosition.FW);
		LoadPos(formInfo, eChPosition.MF);
		LoadPos(formInfo, eChPosition.DF);
		LoadPos(formInfo, eChPosition.GK);

		SetAce(formInfo.AcePosition, formInfo.AceFormationIdx, true);
	}

	private void LoadPos(TeamFormation formInfo, eChPosition pos)
	{
		// GK has one slot and FW, MF and DF have three each, so a formation fills 10 slots, found
		// by child names such as "MF2".
		int maxCount = (pos == eChPosition.GK) ? 1 : 3;

		for (int posIdx = 0; posIdx < maxCount; ++posIdx)
			SetCardInFormation(formInfo.GetCard(pos, posIdx), pos, posIdx);
	}

	/// <summary>
	/// Friend card is a virtual card: the match's hero when isHero is true, otherwise its
	/// supporter, with raidLv as its level and zero for the other fields.
	/// </summary>
	public void SetMatchAndFriend(int matchID, int raidLv, bool isHero)
	{
		m_MatchInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(matchID) as RMatch;
		m_MatchInfo.SetRaidLv(raidLv);

		InvenCard friendCard = new InvenCard(0L, isHero ? m_MatchInfo.match_hero : m_MatchInfo.match_supporter,
												 (ushort)raidLv, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0);

		m_FriendInfo = new FriendInfo(friendCard, isHero ? FriendInfo.FriendState.VIRTUAL_HERO : FriendInfo.FriendState.VIRTUAL_NORMAL);

		m_FriendContent.CardInfo = friendCard;
		m_FriendContent.IsHero = isHero;
	}

	private void OnClickListContent(CardListUIContent listContent)
	{
		m_CurSelCardListContent = listContent;

		// CREATE focuses slots and offers auto-deploy, clearing focus when the popup closes; JOIN
		// only offers a select button that leads to the confirm box.
		if (CurState == AllStarFormationState.CREATE)
		{
			// FocusOn
			FormationFocusOnAvailablePos(listContent.CardInfo.CharInfo.Ch_Position);

			// Popup
			m_CardManagePopupUI.ResetPos(true);
			m_CardManagePopupUI.Open(listContent.CardInfo, 
									 SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_auto_deploy"), 
									 delegate() { AutoDeployCard(listContent); }, 
									 true, 
									 FormationFocusOff);	// FocusOff
		}
		else if (CurState == AllStarFormationState.JOIN)
		{
			m_CardManagePopupUI.ResetPos(false);
			m_CardManagePopupUI.Open(listContent.CardInfo, 
									 SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_select"),
									 OnSelectCard);
		}
	}

	private void OnSelectCard()
	{
		MsgBoxManager.Instance.MsgBoxYN_AllStar.Open(OnSelectCardConfirm, "ui_rmatch_player_select", "ui_rmatch_confirm");
	}

	private void OnSelectCardConfirm()
	{
		// Sends only when a card is selected and a reserved slot exists; the server index is sent
		// back as reserved_join_pos.
		if (m_CurSelCardListContent != null && EnterRoomInfo != null && EnterRoomInfo.my_reservation_index != -1)
		{
			CS_AllStarJoin send = new CS_AllStarJoin();
				send.room_sid = EnterRoomInfo.room_sid;
				send.card_sid = m_CurSelCardListContent.CardInfo.Handle;
				send.reserved_join_pos = (byte)EnterRoomInfo.my_reservation_index;

			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(send);
		}
	}

	/// <summary>
	/// A successful join leaves this screen; the fail handler does nothing, so the player stays on
	/// it.
	/// </summary>
	private void OnRecv_SC_AllStarJoin(SC_AllStarJoin msg)
	{
		MenuMain.instance.onGotoBack();
	}

	private void OnRecv_SC_AllStarJoinFail(SC_AllStarJoinFail msg)
	{
		// EMPTY
	}

	private void BackBtnClick()
	{
		// Acts only in JOIN. It tells the server that the reservation for this room is cancelled
		// and then leaves, which is also what the countdown triggers at zero.
		if (CurState == AllStarFormationState.JOIN)
		{
			CS_AllStarJoinCancel param = new CS_AllStarJoinCancel();
				param.room_sid = EnterRoomInfo.room_sid;

			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(param);
			MenuMain.instance.onGotoBack();
		}
	}

	private void AutoDeployCard(CardListUIContent listContent)
	{
		eChPosition pos;
		int posIdx;
		// If no slot is free, pos is NONE or posIdx is -1 and nothing happens; otherwise the call
		// behaves like a click on the slot named, for example, "DF1".
		m_TeamFormationInfo.GetFirstAvailablePosIdx(listContent.CardInfo.CharInfo, out pos, out posIdx);

		if (pos != eChPosition.NONE && posIdx != -1)
			OnClickContent(m_FormationParentObj.transform.FindChild(pos.ToString() + posIdx.ToString()).gameObject);
	}

	private void OnClickContent(GameObject formContentObj)
	{
		if (CurState != AllStarFormationState.CREATE)
			return;

		FormationUIContent formContent = formContentObj.GetComponent<FormationUIContent>();

		// Only a focused slot accepts the card. Writing the card and marking the ace must come
		// before FormationFocusOff, because that call clears m_CurSelCardListContent.
		if (formContent != null && formContent.IsFocused)
		{
			SetCardInFormation(m_CurSelCardListContent.CardInfo, formContent.m_Position, formContent.m_Index, true);
			SetAce(formContent.m_Position, formContent.m_Index, true, true);

			// Popup
			if (m_CardManagePopupUI.IsOpened)
				m_CardManagePopupUI.Close(false, false);

			// FocusOff
			FormationFocusOff();

			// Go TeamFormationView
			MenuMain.instance.AllStarRoomPanel.Close();

			// Hands the match, the friend and the edited formation to the team formation view.
			MainBattleTeamFormationViewExt.SetViewSafe(MenuMain.instance.teamformationView,
													   eCONTENT.ALLSTAR,
													   eCHAPTER.ALLSTAR,
													   null,
													   m_MatchInfo,
													   m_FriendInfo,
													   m_TeamFormationInfo,
													   true);
		}
	}

	private void FormationFocusOff()
	{
		m_CurSelCardListContent = null;

		// Includes inactive slots, so that hidden slots also lose their focus and lock.
		FormationUIContent[] formContents = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>(includeInactive: true);

		foreach (var content in formContents)
		{
			content.IsFocused = false;
			content.IsLock = false;
		}
	}

	public void FormationFocusOn(eChPosition pos, int idx)
	{
		// Exactly one active slot, the one matching pos and idx, stays focused; all other active
		// slots are unfocused.
		FormationUIContent[] formContents = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>();

		foreach (var content in formContents)
			content.IsFocused = (content.m_Position == pos && content.m_Index == idx);
	}

	private void LockAllFormationsExcludeFocused()
	{
		// Every slot that isn't focused, including inactive ones, becomes locked.
		FormationUIContent[] formContents = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>(includeInactive: true);

		foreach (var content in formContents)
			content.IsLock = !content.IsFocused;
	}

	private void FormationFocusOnAvailablePos(eChPosition pos)
	{
		FormationUIContent[] formContents = m_FormationParentObj.GetComponentsInChildren<FormationUIContent>();

		foreach (var content in formContents)
		{
			content.IsFocused = true;
		}
	}

	private void SetCardInFormation(InvenCard card, eChPosition pos, int idx, bool isByPlayer = false)
	{
		// Slots are child objects named after the position plus index, for example "FW0"; a
		// missing name makes FindChild return null.
		var formContent = m_FormationParentObj.transform.FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();
		formContent.CardInfo = card;
		formContent.PrintCategory(m_CardListUI.SortCategory);

		// Only player actions write into m_TeamFormationInfo; loading only redraws.
		if (isByPlayer)
			m_TeamFormationInfo.SetCard(card, pos, idx);
	}

	private void SetAce(eChPosition pos, int idx, bool isAce, bool isByPlayer = false)
	{
		// NONE or -1 means no ace, so no slot is marked.
		if (pos == eChPosition.NONE || idx == -1)
			return;

		FormationUIContent formContent = m_FormationParentObj.transform.FindChild(pos.ToString() + idx.ToString()).GetComponent<FormationUIContent>();
		formContent.IsAce = isAce;

		// Ace is taken from the card already shown in the slot, so SetCardInFormation has to run
		// first, as in OnClickContent.
		if (isByPlayer)
			m_TeamFormationInfo.Ace = formContent.CardInfo;
	}

	#endregion
}
