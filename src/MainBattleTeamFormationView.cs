/*
 * Runs the pre-match team preview: it lays out the user's and the rival's cards as thumbnails in
 * four position rows (children named POS_0 to POS_3), lets the user drag thumbnails to reorder a
 * row or move them between rows, switches between numbered teams, and starts the match. One of
 * SetView, SetPVPView or SetClubPVPView must run first, because they fill the mode fields (game
 * type, chapter, match, friend, weather) that every later build step branches on. Dragging is
 * processed in Update through the shared MenuCardThumbBase.PrevMovingThumb slot and edits
 * m_UserPosInvenCardList and m_TeamFormationCopy. Edits to each team are kept in
 * m_FormationBackupDataDic while the user switches teams. StartBtnClick validates the team, writes
 * Card lists into BattleInfo and then calls StartBattlePlay, which sends the start request for the
 * mode. OnGameStart loads the battle scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on the SimpleComeOutBehaviour base for its open/close transition: setOpen and setClose
/// are overridden to also drive the top info panel, and OnEndCloseFunc unloads the preview sub
/// scene.
/// </summary>
public class MainBattleTeamFormationView : SimpleComeOutBehaviour
{
	/// <summary>
	/// Snapshot of one team's edited formation plus the row and slot of the helper thumbnail,
	/// stored per team index in m_FormationBackupDataDic so that switching away and back restores
	/// the user's unsaved arrangement.
	/// </summary>
	public class TeamFormationViewBackupData
	{
		/// <summary>
		/// Owned instance: SetData copies into it instead of storing the caller's reference.
		/// </summary>
		private TeamFormation m_TeamFormation = new TeamFormation();

		public TeamFormation TeamFormation { get { return m_TeamFormation; } }

		/// <summary>
		/// Row (0 to 3) and slot of the helper thumbnail at backup time; both are -1 when no helper
		/// thumbnail existed, because they come from ThumbFriendCardPos and ThumbFriendCardIndex.
		/// </summary>
		public int FriendPos { get; private set; }
		public int FriendIndex { get; private set; }

		public void SetData(TeamFormation team, int friendPos, int friendIndex)
		{
			// Copying, rather than assigning, means later edits to the live working copy do not
			// leak into the stored snapshot.
			m_TeamFormation.Copy(team);

			FriendPos = friendPos;
			FriendIndex = friendIndex;
		}
	}

    /// <summary>
    /// Used by CreateUserPlayerCards as the level passed to GetCardExceptionExtra while the normal
    /// tutorial is in progress, in place of the ace's level.
    /// </summary>
    private const ushort c_nUserExtraLevel = 5;         // 유저 Extra게임에서 유저카드의 레벨은 무조건 5이다.

    /// <summary>
    /// Sizes the arPosRes countdown buffer in the rival Card builders; only the first four entries
    /// receive row counts, and the rest stay 0.
    /// </summary>
    public const int c_nMaxCardCount = 11;

	/// <summary>
	/// Horizontal layout unit: one slot takes width plus spacing, so slot j sits at firstX + j *
	/// 110; with firstX = -165, slots fall at -165, -55, 55 and 165.
	/// </summary>
	private const float c_fCardItemWidth = 100f;
	private const float c_fCardSpace = 10f;

	/// <summary>
	/// Slide distance and duration used for the team switch fade animations.
	/// </summary>
	private const float c_fMoveDistance = 40f;
	private const float c_fMoveTime = 0.3f;
	/// <summary>
	/// Duration of the tween that snaps a released thumbnail back to its collider x.
	/// </summary>
	private const float c_fThumbMoveTime = 0.2f;

	/// <summary>
	/// PlayerPrefs key bases for the PvP support card's row and slot; the key is passed through
	/// OptionManager.GetPlayerPrefsKey and then suffixed with the team index, so each team keeps
	/// its own pair.
	/// </summary>
	public const string c_strSavePvPSupportCardPos = "SavePvPSupportCardPos";
	public const string c_strSavePvPSupportCardIndex = "SavePvPSupportCardIndex";

	public Transform m_ParentBack;
	public Transform m_ParentUserCards;
	public Transform m_ParentRivalCards;
	public Transform m_ParentTopInfo;
	public Transform m_ParentLeftPanel;
	public Transform m_ParentRightPanel;
	public Transform m_ParentCapacity;

    public UICheckbox m_BtnCheckUserTeam;
    public UICheckbox m_BtnCheckRivalTeam;

	public MatchWeather m_MatchWeather = null;

	public MatchWeather m_MatchWeatherInfoDetail = null;
	public TweenPosition TwPosWeatherDetail = null;
	public UILabel LabelWeatherEffect = null;

	public MatchWeather m_MatchWeatherExt = null;

	public MatchWeather m_MatchWeatherExtInfoDetail = null;
	public TweenPosition TwPosWeatherExtDetail = null;
	public UILabel LabelWeatherExtEffect = null;

	public Transform m_TeamFormationBtn = null;

	public Transform m_ParentRevisionMatch = null;

	public Transform m_ParentColoExtMission = null;

	public UISprite SprStart = null;
	public Transform ParentRestrict = null;
	public UILabel LabelRestrictMatch = null;
	public Transform ParentTeamFormationInvalid = null;

	public UISprite SprBtnLeftArrow = null;
	public UISprite SprBtnRightArrow = null;

	private Transform m_transform = null;

	private ArrayList m_arUserCardList = null;
    private ArrayList m_arRivalCardList = null;

	private ePLAYER m_ShowPlayer = ePLAYER.PLAYER_USER;
	private eCONTENT m_eGameType;
	private eCHAPTER m_eChapterType;
	private Chapter m_Chapter;
	private Match m_Match;
	private FriendInfo m_Friend;
	private InvenCard m_PVPSupport;
	private FormationType m_eFormationType = FormationType.NONE;

	private eWEATHER m_eWeather = eWEATHER.NONE;
	private eWEATHER m_eWeatherExt = eWEATHER.NONE;

	/// <summary>
	/// User cards grouped by row: row i corresponds to eChPosition value i + 1, and the Create
	/// methods rebuild it with 3, 3, 3 and 1 cards plus the helper or support card appended to one
	/// row. The array itself is replaced on each rebuild.
	/// </summary>
	private List<InvenCard>[] m_UserPosInvenCardList = new List<InvenCard>[4];
	private List<GameObject> m_UserCardObjectList = new List<GameObject>();

	/// <summary>
	/// Rival cards grouped by row, built by CreateRivalPlayerCards or CreatePVPRivalPlayerCards;
	/// list i is displayed under POS_(3 - i) of m_ParentRivalCards, so the order on screen is
	/// mirrored.
	/// </summary>
	private List<InvenCard>[] m_RivalPosInvenCardList = new List<InvenCard>[4];
	private List<GameObject> m_RivalCardObjectList = new List<GameObject>();

	private string m_Background;

	/// <summary>
	/// 1-based team number: the label highlights Index(n-1), and start requests send n - 1 as
	/// team_id. It is forced to 1 when SetView receives an explicit team.
	/// </summary>
	private int m_nTeamIndex = 0;
	/// <summary>
	/// The manager's formation for the current team; drags never edit it.
	/// </summary>
	private TeamFormation m_TeamFormation = null;
	/// <summary>
	/// Working copy that drag swaps edit and that is restored from backups on team switch; chain
	/// and position bonus checks at start run on this copy.
	/// </summary>
	private TeamFormation m_TeamFormationCopy = new TeamFormation();

	private bool m_IsForCreateAllStarMatch = false;

	private MenuCardThumbFriend m_ThumbFriend = null;

	/// <summary>
	/// Gate for the drag processing in Update; cleared while thumbnails are being rebuilt or
	/// sliding, so half-built rows are never read.
	/// </summary>
	private bool m_CreateCompleteThumbnail = false;

	private Dictionary<int, TeamFormationViewBackupData> m_FormationBackupDataDic = new Dictionary<int, TeamFormationViewBackupData>();

	/// <summary>
	/// Debounce for the start action: set after a start request is sent and cleared one second
	/// later by InitStartBtnClick, or on enable, disable and view setup; PrevBtnClick is ignored
	/// while it is set.
	/// </summary>
	public bool m_StartBtnClick = false;

	/// <summary>
	/// Rival Card list, read by the chain effect calculations on user thumbnails and at start.
	/// </summary>
	public ArrayList CurRivalCardList { get { return m_arRivalCardList; } }

	public eCHAPTER CurChapterType { get { return m_eChapterType; } }

	public InvenCard CurFriendCard { get { return m_Friend == null ? null : m_Friend.CardInfo; } }

	public TeamFormation CurUserTeamFormation { get { return m_TeamFormationCopy; } }

	/// <summary>
	/// Row and slot of the most recently created helper thumbnail, or -1 when none has been
	/// created; these are the values saved into backups and PlayerPrefs.
	/// </summary>
	private int ThumbFriendCardPos	{ get { return m_ThumbFriend == null ? -1 : m_ThumbFriend.m_nPos; } }
	private int ThumbFriendCardIndex { get { return m_ThumbFriend == null ? -1 : m_ThumbFriend.m_nIndex; } }

	/// <summary>
	/// Accessors over the static MenuCardThumbBase.PrevMovingThumb, which Update treats as the
	/// thumbnail being dragged; they return null or -1 when the slot is empty.
	/// </summary>
	private GameObject MovingThumbObject { get { return MenuCardThumbBase.PrevMovingThumb == null ? null : MenuCardThumbBase.PrevMovingThumb.gameObject; } }
	private int MovingThumbCardPos { get { return MenuCardThumbBase.PrevMovingThumb == null ? -1 : MenuCardThumbBase.PrevMovingThumb.m_nPos; } }
	private int MovingThumbCardIndex { get { return MenuCardThumbBase.PrevMovingThumb == null ? -1 : MenuCardThumbBase.PrevMovingThumb.m_nIndex; } }

	void Awake()
	{
		base.Awake();

		m_transform = transform;

		// Closing the view finishes by unloading the preview sub scene.
		OnEndCloseFunc = OnEndCloseTeamPreview;

		// Both checkbox callbacks are wired before the user checkbox is set, so the view opens on
		// the user team.
		m_BtnCheckUserTeam.onStateChange = OnUserTeamCheckBtn;
        m_BtnCheckRivalTeam.onStateChange = OnRivalTeamCheckBtn;
        m_BtnCheckUserTeam.isChecked = true;
	}


	void OnEnable()
	{
		// A re-enabled view starts with the start action unlocked and the invalid team alert
		// hidden.
		m_StartBtnClick = false;
		ParentTeamFormationInvalid.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		// Empties the shared static drag slot so it does not keep pointing at this view's
		// destroyed thumbnails.
		MenuCardThumbBase.ClearPrevMovingThumb();

		m_FormationBackupDataDic.Clear();
	}

	void OnDisable()
	{
		base.OnDisable();
		m_StartBtnClick = false;
	}

	#region PUBLIC

	private void OnEndCloseTeamPreview()
	{
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.TEAM_PREVIEW, false);
	}

	/// <summary>
	/// 외부에서 뷰 초기화
	/// </summary>
	public void SetView(eCONTENT gameType, eCHAPTER ChapterType, Chapter chapter, Match match, FriendInfo friend, TeamFormation team = null, bool isForCreateAllStarMatch = false, string _Background = "")
	{
		// Stops Update from processing drags until the thumbnails below are rebuilt; it is
		// re-enabled near the end of this method.
		m_CreateCompleteThumbnail = false;

		m_ShowPlayer = ePLAYER.PLAYER_USER;
		m_BtnCheckUserTeam.isChecked = true;
		m_StartBtnClick = false;

		m_eGameType = gameType;
		m_eChapterType = ChapterType;
		m_Chapter = chapter;
		m_Match = match;
		m_Friend = friend;

		m_Background = _Background;

		// Without a match, m_eWeather keeps whatever value an earlier setup left in it.
		if (m_Match != null)
		{
			m_eWeather = (eWEATHER)m_Match.match_weather;
		}

		m_IsForCreateAllStarMatch = isForCreateAllStarMatch;

		// With no team supplied, the manager's current team is shown and team switching stays
		// available; with a supplied team, the index is pinned to 1 and the arrows and index row
		// are hidden by the lines below.
		if (team == null)
		{
			m_nTeamIndex = Singleton<TeamFormationManager>.Instance.CurTeamIdx;
			m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation( m_nTeamIndex );
			UpdateTeamIndexLabel();
		}
		else
		{
			m_nTeamIndex = 1;
			m_TeamFormation = team;
		}

		// All editing and thumbnail building work on this copy, leaving m_TeamFormation as the
		// reference for the ace and the cost check.
		m_TeamFormationCopy.Copy(m_TeamFormation);

		// The all-star room SID is recorded only when playing an all-star match from an existing
		// room; otherwise it is cleared to 0.
		Singleton<BattleInfo>.Instance.AllStarRoomSID = gameType == eCONTENT.ALLSTAR && !isForCreateAllStarMatch ? Singleton<MatchManager>.Instance.MyAllStarRoomInfo.SID : 0L;

		m_ParentBack.Find("BtnLeft").gameObject.SetActive(team == null);
		m_ParentBack.Find("BtnRight").gameObject.SetActive(team == null);
		m_ParentBack.Find("FormationIndex").gameObject.SetActive(team == null);
		m_TeamFormationBtn.gameObject.SetActive(true);

		// The header icon and the detail popup get the same weather with different display flags;
		// the secondary weather icon is hidden because only club PvP uses it.
		m_MatchWeather.SetWeather(m_eWeather, false, true, true);

		m_MatchWeatherInfoDetail.SetWeather(m_eWeather, true, false, false);
		
		m_MatchWeatherExt.gameObject.SetActive(false);

		SetWeatherEffect();

		SetRevisionMatch();

		SetRestrictMatch();

		m_ParentColoExtMission.gameObject.SetActive(m_eGameType == eCONTENT.COLOSSEUM && m_eChapterType == eCHAPTER.COLOSSEUMEXT);

		// The rival Card list is built first, without writing BattleInfo, because the user
		// thumbnails compute chain effects against CurRivalCardList. Rival thumbnail objects are
		// built later, when the rival checkbox is selected.
		if (ePLAYER.PLAYER_USER == m_ShowPlayer)
		{
			if (m_eGameType == eCONTENT.COLOSSEUM && m_eChapterType == eCHAPTER.COLOSSEUM && Singleton<ColosseumManager>.Instance.ChampMatch != 0) {
				SetChampColosseumRivalPlayerCards(false);
			} else {
				SetRivalPlayerCards(false);
			}
			SetUserPlayerCardObject();
		}
		else
		{
			SetRivalPlayerCardObject();
		}

		// Falls back to GetExceptionAceCard when the formation has no ace set, so the panel still
		// has a card to show.
		InvenCard AceCard = m_TeamFormation.Ace;
		if (AceCard == null) AceCard = m_TeamFormation.GetExceptionAceCard();

		SetPanel(m_ParentLeftPanel, AceCard);
		// m_Friend must be non-null here; a virtual hero gets the HERO help type and anything else
		// gets FRIEND, and SetPanel also stores that type in BattleInfo.
		SetPanel(m_ParentRightPanel, m_Friend.CardInfo, m_Friend.State == FriendInfo.FriendState.VIRTUAL_HERO ? eHELPCARD.HERO : eHELPCARD.FRIEND, m_Friend);

		// Cleared here and set to the match id only once StartBattlePlay has sent a request.
		Singleton<MatchManager>.Instance.PlayMatchId = 0;

		m_CreateCompleteThumbnail = true;

		UpdateBackGround(m_ShowPlayer);

		setOpen();

		MenuMain.instance.SetShowParentBackGround(false);
		MenuMain.instance.subContentsMenuBg.SetActive(false);

		// During the normal tutorial, the friend and card management sub scenes are unloaded as
		// the preview opens.
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.FRIEND, true);
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.CARDMANAGE, true);
		}
	}


	/// <summary>
	/// Sets up the league or arena PvP preview: there is no match and no friend, the support card
	/// comes from PVPManager, and the team is the manager's CURRENT_TEAM slot with team arrows
	/// enabled.
	/// </summary>
	public void SetPVPView(string _Background)
	{
		m_CreateCompleteThumbnail = false;

		m_ShowPlayer = ePLAYER.PLAYER_USER;
		m_BtnCheckUserTeam.isChecked = true;
		m_StartBtnClick = false;

		m_Match = null;
		m_eGameType = eCONTENT.PVP;
		m_eWeather = Singleton<PVPManager>.Instance.PVPWeather;
		m_Background = _Background;

		// Any other PvP type leaves m_eChapterType at its previous value.
		if (Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.LEAGUE) {
			m_eChapterType = eCHAPTER.LEAGUE;
		} else if (Singleton<PVPManager>.Instance.PVPType == ePVPTYPE.ARENA) {
			m_eChapterType = eCHAPTER.ARENA;
		}

		m_ParentColoExtMission.gameObject.SetActive(false);

		m_Friend = null;
		// Provisional value; CreatePVPUserPlayerCards replaces it with the formation's PVP slot
		// card or a generated one.
		m_PVPSupport = Singleton<PVPManager>.Instance.PVPSupportCard;
		m_IsForCreateAllStarMatch = false;

		m_nTeamIndex = (int)ePVPTEAM.CURRENT_TEAM;
		m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation( m_nTeamIndex );
		m_TeamFormationCopy.Copy(m_TeamFormation);
		UpdateTeamIndexLabel();

        Singleton<BattleInfo>.Instance.AllStarRoomSID = 0L;

		m_ParentBack.Find("BtnLeft").gameObject.SetActive(true);
		m_ParentBack.Find("BtnRight").gameObject.SetActive(true);
		m_ParentBack.Find("FormationIndex").gameObject.SetActive(true);
		m_TeamFormationBtn.gameObject.SetActive(true);

		m_MatchWeather.SetWeather(m_eWeather, false, true, true);

		m_MatchWeatherInfoDetail.SetWeather(m_eWeather, true, false, false);
		
		m_MatchWeatherExt.gameObject.SetActive(false);

		SetWeatherEffect();

		SetRevisionMatch();

		// Order matters: SetRivalPlayerCardObject fills m_RivalPosInvenCardList, which
		// SetPVPRivalPlayerCards then reads to pick the formation and build the Card list that the
		// user thumbnails use for chain effects.
		SetRivalPlayerCardObject();
		SetPVPRivalPlayerCards(false);
		SetUserPlayerCardObject();

		InvenCard AceCard = m_TeamFormation.Ace;
		if (AceCard == null) AceCard = m_TeamFormation.GetExceptionAceCard();
		
		SetPanel(m_ParentLeftPanel, AceCard);
		// PvP has no friend, so the right helper panel is hidden.
		SetPanel(m_ParentRightPanel, null);

		Singleton<MatchManager>.Instance.PlayMatchId = 0;

		m_CreateCompleteThumbnail = true;

		UpdateBackGround(m_ShowPlayer);

		setOpen();

		MenuMain.instance.SetShowParentBackGround(false);
		MenuMain.instance.subContentsMenuBg.SetActive(false);
	}


	/// <summary>
	/// Sets up the club PvP preview: the ally team, ace and support card come from ClubManager, the
	/// enemy weather is shown as a second weather, and team switching and the formation button are
	/// hidden because the team is not one of the user's saved teams.
	/// </summary>
	public void SetClubPVPView(string _Background)
	{
		m_CreateCompleteThumbnail = false;

		m_ShowPlayer = ePLAYER.PLAYER_USER;
		m_BtnCheckUserTeam.isChecked = true;
		m_StartBtnClick = false;

		m_Match = null;
		m_eGameType = eCONTENT.PVP;
		m_eWeather = Singleton<PVPManager>.Instance.PVPWeather;
		m_eWeatherExt = Singleton<ClubManager>.Instance.EnemyWeather;
		m_Background = _Background;

		m_eChapterType = eCHAPTER.CLUB;

		m_ParentColoExtMission.gameObject.SetActive(false);

		m_Friend = null;
		m_PVPSupport = Singleton<ClubManager>.Instance.AllySupportCard;
		m_IsForCreateAllStarMatch = false;

		// The working copy is rebuilt from the club ally array and ace index; m_nTeamIndex and
		// m_TeamFormation are not changed here.
		m_TeamFormationCopy.FromArrayData(Singleton<ClubManager>.Instance.AllyTeam, Singleton<ClubManager>.Instance.AllyAceIndex);
		UpdateTeamIndexLabel();

        Singleton<BattleInfo>.Instance.AllStarRoomSID = 0L;

		m_ParentBack.Find("BtnLeft").gameObject.SetActive(false);
		m_ParentBack.Find("BtnRight").gameObject.SetActive(false);
		m_ParentBack.Find("FormationIndex").gameObject.SetActive(false);
		m_TeamFormationBtn.gameObject.SetActive(false);

		m_MatchWeather.SetWeather(m_eWeather, false, true, true);

		m_MatchWeatherInfoDetail.SetWeather(m_eWeather, true, false, false);

		// The second weather icon and its detail are shown only when the enemy has a weather.
		if (eWEATHER.NONE != m_eWeatherExt) {
			m_MatchWeatherExt.gameObject.SetActive(true);

			m_MatchWeatherExt.SetWeather(m_eWeatherExt, false, true, true);

			m_MatchWeatherExtInfoDetail.SetWeather(m_eWeatherExt, true, false, false);
		} else {
			m_MatchWeatherExt.gameObject.SetActive(false);
		}

		SetWeatherEffect();

		SetRevisionMatch();

		SetRivalPlayerCardObject();
		SetClubPVPRivalPlayerCards(false);
		SetUserPlayerCardObject();

		InvenCard AceCard = Singleton<ClubManager>.Instance.GetAllyAceInfo();
		
		SetPanel(m_ParentLeftPanel, AceCard);
		SetPanel(m_ParentRightPanel, null);

		Singleton<MatchManager>.Instance.PlayMatchId = 0;

		m_CreateCompleteThumbnail = true;

		UpdateBackGround(m_ShowPlayer);

		setOpen();
	}

	/// <summary>
	/// Per-frame drag handling for user thumbnails: first a possible move to another row, then
	/// horizontal swaps within the row. It runs only after the thumbnails are complete, on the user
	/// view, and while a thumbnail sits in the shared drag slot.
	/// </summary>
	void Update()
	{
		if(m_CreateCompleteThumbnail && m_ShowPlayer == ePLAYER.PLAYER_USER && MovingThumbObject != null)
		{
			// A row change rebuilds the layout of two rows, so swaps are skipped for that frame.
			if(CheckMovModifiedPosY())
				return;

			int OriginPos = MovingThumbCardPos;
			Transform ParentMovingThumb = m_ParentUserCards.Find(string.Format("POS_{0}", OriginPos));
			MenuCardThumbBase MovingThumb = MovingThumbObject.GetComponent<MenuCardThumbBase>();
			MenuCardThumbBase[] ThumbObjects = ParentMovingThumb.GetComponentsInChildren<MenuCardThumbBase>();
			for(int i = 0; i < ThumbObjects.Length; ++i)
			{
				TweenPosition TweenObject = ThumbObjects[i].GetComponent<TweenPosition>();

				// A neighbour is swapped only when it is not the dragged thumbnail, is not already
				// tweening, and its collider test reports the dragged x as overlapping.
				if(ThumbObjects[i].gameObject != MovingThumbObject && TweenObject != null && !TweenObject.enabled && ThumbObjects[i].IsMoveCollider(MovingThumbObject.transform.localPosition.x))
				{
					// Neighbours more than two slot widths (200 units) away are skipped, so a fast
					// drag swaps one step at a time instead of jumping across the row.
					float fDist = Mathf.Abs(ThumbObjects[i].ColliderPosX - MovingThumb.ColliderPosX);
					if(fDist > c_fCardItemWidth * 2f)
						continue;

					// 위치 이동
					float ColliderPosXTemp = ThumbObjects[i].ColliderPosX;
					ThumbObjects[i].ColliderPosX = MovingThumb.ColliderPosX;
					MovingThumb.ColliderPosX = ColliderPosXTemp;

					// 인덱스 이동
					int nIndexTemp = ThumbObjects[i].m_nIndex;
					int nMovingIndex = MovingThumb.m_nIndex;
					ThumbObjects[i].m_nIndex = nMovingIndex;
					MovingThumb.m_nIndex = nIndexTemp;

					m_UserPosInvenCardList[OriginPos].Swap( nIndexTemp, nMovingIndex );	// 리스트도 갱신
					// The helper card is not part of the team formation, so swaps involving it
					// change only the view list. For other swaps, slot indices past the helper are
					// shifted down by one: with the helper at index 1, swapping indices 2 and 3
					// swaps formation slots 1 and 2.
					if(!(MovingThumb is MenuCardThumbFriend) && !(ThumbObjects[i] is MenuCardThumbFriend))
					{
						int nCardPosFrom = nIndexTemp;
						int nCardPosTo = nMovingIndex;
						if (ThumbFriendCardPos == OriginPos)
						{
							if (ThumbFriendCardIndex < nCardPosFrom) nCardPosFrom--;
							if (ThumbFriendCardIndex < nCardPosTo) nCardPosTo--;
						}
						// Row index maps to formation position value row + 1, the same mapping the
						// Create methods use.
						m_TeamFormationCopy.SwapCard((eChPosition)(OriginPos+1), nCardPosFrom, nCardPosTo);	// 공수별 실제 위치 갱신
					}
					
					// Tweens the neighbour from where it stands to its new collider x, keeping its
					// y.
					TweenObject.from = TweenObject.transform.localPosition;
					TweenObject.to = new Vector3( ThumbObjects[i].ColliderPosX, ThumbObjects[i].transform.localPosition.y );
					TweenObject.Play( true );
					TweenObject.Reset();
				}
			}
		}
	}

	/// <summary>
	/// Decides whether the dragged thumbnail has moved vertically nearer to another row than to its
	/// own, and if so moves it there. Returns true only when a row change happened; returns false
	/// while the thumbnail is still tweening.
	/// </summary>
	private bool CheckMovModifiedPosY()
	{
		MenuCardThumbBase MovingThumb = MovingThumbObject.GetComponent<MenuCardThumbBase>();
		if (MovingThumb == null) return false;

		TweenPosition TweenObject = MovingThumbObject.GetComponent<TweenPosition>();
		if (TweenObject != null && TweenObject.enabled) return false;

		Transform MovingThumbTrans = MovingThumbObject.transform;
		// The thumbnail's y expressed in the parent's space, so it can be compared with each row's
		// y.
		float fTargetFloadPosY = MovingThumbTrans.localPosition.y + MovingThumbTrans.parent.localPosition.y;

		// The starting best distance is the offset from its own row, so a row wins only if it is
		// strictly closer. Example: own row at 50 and local y -70 gives 70; a row at -50 is 30
		// away from -20, so that row is chosen.
		float fDestDist = Mathf.Abs(MovingThumbTrans.localPosition.y);
		int nReCalNewPosY = MovingThumb.m_nPos;

		for (int i = 0; i < m_UserPosInvenCardList.Length; i++)
		{
			Transform TargetParentThumbs = m_ParentUserCards.Find(string.Format("POS_{0}", i));

			float gap = Mathf.Abs(TargetParentThumbs.localPosition.y - fTargetFloadPosY);
			if (gap < fDestDist)
			{
				nReCalNewPosY = i;
				fDestDist = gap;
			}
		}

		if (MovingThumb.m_nPos != nReCalNewPosY)
		{
			MoveThumbPosY(MovingThumb.m_nPos, nReCalNewPosY);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Moves the dragged thumbnail from row "from" to row "to": it closes the gap in the source
	/// row, opens a slot in the target row at the nearest x, re-tweens the affected neighbours, and
	/// moves the card between the row lists. m_TeamFormationCopy is not changed here.
	/// </summary>
	private void MoveThumbPosY(int from, int to)
	{
		MenuCardThumbBase MovingThumb = MovingThumbObject.GetComponent<MenuCardThumbBase>();
		Transform MovingThumbTrans = MovingThumbObject.transform;

		Transform FromPosParent = m_ParentUserCards.Find(string.Format("POS_{0}", from));
		// The source row is laid out for Count - 1 cards, because the dragged card is leaving it.
		float fMinPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[from].Count-1, c_fCardSpace);
		MenuCardThumbBase[] ThumbObjects = FromPosParent.GetComponentsInChildren<MenuCardThumbBase>();
		
		for(int i = 0; i < ThumbObjects.Length; ++i)
		{
			MenuCardThumbBase AnotherThumb = ThumbObjects[i].GetComponent<MenuCardThumbBase>();
			if (MovingThumb.gameObject == AnotherThumb.gameObject)
				continue;
			
			// Neighbours to the right of the gap move one index left; their x is recomputed as
			// firstX + index * 110.
			if (AnotherThumb.m_nIndex > MovingThumb.m_nIndex)
				AnotherThumb.m_nIndex -= 1;

			float fNewPosX = fMinPosX + ((float)AnotherThumb.m_nIndex * (c_fCardItemWidth + c_fCardSpace));
			AnotherThumb.SetColliderPos(fNewPosX);

			Vector3 LocalPos = AnotherThumb.transform.localPosition;

			TweenPosition MoveObject = AnotherThumb.GetComponent<TweenPosition>();
			MoveObject.from = LocalPos;
			LocalPos.x = fNewPosX;
			MoveObject.to = LocalPos;
			MoveObject.Play(true);
			MoveObject.Reset();
		}
		
		Transform ToPosParent = m_ParentUserCards.Find(string.Format("POS_{0}", to));
		// The target row is laid out for Count + 1 slots to make room for the incoming card.
		fMinPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[to].Count + 1, c_fCardSpace);

		// 위치 비교
		float fMovingThumbPosX = MovingThumbTrans.localPosition.x;
		float fDestDist = float.MaxValue;
		// Picks the slot whose x is nearest the thumbnail's current x. Example: with slots at
		// -165, -55, 55 and 165 and the thumbnail at 20, slot 2 (55) is chosen.
		for (int i = 0; i < m_UserPosInvenCardList[to].Count + 1; ++i)
		{
			float fNewPosX = fMinPosX + ((float)i * (c_fCardItemWidth + c_fCardSpace));

			float fDist = Mathf.Abs(fNewPosX - fMovingThumbPosX);
			if (fDist < fDestDist)
			{
				MovingThumb.m_nIndex = i;
				MovingThumb.SetColliderPos(fNewPosX);
				fDestDist = fDist;
			}
		}

		// The dragged thumbnail is not yet a child of the target row, so this loop shifts only the
		// existing cards at or after the chosen index one slot to the right.
		ThumbObjects = ToPosParent.GetComponentsInChildren<MenuCardThumbBase>();
		for (int i = 0; i < ThumbObjects.Length; ++i)
		{
			MenuCardThumbBase AnotherThumb = ThumbObjects[i].GetComponent<MenuCardThumbBase>();

			if (AnotherThumb.m_nIndex >= MovingThumb.m_nIndex)
				AnotherThumb.m_nIndex += 1;

			float fNewPosX = fMinPosX + ((float)AnotherThumb.m_nIndex * (c_fCardItemWidth + c_fCardSpace));
			AnotherThumb.SetColliderPos(fNewPosX);

			Vector3 LocalPos = AnotherThumb.transform.localPosition;

			TweenPosition MoveObject = AnotherThumb.GetComponent<TweenPosition>();
			MoveObject.from = LocalPos;
			LocalPos.x = fNewPosX;
			MoveObject.to = LocalPos;
			MoveObject.Play(true);
			MoveObject.Reset();
		}

		// Reparenting happens only after both loops, so neither loop moves the dragged thumbnail
		// itself.
		MovingThumbTrans.parent = ToPosParent;
		m_UserPosInvenCardList[from].Remove(MovingThumb.m_InvenCard);
		m_UserPosInvenCardList[to].Insert(MovingThumb.m_nIndex, MovingThumb.m_InvenCard);
		MovingThumb.m_nPos = to;

		// Drag bounds are recomputed for the new row's card count.
		ResetMovThumbDragObject();
	}

	/// <summary>
	/// Release handler attached to every thumbnail built here: tweens the released thumbnail back
	/// to its collider x at y 0 and z -1 over 0.2 seconds, then re-checks the extra colosseum entry
	/// conditions.
	/// </summary>
	private void FriendThumbUnPress()
	{
		MenuCardThumbBase MovingThumb = MovingThumbObject.GetComponent<MenuCardThumbBase>();

		Vector3 to = new Vector3(MovingThumb.ColliderPosX, 0f, -1f);
		TweenPosition TweenObject = TweenPosition.Begin(MovingThumbObject, c_fThumbMoveTime, to);
		SetColoExtEnterConditionEffect();
	}


	/// <summary>
	/// Sets the drag limits of the thumbnail in the shared drag slot. The x range runs from the
	/// first to the last slot of its current row; for example, a row of 4 spans firstX to firstX +
	/// 330.
	/// </summary>
	public void ResetMovThumbDragObject()
	{
		MenuCardThumbBase MovingThumb = MovingThumbObject.GetComponent<MenuCardThumbBase>();
		int MaxIndex = m_UserPosInvenCardList[MovingThumbCardPos].Count;
		float fMinPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, MaxIndex, c_fCardSpace);
		float fMaxPosX = fMinPosX + ((float)(MaxIndex-1) * (c_fCardItemWidth + c_fCardSpace));

		// y축 이동 (탑/버텀 BG 사이)
		float fParentLocalPosY = MovingThumbObject.transform.parent.localPosition.y;
		// Only the helper thumbnail can move vertically, between the y of row POS_2 and row POS_0
		// measured from its current row; other thumbnails get a y range of 0.
		float fMovingThumbOffsetLocalPosY = (MovingThumb is MenuCardThumbFriend) ? (m_ParentUserCards.Find(string.Format("POS_{0}", 0)).localPosition.y - fParentLocalPosY) : 0f;
		float fMovingThumbOffsetLocalPosYBtm = (MovingThumb is MenuCardThumbFriend) ? (m_ParentUserCards.Find(string.Format("POS_{0}", 2)).localPosition.y - fParentLocalPosY) : 0f;
		UIDragObjectLimit DragObjectLimit = MovingThumbObject.GetComponent<UIDragObjectLimit>();
		DragObjectLimit.LimitStartPos = new Vector3(fMinPosX, fMovingThumbOffsetLocalPosYBtm, -1f);
		DragObjectLimit.LimitEndPos = new Vector3(fMaxPosX, fMovingThumbOffsetLocalPosY, -1f);
	}
	#endregion


	#region BASE_FUNC
	public override void setOpen()
	{
		base.setOpen();
		
		// The top info panel opens and closes together with this view.
		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setOpen();
	}
	
	public override void setClose()
	{
		base.setClose();
		
		m_ParentTopInfo.GetComponent<SimpleComeOutBehaviour>().setClose();
	}
	#endregion


	#region CREATE_POSITION_CARD_THUMB
	/// <summary>
	/// Instantiates a regular card thumbnail prefab under the given row, resets its local scale and
	/// position, and fills in the portrait and the localized level text. Callers set the final x.
	/// </summary>
	GameObject CreateCardThumbnail(InvenCard InvenCardData, Transform Parent)
	{
		GameObject NewObj = Instantiate(Resources.Load("Prefab/Main/CardThumb")) as GameObject;
		NewObj.transform.parent = Parent;
		NewObj.transform.localScale = Vector3.one;
		NewObj.transform.localPosition = Vector3.zero;

		// The release handler is attached to regular thumbnails as well as helper ones.
		NewObj.GetComponent<UIDragObjectLimit>().ActionUnPress = FriendThumbUnPress;

		MenuCardThumb CardThumb = NewObj.GetComponent<MenuCardThumb>();

		UISprite pTex = CardThumb.SprTexCard.GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(pTex, InvenCardData);

		CardThumb.LabelLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), InvenCardData.Lv);

		return NewObj;
	}


	/// <summary>
	/// Same as CreateCardThumbnail but uses the helper prefab and records the thumbnail in
	/// m_ThumbFriend, so the last helper created is the one whose row and slot are saved.
	/// </summary>
	GameObject CreateCardThumbnailFriend(InvenCard InvenCardData, Transform Parent)
	{
		GameObject NewObj = Instantiate(Resources.Load("Prefab/Main/CardThumbFriend")) as GameObject;
		NewObj.transform.parent = Parent;
		NewObj.transform.localScale = Vector3.one;
		NewObj.transform.localPosition = Vector3.zero;

		NewObj.GetComponent<UIDragObjectLimit>().ActionUnPress = FriendThumbUnPress;

		MenuCardThumbFriend CardThumb = NewObj.GetComponent<MenuCardThumbFriend>();

		UISprite pTex = CardThumb.SprTexCard.GetComponent<UISprite>();
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(pTex, InvenCardData);

		CardThumb.LabelLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), InvenCardData.Lv);

		m_ThumbFriend = CardThumb;

		return NewObj;
	}


	/// <summary>
	/// 도감에서 수정사항 있을 시, 현재 출전정보 카드이미지 Refresh
	/// - 베이스 id로 체크하여 Refresh - 결합상품 카드까지 포함하여 refresh 하도록.
	/// </summary>
	public void RefreshUserPlayerCardImg(int card_base_id)
	{
		for (int i = 0; i < m_UserCardObjectList.Count; i++)
		{
			GameObject objCard = m_UserCardObjectList[i];
			if (objCard == null)
				continue;

			MenuCardThumbBase CardThumb = objCard.GetComponent<MenuCardThumbBase>();
			if (CardThumb.m_InvenCard != null && CardThumb.m_InvenCard.CharInfo.Ch_Number == card_base_id)
			{
				CardThumb.RefreshCardImg();
			}
		}

		InvenCard ace = m_TeamFormationCopy.Ace;
		if (ace == null) ace = m_TeamFormationCopy.GetExceptionAceCard();
		// The ace, or GetExceptionAceCard's result when there is none, must be non-null here.
		if (ace.CharInfo.Ch_Number == card_base_id)
		{
			SetPanel(m_ParentLeftPanel, ace);
		}
	}


	/// <summary>
	/// 팀의 특정 포지션 영역에 해당하는 부모 대상에 카드 생성
	/// </summary>

	// 유저 카드 생성
	void CreateUserPlayerCards(eCHAPTER eChapterType)
	{
		InvenCard AceCard = m_TeamFormationCopy.Ace;
		if (AceCard == null) AceCard = m_TeamFormationCopy.GetExceptionAceCard();

		// Slots per row, forward to goalkeeper; the helper card makes one row four long.
		int[] nPosPlayerCnt = new int[] { 3, 3, 3, 1 };

		m_UserPosInvenCardList = new List<InvenCard>[4] {null, null, null, null};
		for (int i = 0; i <= 3; i++)
		{
			m_UserPosInvenCardList[i] = new List<InvenCard>();
			for (int j = 0; j < nPosPlayerCnt[i]; ++j)
			{
				// Every slot goes through GetCardExceptionExtra with a level and element: the
				// fixed level 5 with no element during the normal tutorial, otherwise the ace's
				// level and first element.
				if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
				{
					m_UserPosInvenCardList[i].Add( m_TeamFormationCopy.GetCardExceptionExtra((eChPosition)(i + 1), j, c_nUserExtraLevel, eChElement.nothing) );
				}
				else
				{
					m_UserPosInvenCardList[i].Add( m_TeamFormationCopy.GetCardExceptionExtra((eChPosition)(i + 1), j, AceCard.Lv, AceCard.CharInfo.Ch_Elements[0]) );
				}
			}
		}

        int a_nPos = -1;
        int a_nIndex = -1;
		// A backed-up helper spot restores the user's earlier placement for this team; otherwise
		// the helper is appended to the row given by its position value minus 1, and a goalkeeper
		// helper goes one row lower still.
		if (LoadBackupFormationData(out a_nPos, out a_nIndex))
		{
            m_UserPosInvenCardList[a_nPos].Insert(a_nIndex, m_Friend.CardInfo);
		}
		else
		{
            a_nPos = (int)m_Friend.CardInfo.CharInfo.Ch_Position - 1;
            if (m_Friend.CardInfo.CharInfo.Ch_Position == eChPosition.GK) --a_nPos;
            m_UserPosInvenCardList[a_nPos].Add(m_Friend.CardInfo);
		}


		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			Transform ParentPosArea = m_ParentUserCards.Find( string.Format("POS_{0}", i) );
			// The first slot x for this row's card count, with later slots 110 units apart.
			float fCenterPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[i].Count, c_fCardSpace);

			for (int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				InvenCard CardInfo = m_UserPosInvenCardList[i][j];
				// Ace and helper are identified by reference against the cards placed in the
				// lists.
				bool isAce = (AceCard == CardInfo) ? true : false;
				bool isFriend = (m_Friend.CardInfo == CardInfo) ? true : false;
				GameObject CreateCard = null;
				if (!isFriend)
				{
					CreateCard = CreateCardThumbnail(CardInfo, ParentPosArea);
				}
				else if (isFriend)
				{
					CreateCard = CreateCardThumbnailFriend(CardInfo, ParentPosArea);
					// Only the helper thumbnail is flagged as movable.
					CreateCard.GetComponent<MenuCardThumbBase>().SetMoving(true);
				}

				MenuCardThumbBase CardItem = CreateCard.GetComponent<MenuCardThumbBase>();

				CardItem.Init( CardInfo, i, j, isAce, isFriend, true, m_eWeather );
                // Chain effects are computed against the friend card and the rival Card list,
                // which must already be built.
                if (eChapterType != eCHAPTER.CLUB) CardItem.UpdateChainEff(m_TeamFormationCopy, CurFriendCard, CurRivalCardList);

				float fPosX = fCenterPosX + ((float)j * (c_fCardItemWidth+c_fCardSpace));
				CreateCard.transform.localPosition = Vector3.right * fPosX;
				CardItem.SetColliderPos( fPosX );

				if (isFriend)
				{
					// The helper thumbnail is offset by -1 on z, matching the z that drag limits
					// and release tweens use.
					CreateCard.transform.localPosition = CreateCard.transform.localPosition + Vector3.back;
				}

				m_UserCardObjectList.Add(CreateCard);
			}
		}

        // Reads the shared drag slot, so a thumbnail must occupy it by this point.
        ResetMovThumbDragObject();
	}

	/// <summary>
	/// PVP 유저 카드 생성 
	/// - AI 또는 가상영웅 출전
	/// </summary>
	void CreatePVPUserPlayerCards() {

		InvenCard AceCard = m_TeamFormationCopy.Ace;
		if (AceCard == null)
			AceCard = m_TeamFormationCopy.GetExceptionAceCard();

		int[] nPosPlayerCnt = new int[] { 3, 3, 3, 1 };

		m_UserPosInvenCardList = new List<InvenCard>[4] {null, null, null, null};
		for (int i = 0; i <= 3; i++)
		{
			m_UserPosInvenCardList[i] = new List<InvenCard>();
			for (int j = 0; j < nPosPlayerCnt[i]; ++j)
			{
				m_UserPosInvenCardList[i].Add( m_TeamFormationCopy.GetCardExceptionExtra((eChPosition)(i + 1), j, AceCard.Lv, AceCard.CharInfo.Ch_Element) );
			}
		}
		
		InvenCard pvpSupportCard = m_TeamFormationCopy.GetCard(eChPosition.PVP,0);
		if (pvpSupportCard == null) {
			pvpSupportCard = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra((eChPosition.MF), AceCard.Lv, AceCard.CharInfo.Ch_Element);
		}
		// Stored so the team switch coroutine and later rebuilds use the same support card.
		m_PVPSupport = pvpSupportCard;

		int a_nPos = -1;
		int a_nIndex = -1;
		if (LoadBackupFormationData(out a_nPos, out a_nIndex))
		{
			m_UserPosInvenCardList[a_nPos].Insert(a_nIndex, pvpSupportCard);
		}
		else
		{
			a_nPos = (int)pvpSupportCard.CharInfo.Ch_Position - 1;
			if (pvpSupportCard.CharInfo.Ch_Position == eChPosition.GK) --a_nPos;
			m_UserPosInvenCardList[a_nPos].Add(pvpSupportCard);
		}

		
		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			Transform ParentPosArea = m_ParentUserCards.Find( string.Format("POS_{0}", i) );
			float fCenterPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[i].Count, c_fCardSpace);
			
			for (int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				InvenCard CardInfo = m_UserPosInvenCardList[i][j];
				bool isAce = (AceCard == CardInfo) ? true : false;
				bool isFriend = (pvpSupportCard == CardInfo) ? true : false;
				GameObject CreateCard = null;
				if (!isFriend)
				{
					CreateCard = CreateCardThumbnail(CardInfo, ParentPosArea);
				}
				else if (isFriend)
				{
					CreateCard = CreateCardThumbnailFriend(CardInfo, ParentPosArea);
					CreateCard.GetComponent<MenuCardThumbBase>().SetMoving(true);
				}
				
				MenuCardThumbBase CardItem = CreateCard.GetComponent<MenuCardThumbBase>();
				
				CardItem.Init( CardInfo, i, j, isAce, isFriend, true, m_eWeather );
				// The trailing true flags the PvP variant of the chain effect calculation.
				CardItem.UpdateChainEff(m_TeamFormationCopy, CurFriendCard, CurRivalCardList, true);
				
				float fPosX = fCenterPosX + ((float)j * (c_fCardItemWidth+c_fCardSpace));
				CreateCard.transform.localPosition = Vector3.right * fPosX;
				CardItem.SetColliderPos( fPosX );
				
				if (isFriend)
				{
					CreateCard.transform.localPosition = CreateCard.transform.localPosition + Vector3.back;
				}
				
				m_UserCardObjectList.Add(CreateCard);
			}
		}
		
		ResetMovThumbDragObject();
	}
	
	/// <summary>
	/// Club PvP user rows: takes AllyTeam entries 0 to 9 in order (3, 3, 3, 1 per row) and appends
	/// the ally support card by its position. No backup or saved placement is read, and no chain
	/// effects are shown.
	/// </summary>
	void CreateClubAllyPlayerCards() {
		InvenCard AceCard = Singleton<ClubManager>.Instance.GetAllyAceInfo();
		
		int[] nPosPlayerCnt = new int[] { 3, 3, 3, 1 };
		
		m_UserPosInvenCardList = new List<InvenCard>[4] {null, null, null, null};
		int AllyTeamPos = 0;
		for (int i = 0; i <= 3; i++)
		{
			m_UserPosInvenCardList[i] = new List<InvenCard>();
			for (int j = 0; j < nPosPlayerCnt[i]; ++j)
			{
				m_UserPosInvenCardList[i].Add( Singleton<ClubManager>.Instance.AllyTeam[AllyTeamPos++] );
			}
		}
		
		InvenCard pvpSupportCard = Singleton<ClubManager>.Instance.AllySupportCard;
		int a_nPos = -1;
		int a_nIndex = -1;
		a_nPos = (int)pvpSupportCard.CharInfo.Ch_Position - 1;
		if (pvpSupportCard.CharInfo.Ch_Position == eChPosition.GK) --a_nPos;
		m_UserPosInvenCardList[a_nPos].Add(pvpSupportCard);
		
		
		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			Transform ParentPosArea = m_ParentUserCards.Find( string.Format("POS_{0}", i) );
			float fCenterPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_UserPosInvenCardList[i].Count, c_fCardSpace);
			
			for (int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				InvenCard CardInfo = m_UserPosInvenCardList[i][j];
				bool isAce = (AceCard == CardInfo) ? true : false;
				bool isFriend = (pvpSupportCard == CardInfo) ? true : false;
				GameObject CreateCard = null;
				if (!isFriend)
				{
					CreateCard = CreateCardThumbnail(CardInfo, ParentPosArea);
				}
				else if (isFriend)
				{
					CreateCard = CreateCardThumbnailFriend(CardInfo, ParentPosArea);
					CreateCard.GetComponent<MenuCardThumbBase>().SetMoving(true);
				}
				
				MenuCardThumbBase CardItem = CreateCard.GetComponent<MenuCardThumbBase>();
				
				// Club ally thumbnails are initialised with the enemy weather m_eWeatherExt rather
				// than m_eWeather.
				CardItem.Init( CardInfo, i, j, isAce, isFriend, true, m_eWeatherExt );
				
				float fPosX = fCenterPosX + ((float)j * (c_fCardItemWidth+c_fCardSpace));
				CreateCard.transform.localPosition = Vector3.right * fPosX;
				CardItem.SetColliderPos( fPosX );
				
				if (isFriend)
				{
					CreateCard.transform.localPosition = CreateCard.transform.localPosition + Vector3.back;
				}
				
				m_UserCardObjectList.Add(CreateCard);
			}
		}
		
		ResetMovThumbDragObject();
	}


	/// <summary>
	/// 적 카드 생성
	/// </summary>
	void CreateRivalPlayerCards()
	{
		#region int [] 선수 데이터
		int [] nPlayerID = new int[16]
		{
			m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4
			, m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4
			, m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4
			, m_Match.match_player_g, 0, 0, 0
		};

		int [] nPlayerLv = new int[16]
		{
            m_Match.match_player_f1_lv, m_Match.match_player_f2_lv, m_Match.match_player_f3_lv, m_Match.match_player_f4_lv
            , m_Match.match_player_m1_lv, m_Match.match_player_m2_lv, m_Match.match_player_m3_lv, m_Match.match_player_m4_lv
            , m_Match.match_player_d1_lv, m_Match.match_player_d2_lv, m_Match.match_player_d3_lv, m_Match.match_player_d4_lv
            , m_Match.match_player_g_lv, 0, 0, 0
		};
		#endregion

		#region int[] 한 포지션 당 선수 카운트 데이터
		int [] arPosCnt = new int[4] { 0, 0, 0, 0 };
		// Counts non-zero ids per block; the creation loop then takes the first count entries of
		// each block, so ids are expected to be packed at the start of their block.
		for (int i = 0; i < 4; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				if (nPlayerID[i*4+j] != 0)
				{
					arPosCnt[i] += 1;
				}
			}
		}
		#endregion
	
		#region byte [] 스킬 레벨 데이터
		// Existing comment aside: every slot defaults to {1, 0, 0, 0}, and a positive match skill
		// level overrides all four entries with that level.
		byte[] GenieLv = new byte[] { 1, 0, 0, 0 };		// 스킬 슬롯 개수
		if(m_Match != null && m_Match.match_skill_lv > 0)
		{
			for(int i = 0; i < GenieLv.Length; ++i)
				GenieLv[i] = (byte)m_Match.match_skill_lv;
		}
		#endregion

		// Card Object List 초기화
		m_RivalPosInvenCardList = new List<InvenCard>[4] {null, null, null, null};
        for (int i = 0; i <= 3; i++)
		{
			m_RivalPosInvenCardList[i] = new List<InvenCard>();
			int nPosStartIdx = i * 4;
			
			#region 선수카드 생성
			for (int j = 0; j < arPosCnt[i]; ++j)
			{
				InvenCard FriendCard = null;
				// A ranked match record uses the colosseum champion level for every card instead
				// of each slot's own level.
				if(m_Match is RMatch)
					FriendCard = new InvenCard( HandleGenerator.Instance.Gen(), nPlayerID[nPosStartIdx+j], (ushort)Singleton<ColosseumManager>.Instance.ChampMatchLv, 0, 0, 0, 0, 0, 0, 0, GenieLv, null, 0, 0, 0, 0, 0L, false);
				else
					FriendCard = new InvenCard( HandleGenerator.Instance.Gen(), nPlayerID[nPosStartIdx+j], (ushort)nPlayerLv[nPosStartIdx+j], 0, 0, 0, 0, 0, 0, 0, GenieLv, null, 0, 0, 0, 0, 0L, false);
				// Generated rival cards are marked as having no owner.
				FriendCard.CardOwner = eINVENCARD_OWN.NONE;
				m_RivalPosInvenCardList[i].Add( FriendCard );
			}
			#endregion
		}

		// 포지션별 조정
		int nPosIdx = m_RivalPosInvenCardList.Length-1;
        for (int i = 0; i < m_RivalPosInvenCardList.Length; ++i)
		{
			Transform ParentPosArea = m_ParentRivalCards.Find( string.Format("POS_{0}", nPosIdx) );
			float fCenterPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_RivalPosInvenCardList[i].Count, c_fCardSpace);

			for (int j = 0; j < m_RivalPosInvenCardList[i].Count; ++j)
			{
				InvenCard CardInfo = m_RivalPosInvenCardList[i][j];
				// The rival ace is found by character id, so every card sharing that id is
				// flagged.
				bool isAce = (CardInfo.CharInfo.Ch_ID == m_Match.match_player_ace) ? true : false;
				GameObject CreateCard = null;

				CreateCard = CreateCardThumbnail(CardInfo, ParentPosArea);
				CreateCard.GetComponent<MenuCardThumbBase>().Init( CardInfo, i, j, isAce, false, false, m_eWeather, false, m_Match );

				float fPosX = fCenterPosX + ((float)j * (c_fCardItemWidth+c_fCardSpace));
				CreateCard.transform.localPosition = Vector3.right * fPosX;
				CreateCard.GetComponent<MenuCardThumbBase>().SetColliderPos(fPosX);

				m_RivalCardObjectList.Add(CreateCard);
			}

			--nPosIdx;
		}
	}

	/// <summary>
	/// Builds PvP rival thumbnails from a 10-card team array plus a support card, using the same 3,
	/// 3, 3, 1 layout and mirrored row order as the match version. The ace is matched by handle.
	/// </summary>
	void CreatePVPRivalPlayerCards(InvenCard TargetAceCard, InvenCard PVPSupportCard, InvenCard[] TeamInfo)
	{
		#region int[] 한 포지션 당 선수 카운트 데이터
		int[] arPosCnt = new int[4] { 3, 3, 3, 1 };
		#endregion

		// Card Object List 초기화
		m_RivalPosInvenCardList = new List<InvenCard>[4] {null, null, null, null};
		int dataCounter = 0;
		for (int i = 0; i <= 3; i++)
		{
			m_RivalPosInvenCardList[i] = new List<InvenCard>();
			
			#region 선수카드 생성
			for (int j = 0; j < arPosCnt[i]; ++j)
			{
				// Inserting at the front reverses each row: TeamInfo[0..2] ends up as [2, 1, 0].
				m_RivalPosInvenCardList[i].Insert(0, TeamInfo[dataCounter]);

				dataCounter++;
			}
			#endregion
		}
		// A support card with id 0 is treated as absent and replaced by a generated midfield card
		// at the target ace's level and first element.
		if (PVPSupportCard.ID == 0) {
			PVPSupportCard = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra((eChPosition.MF), TargetAceCard.Lv, TargetAceCard.CharInfo.Ch_Elements[0]);
		}

		int a_nPos = (int)PVPSupportCard.CharInfo.Ch_Position - 1;
		if (PVPSupportCard.CharInfo.Ch_Position == eChPosition.GK) --a_nPos;
		m_RivalPosInvenCardList[a_nPos].Add(PVPSupportCard);

		// 포지션별 조정
		int nPosIdx = m_RivalPosInvenCardList.Length-1;
        for (int i = 0; i < m_RivalPosInvenCardList.Length; ++i)
		{
			Transform ParentPosArea = m_ParentRivalCards.Find( string.Format("POS_{0}", nPosIdx) );
			float fCenterPosX = UIUtil.GetFirstPositionByCenterAlign(0f, c_fCardItemWidth, m_RivalPosInvenCardList[i].Count, c_fCardSpace);

			for (int j = 0; j < m_RivalPosInvenCardList[i].Count; ++j)
			{
				InvenCard CardInfo = m_RivalPosInvenCardList[i][j];
				bool isAce = (CardInfo.Handle == TargetAceCard.Handle) ? true : false;
				GameObject CreateCard = null;

				CreateCard = CreateCardThumbnail(CardInfo, ParentPosArea);
				CreateCard.GetComponent<MenuCardThumbBase>().Init( CardInfo, i, j, isAce, false, false, m_eWeather );

				float fPosX = fCenterPosX + ((float)j * (c_fCardItemWidth+c_fCardSpace));
				CreateCard.transform.localPosition = Vector3.right * fPosX;
				CreateCard.GetComponent<MenuCardThumbBase>().SetColliderPos(fPosX);

				m_RivalCardObjectList.Add(CreateCard);
			}

			--nPosIdx;
		}
	}

	#endregion


	#region SET_PLAYERS
	/// <summary>
	/// Rebuilds all user thumbnails: destroys the old objects, empties and drops the row lists,
	/// chooses the builder by mode, then updates the team rank and the extra colosseum checks.
	/// </summary>
	void SetUserPlayerCardObject()
	{
		for(int i=0; i<m_UserCardObjectList.Count; ++i)
		{
			GameObject PreObj = m_UserCardObjectList[i];
			if(PreObj != null)
			{
				Destroy( PreObj );
			}
		}
		m_UserCardObjectList.Clear();

		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			if(m_UserPosInvenCardList[i] != null)
			{
				m_UserPosInvenCardList[i].Clear();
			}
		}
		// The array is nulled because each builder allocates a new one.
		m_UserPosInvenCardList = null;

        if (m_eGameType == eCONTENT.PVP)
        {
	        if (m_eChapterType == eCHAPTER.CLUB)
		        CreateClubAllyPlayerCards();
	        else
                CreatePVPUserPlayerCards();
        }
        else
        {
            CreateUserPlayerCards(m_eChapterType);
        }

		SetTeamRank(true, m_UserPosInvenCardList);

		SetColoExtEnterConditionEffect();
	}


	/// <summary>
	/// Only in the extra colosseum chapter: asks ColosseumExtManager which cards break the entry
	/// rule for this match, marks those thumbnails, and shows the invalid team alert.
	/// </summary>
	void SetColoExtEnterConditionEffect()
	{
		if (m_eGameType == eCONTENT.COLOSSEUM && m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			Singleton<ColosseumExtManager>.Instance.SetMatchType(m_Match.match_id);

			List<InvenCard> cardList = new List<InvenCard>();
			eC2MATCHTYPE reason = Singleton<ColosseumExtManager>.Instance.GetReasonInvalidEnter(m_UserPosInvenCardList, ref cardList);
			if(reason != eC2MATCHTYPE.NOTHING)
				SetShowInvalidToCards(cardList);
			else
				SetShowInvalidToCards(false);

			bool showalert = reason != eC2MATCHTYPE.NOTHING;
			// When the only offending card is the friend's, the cards are still marked but the
			// alert stays hidden.
			if (showalert && cardList.Count == 1 && cardList[0].CardOwner == eINVENCARD_OWN.FRIEND)
				showalert = false;

			ParentTeamFormationInvalid.gameObject.SetActive(showalert);

			// The alert tween is restarted every time and left enabled only while the alert is
			// shown.
			TweenAlpha TweenObject = ParentTeamFormationInvalid.GetComponent<TweenAlpha>();
			TweenObject.Initialize();
			TweenObject.Reset();
			TweenObject.Play(true);
			TweenObject.enabled = showalert;
		}
	}


	/// <summary>
	/// Rebuilds all rival thumbnails: destroys the old ones, then builds them from the club or PvP
	/// target data (team entries 0 to 9 plus the support card at index 10) or from the match
	/// record, and updates the rank display.
	/// </summary>
	void SetRivalPlayerCardObject()
	{
		for(int i=0; i<m_RivalCardObjectList.Count; ++i)
		{
			GameObject PreObj = m_RivalCardObjectList[i];
			if(PreObj != null)
			{
				Destroy( PreObj );
			}
		}
		m_RivalCardObjectList.Clear();

		for (int i = 0; i < m_RivalPosInvenCardList.Length; ++i)
		{
			if(m_RivalPosInvenCardList[i] != null)
			{
				m_RivalPosInvenCardList[i].Clear();
			}
		}
		m_RivalPosInvenCardList = null;

		if (m_eGameType == eCONTENT.PVP)
		{
			if (m_eChapterType == eCHAPTER.CLUB)
			{
				InvenCard TargetAceCard = Singleton<ClubManager>.Instance.GetTargetAceInfo();
				InvenCard[] pvpTargetTeam = Singleton<ClubManager>.Instance.GetTargetTeamInfo();
				InvenCard pvpSupportCard = Singleton<ClubManager>.Instance.GetTargetTeamInfo(10);
				
				CreatePVPRivalPlayerCards(TargetAceCard, pvpSupportCard, pvpTargetTeam);
			}
			else
			{
				InvenCard TargetAceCard = Singleton<PVPManager>.Instance.GetPVPTargetAceInfo();
				InvenCard[] pvpTargetTeam = Singleton<PVPManager>.Instance.GetPVPTargetTeamInfo();
				InvenCard pvpSupportCard = Singleton<PVPManager>.Instance.GetPVPTargetTeamInfo(10);

				CreatePVPRivalPlayerCards(TargetAceCard, pvpSupportCard, pvpTargetTeam);
			}
		}
		else
		{
			CreateRivalPlayerCards();
		}
		
		SetTeamRank(false, m_RivalPosInvenCardList);
	}
	#endregion


	#region SET_PLAYER_CARD_LIST
	/// <summary>
	/// Converts the user rows into battle Card objects and writes them, the formation type and the
	/// match settings into BattleInfo. Row index becomes the formation position, and row 3 is the
	/// goalkeeper.
	/// </summary>
	void SetUserPlayerCards()
	{
		InvenCard AceCard = m_TeamFormation.Ace;
		if(AceCard == null) AceCard = m_TeamFormation.GetExceptionAceCard();

		m_arUserCardList = new ArrayList();
		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			for (int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				Card card = new Card();
				card.data = m_UserPosInvenCardList[i][j];
				// The ace flag compares by reference against m_TeamFormation's ace.
				if (card.data == AceCard)
					card.isAce = true;

				if(m_Friend != null && card.data == m_Friend.CardInfo)
					card.eHelpCard = eHELPCARD.FRIEND;
				
				if (i == 3)
					card.IsGK = true;

				card.eFormationPos = (eBATTLEPLAY_POSITION)i;
				card.eSkillEffPos = (eSKILL_EFF_POS)i;

                if (i == 3)
                    card.eSkillEffPos = eSKILL_EFF_POS.DF;  // MaxValue는 사용 불가.

				card.data.CalcGameStats();

				m_arUserCardList.Add( card );
			}
		}
		
		// The row holding four cards names the formation: row 0 gives f334, row 1 gives f343, row
		// 2 gives f433. If no row holds four, the previous value is kept.
		if (m_UserPosInvenCardList[0].Count == 4)	{ m_eFormationType = FormationType.f334; }
		else if (m_UserPosInvenCardList[1].Count == 4)	{ m_eFormationType = FormationType.f343; }
		else if (m_UserPosInvenCardList[2].Count == 4)	{ m_eFormationType = FormationType.f433; }

		Singleton<BattleInfo>.Instance.SetPlayerCards(m_arUserCardList, m_eFormationType);
		// Non-club matches pass NONE as the second weather.
		Singleton<BattleInfo>.Instance.SetMatchData(m_eGameType, m_eChapterType, m_Chapter, m_Match, m_eWeather, m_Background, eWEATHER.NONE);
		Singleton<BattleInfo>.Instance.Friend = m_Friend;
	}
	

	
	/// <summary>
	/// Club version of SetUserPlayerCards: the ace comes from ClubManager, the ally support card is
	/// tagged as the FRIEND help card, and the enemy weather is passed as the second weather.
	/// </summary>
	void SetClubAllyPlayerCards()
	{
		InvenCard AceCard = Singleton<ClubManager>.Instance.GetAllyAceInfo();
		
		m_arUserCardList = new ArrayList();
		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			for (int j = 0; j < m_UserPosInvenCardList[i].Count; ++j)
			{
				Card card = new Card();
				card.data = m_UserPosInvenCardList[i][j];
				if (card.data == AceCard)
					card.isAce = true;
				
				if(m_Friend != null && card.data == m_Friend.CardInfo)
					card.eHelpCard = eHELPCARD.FRIEND;
				
				if (card.data == Singleton<ClubManager>.Instance.AllySupportCard)
					card.eHelpCard = eHELPCARD.FRIEND;
				
				if (i == 3)
					card.IsGK = true;
				
				card.eFormationPos = (eBATTLEPLAY_POSITION)i;
				card.eSkillEffPos = (eSKILL_EFF_POS)i;
				
				if (i == 3)
					card.eSkillEffPos = eSKILL_EFF_POS.DF;  // MaxValue는 사용 불가.
				
				card.data.CalcGameStats();
				
				m_arUserCardList.Add( card );
			}
		}
		
		if (m_UserPosInvenCardList[0].Count == 4)	{ m_eFormationType = FormationType.f334; }
		else if (m_UserPosInvenCardList[1].Count == 4)	{ m_eFormationType = FormationType.f343; }
		else if (m_UserPosInvenCardList[2].Count == 4)	{ m_eFormationType = FormationType.f433; }
		
		Singleton<BattleInfo>.Instance.SetPlayerCards(m_arUserCardList, m_eFormationType);
		Singleton<BattleInfo>.Instance.SetMatchData(m_eGameType, m_eChapterType, m_Chapter, m_Match, m_eWeather, m_Background, m_eWeatherExt);
		Singleton<BattleInfo>.Instance.Friend = m_Friend;
	}
	
	/// <summary>
	/// Builds rival Card objects straight from the match record without thumbnails; BattleInfo is
	/// written only when bSetBattleInfo is true, which is how StartBtnClick calls it.
	/// </summary>
	void SetRivalPlayerCards(bool bSetBattleInfo = true)
	{
		int [] nPlayerID = new int[16]
		{
			m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4
			, m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4
			, m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4
			, m_Match.match_player_g, 0, 0, 0
		};

		int [] nPlayerLv = new int[16]
		{
			m_Match.match_player_f1_lv, m_Match.match_player_f2_lv, m_Match.match_player_f3_lv, m_Match.match_player_f4_lv
			, m_Match.match_player_m1_lv, m_Match.match_player_m2_lv, m_Match.match_player_m3_lv, m_Match.match_player_m4_lv
			, m_Match.match_player_d1_lv, m_Match.match_player_d2_lv, m_Match.match_player_d3_lv, m_Match.match_player_d4_lv
			, m_Match.match_player_g_lv, 0, 0, 0
		};

		// 포지션별 선수 수
		int [] arPosCnt = new int[4]{ 0, 0, 0, 0 };
		for (int i = 0; i < 4; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				if (nPlayerID[i*4+j] != 0)
					arPosCnt[i] += 1;
			}
		}

		// 포메이션 여부
		FormationType Formation;

		// Four forwards gives f334, four midfielders gives f343, and any other count falls back to
		// f433.
		if (arPosCnt[0] == 4)
		{
			Formation = FormationType.f334;
		}
		else if (arPosCnt[1] == 4)
		{
			Formation = FormationType.f343;
		}
		else
		{
			Formation = FormationType.f433;
		}

		// 스킬 여부
		int[] arPosRes = new int[c_nMaxCardCount];
        arPosCnt.CopyTo(arPosRes, 0);

		byte[] GenieLv = new byte[] { 1, 0, 0, 0 };		// 스킬 슬롯 개수
		if(m_Match != null && m_Match.match_skill_lv > 0)
		{
			for(int i = 0; i < GenieLv.Length; ++i)
				GenieLv[i] = (byte)m_Match.match_skill_lv;
		}
		
		m_arRivalCardList = new ArrayList();
		int pos_cnt = 0;
		for (int i = 0; i < nPlayerID.Length; ++i)
		{
			if (nPlayerID[i] == 0)
				continue;
			Card card = new Card();
            InvenCard inven_card = new InvenCard( HandleGenerator.Instance.Gen(), nPlayerID[i], (ushort)nPlayerLv[i], 0, 0, 0, 0, 0, 0, 0, GenieLv, null, 0, 0, 0, 0, 0L, false );
			inven_card.CardOwner = eINVENCARD_OWN.NONE;
			card.data = inven_card;

			if (nPlayerID[i] == m_Match.match_player_ace)
			{
				card.isAce = true;
			}

			if (nPlayerID[i] == m_Match.match_player_g)
			{
				card.IsGK = true;
			}

			// Assigns rows by counting down each row's remaining players as non-zero ids are
			// walked in order; when a row goes negative the next row is used. Example: counts {3,
			// 4, 3, 1} put ids 1 to 3 in row 0, ids 4 to 7 in row 1, ids 8 to 10 in row 2 and the
			// goalkeeper in row 3.
			arPosRes[pos_cnt]--;
			if (arPosRes[pos_cnt] < 0)
			{
				pos_cnt++;
				arPosRes[pos_cnt]--;
			}
			card.eFormationPos = (eBATTLEPLAY_POSITION)pos_cnt;
			card.eSkillEffPos = (eSKILL_EFF_POS)pos_cnt;
            // Row 3 casts to MAX, which is replaced by DF.
            if (card.eSkillEffPos == eSKILL_EFF_POS.MAX)
                card.eSkillEffPos = eSKILL_EFF_POS.DF;
			m_arRivalCardList.Add(card);
		}

		arPosRes = null;


		if (bSetBattleInfo)
        {
            Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, Formation);
        }
	}
	
	/// <summary>
	/// Same as SetRivalPlayerCards, except every card uses the colosseum champion level instead of
	/// the per-slot levels.
	/// </summary>
	void SetChampColosseumRivalPlayerCards(bool bSetBattleInfo = true)
	{
		int[] nPlayerID = new int[16]
		{
			m_Match.match_player_f1, m_Match.match_player_f2, m_Match.match_player_f3, m_Match.match_player_f4
			, m_Match.match_player_m1, m_Match.match_player_m2, m_Match.match_player_m3, m_Match.match_player_m4
			, m_Match.match_player_d1, m_Match.match_player_d2, m_Match.match_player_d3, m_Match.match_player_d4
			, m_Match.match_player_g, 0, 0, 0
		};
		
		int nPlayerLv = Singleton<ColosseumManager>.Instance.ChampMatchLv;
		
		// 포지션별 선수 수
		int[] arPosCnt = new int[4] { 0, 0, 0, 0 };
		for (int i = 0; i < 4; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				if (nPlayerID[i * 4 + j] != 0)
					arPosCnt[i] += 1;
			}
		}
		
		// 포메이션 여부
		FormationType Formation;

		if (arPosCnt[0] == 4)
		{
			Formation = FormationType.f334;
		}
		else if (arPosCnt[1] == 4)
		{
			Formation = FormationType.f343;
		}
		else
		{
			Formation = FormationType.f433;
		}
		
		// 스킬 여부
		int[] arPosRes = new int[c_nMaxCardCount];
		arPosCnt.CopyTo(arPosRes, 0);
		
		byte[] GenieLv = new byte[] { 1, 0, 0, 0 };		// 스킬 슬롯 개수
		if(m_Match != null && m_Match.match_skill_lv > 0)
		{
			for(int i = 0; i < GenieLv.Length; ++i)
				GenieLv[i] = (byte)m_Match.match_skill_lv;
		}
		
		m_arRivalCardList = new ArrayList();
		int pos_cnt = 0;
		for (int i = 0; i < nPlayerID.Length; ++i)
		{
			if (nPlayerID[i] == 0)
				continue;
			Card card = new Card();
			InvenCard inven_card = new InvenCard( HandleGenerator.Instance.Gen(), nPlayerID[i], (ushort)nPlayerLv, 0, 0, 0, 0, 0, 0, 0, GenieLv, null, 0, 0, 0, 0, 0L, false );
			inven_card.CardOwner = eINVENCARD_OWN.NONE;
			card.data = inven_card;

			if (nPlayerID[i] == m_Match.match_player_ace)
			{
				card.isAce = true;
			}
			
			if (nPlayerID[i] == m_Match.match_player_g)
			{
				card.IsGK = true;
			}
			
			arPosRes[pos_cnt]--;
			if (arPosRes[pos_cnt] < 0)
			{
				pos_cnt++;
				arPosRes[pos_cnt]--;
			}
			card.eFormationPos = (eBATTLEPLAY_POSITION)pos_cnt;
			card.eSkillEffPos = (eSKILL_EFF_POS)pos_cnt;
			if (card.eSkillEffPos == eSKILL_EFF_POS.MAX)
				card.eSkillEffPos = eSKILL_EFF_POS.DF;
			m_arRivalCardList.Add(card);
		}
		
		arPosRes = null;
		
		
		if (bSetBattleInfo)
		{
			Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, Formation);
		}
	}
	
	/// <summary>
	/// Applies position bonuses to the PvP target team, then converts the rival rows already built
	/// by CreatePVPRivalPlayerCards into Card objects, so SetRivalPlayerCardObject must have run
	/// first.
	/// </summary>
	void SetPVPRivalPlayerCards(bool bSetBattleInfo = true)
	{
		eChPosition pos = eChPosition.NONE;
		int i;
		// Index 0 to 9 maps to (position, slot): testC % 3 is the slot, and the position advances
		// each time the slot returns to 0, so indices 0 to 2, 3 to 5 and 6 to 8 use the first
		// three positions and index 9 uses the fourth at slot 0. Empty entries (id 0) are skipped.
		for (int testC = 0; testC < 10; testC++)
		{
			i = testC%3;
			if (i == 0) pos++;
			if (Singleton<PVPManager>.Instance.GetPVPTargetTeamInfo(testC).ID != 0)
			{
				Singleton<TeamFormationManager>.Instance.SetPositionBonus(Singleton<PVPManager>.Instance.GetPVPTargetTeamInfo(testC), pos, i);
			}
		}
		
		InvenCard pvpAceCard = Singleton<PVPManager>.Instance.GetPVPTargetAceInfo();
		
		m_arRivalCardList = new ArrayList();
		
		// The row that received the support card has four entries and picks the formation; f334
		// remains if none does.
		FormationType Formation = FormationType.f334;
		if (m_RivalPosInvenCardList[0].Count == 4) {
			Formation = FormationType.f334;
		} else if (m_RivalPosInvenCardList[1].Count == 4) {
			Formation = FormationType.f343;
		} else if (m_RivalPosInvenCardList[2].Count == 4) {
			Formation = FormationType.f433;
		}
		
		for (i = 0; i < m_RivalPosInvenCardList.Length; ++i)
		{
			for(int j = 0; j < m_RivalPosInvenCardList[i].Count; ++j)
			{
				Card card = new Card();
				card.data = m_RivalPosInvenCardList[i][j];
				// The ace matches by reference or by handle.
				if(card.data == pvpAceCard || card.data.Handle == pvpAceCard.Handle)
					card.isAce = true;
				
				if (i == 3)
					card.IsGK = true;

				card.eFormationPos = (eBATTLEPLAY_POSITION)i;
				card.eSkillEffPos = (eSKILL_EFF_POS)i;

				if (i == 3)
					card.eSkillEffPos = eSKILL_EFF_POS.DF;
				
				card.data.CalcGameStats();
				
				m_arRivalCardList.Add( card );
			}
		}

        // Besides the rival cards, the weather, an empty second weather and the background are
        // written to BattleInfo.
        if (bSetBattleInfo)
        {
            Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, Formation);
            Singleton<BattleInfo>.Instance.Weather = m_eWeather;
            Singleton<BattleInfo>.Instance.WeatherExt = eWEATHER.NONE;
            Singleton<BattleInfo>.Instance.Background = m_Background;
        }
	}
	
	
	/// <summary>
	/// Club version of SetPVPRivalPlayerCards using ClubManager's target team and ace; it also
	/// writes the enemy weather as the second weather.
	/// </summary>
	void SetClubPVPRivalPlayerCards(bool bSetBattleInfo = true)
	{
		eChPosition pos = eChPosition.NONE;
		int i;
		for (int testC = 0; testC < 10; testC++)
		{
			i = testC%3;
			if (i == 0) pos++;
			if (Singleton<ClubManager>.Instance.GetTargetTeamInfo(testC).ID != 0)
			{
				Singleton<TeamFormationManager>.Instance.SetPositionBonus(Singleton<ClubManager>.Instance.GetTargetTeamInfo(testC), pos, i);
			}
		}
		
		InvenCard pvpAceCard = Singleton<ClubManager>.Instance.GetTargetAceInfo();
		
		m_arRivalCardList = new ArrayList();
		
		FormationType Formation = FormationType.f334;
		if (m_RivalPosInvenCardList[0].Count == 4) {
			Formation = FormationType.f334;
		} else if (m_RivalPosInvenCardList[1].Count == 4) {
			Formation = FormationType.f343;
		} else if (m_RivalPosInvenCardList[2].Count == 4) {
			Formation = FormationType.f433;
		}
		
		for (i = 0; i < m_RivalPosInvenCardList.Length; ++i)
		{
			for(int j = 0; j < m_RivalPosInvenCardList[i].Count; ++j)
			{
				Card card = new Card();
				card.data = m_RivalPosInvenCardList[i][j];
				if(card.data == pvpAceCard || card.data.Handle == pvpAceCard.Handle)
					card.isAce = true;
				
				if (i == 3)
					card.IsGK = true;
				
				card.eFormationPos = (eBATTLEPLAY_POSITION)i;
				card.eSkillEffPos = (eSKILL_EFF_POS)i;

				if (i == 3)
					card.eSkillEffPos = eSKILL_EFF_POS.DF;
				
				card.data.CalcGameStats();
				
				m_arRivalCardList.Add( card );
			}
		}
		
        if (bSetBattleInfo)
        {
            Singleton<BattleInfo>.Instance.SetRivalCards(m_arRivalCardList, Formation);
            Singleton<BattleInfo>.Instance.Weather = m_eWeather;
            Singleton<BattleInfo>.Instance.WeatherExt = m_eWeatherExt;
            Singleton<BattleInfo>.Instance.Background = m_Background;
        }
	}
	#endregion


	#region USER_CARD_INFO_UI
	/// <summary>
	/// Marks each user thumbnail whose card is in the list (compared by reference) and unmarks the
	/// rest, walking the children of POS_0 to POS_3.
	/// </summary>
	void SetShowInvalidToCards(List<InvenCard> InvalidCardList)
	{
		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			Transform PosParent = m_ParentUserCards.Find( string.Format("POS_{0}", i) );
			
			foreach(Transform card in PosParent)
			{
				MenuCardThumbBase CardThumb = card.GetComponent<MenuCardThumbBase>();
				if (CardThumb != null)
				{
					bool isShow = IsSameCardInList(CardThumb.m_InvenCard, InvalidCardList);
					CardThumb.SetShowInvalid(isShow);
				}
			}
		}
	}

	/// <summary>
	/// Clears the invalid mark on every user thumbnail.
	/// </summary>
	void SetShowInvalidToCards(bool bShow)
	{
		for (int i = 0; i < m_UserPosInvenCardList.Length; ++i)
		{
			Transform PosParent = m_ParentUserCards.Find( string.Format("POS_{0}", i) );
			
			foreach(Transform card in PosParent)
			{
				MenuCardThumbBase CardThumb = card.GetComponent<MenuCardThumbBase>();
				if (CardThumb != null)
				{
					CardThumb.SetShowInvalid( false );
				}
			}
		}
	}

	bool IsSameCardInList(InvenCard CardInfo, List<InvenCard> CardList)
	{
		for(int i=0; i<CardList.Count; ++i)
		{
			if(CardList[i] == CardInfo)
			{
				return true;
			}
		}
		return false;
	}
	#endregion


	#region CLICK_CALLBACK
	/// <summary>
	/// Switches to the previous team with a slide: the current thumbnails fade out as copies, the
	/// rows are rebuilt for the new team, and the old thumbnail scripts drive the new objects in
	/// from the other side. Ignored on the rival view and at team 1.
	/// </summary>
	void TeamChangeLeftBtnClick()
	{
		if(m_ShowPlayer == ePLAYER.PLAYER_RIVAL)
			return;

		if(m_nTeamIndex > 1)
		{
			// Drag processing stays off until the coroutine started by EndThumbsMoveOut re-enables
			// it.
			m_CreateCompleteThumbnail = false;

			MenuCardThumbBase[] arThumbScripts = m_ParentUserCards.GetComponentsInChildren<MenuCardThumbBase>();
			foreach(MenuCardThumbBase thumb in arThumbScripts)
			{
				thumb.CopyAndFadeOut(-c_fMoveDistance, c_fMoveTime);
			}

			SetTeamChange( m_nTeamIndex - 1 );

			// Old scripts are paired with new objects by list position. Destroy in Unity is
			// deferred to the end of the frame, so the old scripts are still usable here.
			for(int i=0; i<arThumbScripts.Length; ++i)
				arThumbScripts[i].MoveFadeOut( m_UserCardObjectList[i], c_fMoveDistance, c_fMoveTime );
			// Only the first thumbnail reports the end of the slide.
			arThumbScripts[0].EndMoveOutAction = EndThumbsMoveOut;
		}
	}

	/// <summary>
	/// Mirror of TeamChangeLeftBtnClick towards higher team numbers, up to TEAM_5, with the slide
	/// directions reversed.
	/// </summary>
	void TeamChangeRightBtnClick()
	{
		if (m_ShowPlayer == ePLAYER.PLAYER_RIVAL)
			return;

		if(m_nTeamIndex < (int)ePVPTEAM.TEAM_5)
		{
			m_CreateCompleteThumbnail = false;

			MenuCardThumbBase[] arThumbScripts = m_ParentUserCards.GetComponentsInChildren<MenuCardThumbBase>();
			foreach(MenuCardThumbBase thumb in arThumbScripts)
			{
				thumb.CopyAndFadeOut(c_fMoveDistance, c_fMoveTime);
			}

			SetTeamChange(m_nTeamIndex + 1);

			for (int i = 0; i < arThumbScripts.Length; ++i)
				arThumbScripts[i].MoveFadeOut(m_UserCardObjectList[i], -c_fMoveDistance, c_fMoveTime);
			arThumbScripts[0].EndMoveOutAction = EndThumbsMoveOut;
		}		
	}

	void EndThumbsMoveOut()
	{
		StartCoroutine( CreateSameFriendLineTweenPosition() );
	}

	/// <summary>
	/// Waits one frame after the slide ends, then re-enables drag processing in Update.
	/// </summary>
	IEnumerator CreateSameFriendLineTweenPosition()
	{
		yield return null;

		int nFriendLinePos = 0;
		if(m_Friend != null)
		{
			nFriendLinePos = (int)m_Friend.CardInfo.CharInfo.Ch_Position - 1;
			if (m_Friend.CardInfo.CharInfo.Ch_Position == eChPosition.GK)
				--nFriendLinePos;
		}
		else if (m_eGameType == eCONTENT.PVP)
		{
			InvenCard pvpSupportCard = m_PVPSupport;
			nFriendLinePos = (int)pvpSupportCard.CharInfo.Ch_Position - 1;
			if (pvpSupportCard.CharInfo.Ch_Position == eChPosition.GK)
				--nFriendLinePos;
		}

		m_CreateCompleteThumbnail = true;
	}
	#endregion


	#region THUMBFRIEND(도우미영웅) CARD BACKUP/LOAD/RESET
	/// <summary>
	/// Stores the working copy and the helper's row and slot under the current team index, creating
	/// the entry on first use; index 0 is never backed up.
	/// </summary>
	private void BackupFormationData()
	{
		if (m_nTeamIndex > 0)
		{
			TeamFormationViewBackupData backupData = null;
			m_FormationBackupDataDic.TryGetValue( m_nTeamIndex, out backupData );
			if(backupData == null)
			{
				backupData = new TeamFormationViewBackupData();
				m_FormationBackupDataDic.Add( m_nTeamIndex, backupData );
			}
			backupData.SetData( m_TeamFormationCopy, ThumbFriendCardPos, ThumbFriendCardIndex );
		}
	}

	/// <summary>
	/// Restores the working copy from the current team's backup, if there is one; returns false and
	/// leaves outTeam unchanged otherwise.
	/// </summary>
	private bool LoadBackupFormationData(TeamFormation outTeam)
	{
		TeamFormationViewBackupData backupData = null;
		if (m_FormationBackupDataDic.TryGetValue(m_nTeamIndex, out backupData))
		{
			outTeam.Copy( backupData.TeamFormation );
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finds the helper's row and slot for the current team: the in-memory backup comes first; in
	/// PvP, the values saved by SaveSupportCardPosIndex are used next, and they count only when
	/// both were stored (the default is -1).
	/// </summary>
	private bool LoadBackupFormationData(out int friendPos, out int friendIndex)
	{
		TeamFormationViewBackupData backupData = null;
		if (m_FormationBackupDataDic.TryGetValue(m_nTeamIndex, out backupData))
		{
			friendPos = backupData.FriendPos;
			friendIndex = backupData.FriendIndex;
			return true;
		}

		if (m_eGameType == eCONTENT.PVP)
		{
			friendPos = PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_strSavePvPSupportCardPos) + m_nTeamIndex.ToString(), -1);
			friendIndex = PlayerPrefs.GetInt(OptionManager.Instance.GetPlayerPrefsKey(c_strSavePvPSupportCardIndex) + m_nTeamIndex.ToString(), -1);
			return friendPos != -1 && friendIndex != -1;
		}

		friendPos = -1;
		friendIndex = -1;
		return false;
	}

	/// <summary>
	/// Runs when the card management sub scene unloads: discards all edits and reloads the current
	/// team from the manager.
	/// </summary>
	public void UpdateTeam()
	{
		ResetBackupFormationData();
		SetTeamChange(m_nTeamIndex);
	}

	private void ResetBackupFormationData()
	{
		// Every team TEAM_1 to TEAM_5 gets a fresh backup taken from the manager, each tagged with
		// the current helper row and slot.
		m_FormationBackupDataDic.Clear();
		TeamFormationViewBackupData backupData = null;
		for (int i = (int)ePVPTEAM.TEAM_1; i <= (int)ePVPTEAM.TEAM_5; ++i)
		{
			backupData = new TeamFormationViewBackupData();
			m_FormationBackupDataDic.Add( i, backupData );

			TeamFormation team = Singleton<TeamFormationManager>.Instance.GetFormation(i);
			backupData.SetData( team, ThumbFriendCardPos, ThumbFriendCardIndex );
		}

		// The copy is reset too, because SetTeamChange backs up the working copy before reloading,
		// and that backup must match the manager's data.
		m_TeamFormationCopy.Copy( Singleton<TeamFormationManager>.Instance.GetFormation(m_nTeamIndex) );
	}

	/// <summary>
	/// Saves the support card's row and slot for this team, so the next PvP preview can restore
	/// them through LoadBackupFormationData.
	/// </summary>
	private void SaveSupportCardPosIndex()
	{
		PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_strSavePvPSupportCardPos) + m_nTeamIndex.ToString(), ThumbFriendCardPos);
		PlayerPrefs.SetInt(OptionManager.Instance.GetPlayerPrefsKey(c_strSavePvPSupportCardIndex) + m_nTeamIndex.ToString(), ThumbFriendCardIndex);
	}
	#endregion


	#region TEAM_CHANGE
	/// <summary>
	/// Order matters: the old team is backed up before m_nTeamIndex changes, and the new working
	/// copy comes from its backup or from the manager before thumbnails are rebuilt, since the
	/// rebuild reads the backup for the helper placement.
	/// </summary>
	void SetTeamChange(int _TeamIndex)
	{
		BackupFormationData();

		m_nTeamIndex = _TeamIndex;
		m_TeamFormation = Singleton<TeamFormationManager>.Instance.GetFormation( m_nTeamIndex );
		if (!LoadBackupFormationData(m_TeamFormationCopy))
		{
			m_TeamFormationCopy.Copy(m_TeamFormation);
		}

		UpdateTeamIndexLabel();

		SetUserPlayerCardObject();

		InvenCard AceCard = m_TeamFormation.Ace;
		if (AceCard == null) AceCard = m_TeamFormation.GetExceptionAceCard();
		
		// The ace panel and capacity are refreshed only on the user view.
		if(ePLAYER.PLAYER_USER == m_ShowPlayer)
		{
			SetPanel(m_ParentLeftPanel, AceCard);
			UpdateTeamCapacity(m_UserPosInvenCardList);
		}
	}


	/// <summary>
	/// Turns on the "On" marker of child Index(n - 1) and turns off the others; children are looked
	/// up by name for indices 0 to childCount - 1.
	/// </summary>
	void UpdateTeamIndexLabel()
	{
		Transform FormationIndex = m_ParentBack.Find("FormationIndex");
		for(int i=0; i<FormationIndex.childCount; ++i)
		{
			Transform IndexObj = FormationIndex.Find( string.Format("Index{0}", i) );
			if (i == m_nTeamIndex - 1)
				IndexObj.Find("On").gameObject.SetActive(true);
			else
				IndexObj.Find("On").gameObject.SetActive(false);
		}
	}
	#endregion


	#region TEAM_CAPACITY
	/// <summary>
	/// Shows the team capacity computed by TeamFormationManager as plain text.
	/// </summary>
	void UpdateTeamCapacity(List<InvenCard>[] InvenCardList)
	{
		int nTeamCapacity = Singleton<TeamFormationManager>.Instance.GetTeamCapacity(InvenCardList);
		UILabel LabelVal = m_ParentCapacity.Find("ValLabel").GetComponent<UILabel>();
		LabelVal.text = nTeamCapacity.ToString();
	}

	void UpdateBackGround(ePLAYER player)
	{
		Transform pBG = m_ParentBack.Find("BG");
		pBG.Find("GroundUser").gameObject.SetActive(false);
		pBG.Find("GroundRival").gameObject.SetActive(false);
		if(player == ePLAYER.PLAYER_USER)
		{
			pBG.Find("GroundUser").gameObject.SetActive(true);
		}
		else if(player == ePLAYER.PLAYER_RIVAL)
		{
			pBG.Find("GroundRival").gameObject.SetActive(true);
		}
	}
	#endregion


	#region CHECKBOX_CALLBACK
	/// <summary>
	/// On selection of the user tab: shows the user rows and hides the rival ones, fills the ace
	/// panel (the club ally ace in club PvP) and the helper panel (hidden in PvP), then refreshes
	/// capacity, rank, background and arrows. A deselect does nothing.
	/// </summary>
	void OnUserTeamCheckBtn(bool bState)
	{
		Debug.Log( bState );
		if (bState)
		{
			m_ParentUserCards.gameObject.SetActive(true);
			m_ParentRivalCards.gameObject.SetActive(false);
			
			InvenCard AceCard = m_TeamFormationCopy.Ace;
			if (AceCard == null) AceCard = m_TeamFormationCopy.GetExceptionAceCard();
			
			SetPanel(m_ParentLeftPanel, AceCard);
			if(m_eGameType == eCONTENT.PVP)
			{
				if (m_eChapterType == eCHAPTER.CLUB)
				{
					AceCard = Singleton<ClubManager>.Instance.GetAllyAceInfo();
					SetPanel(m_ParentLeftPanel, AceCard);
				}

				SetPanel(m_ParentRightPanel, null);
			}
			else
			{
				// Outside PvP, m_Friend must be non-null here.
				SetPanel(m_ParentRightPanel, m_Friend.CardInfo, m_Friend.State == FriendInfo.FriendState.VIRTUAL_HERO ? eHELPCARD.HERO : eHELPCARD.FRIEND, m_Friend);
			}
			
			m_ShowPlayer = ePLAYER.PLAYER_USER;
			
			UpdateTeamCapacity(m_UserPosInvenCardList);
			SetTeamRank(true, m_UserPosInvenCardList);
			UpdateBackGround(m_ShowPlayer);

			SprBtnLeftArrow.enabled = true;
			SprBtnRightArrow.enabled = true;
		}
	}

	/// <summary>
	/// On selection of the rival tab: rebuilds the rival thumbnails every time, then shows the
	/// rival ace panel by character id, hides the helper panel, and disables the team arrows, since
	/// switching teams is ignored on this view.
	/// </summary>
	void OnRivalTeamCheckBtn(bool bState)
	{
		Debug.Log( bState );
		if (bState)
		{
			m_ParentUserCards.gameObject.SetActive(false);
			m_ParentRivalCards.gameObject.SetActive(true);

			SetRivalPlayerCardObject();
			
			if(m_eGameType == eCONTENT.PVP)
			{
				if (m_eChapterType == eCHAPTER.CLUB)
				{
					SetRivalPanel(m_ParentLeftPanel, Singleton<ClubManager>.Instance.GetTargetAceInfo().CharInfo.Ch_ID );
				}
				else
				{
					SetRivalPanel(m_ParentLeftPanel, Singleton<PVPManager>.Instance.GetPVPTargetAceInfo().CharInfo.Ch_ID);
				}

				SetPanel(m_ParentRightPanel, null);
			}
			else
			{
				SetRivalPanel(m_ParentLeftPanel, m_Match.match_player_ace );
				SetPanel(m_ParentRightPanel, null);
			}

			m_ShowPlayer = ePLAYER.PLAYER_RIVAL;

			UpdateTeamCapacity(m_RivalPosInvenCardList);
			SetTeamRank(false, m_RivalPosInvenCardList);
			UpdateBackGround(m_ShowPlayer);

			SprBtnLeftArrow.enabled = false;
			SprBtnRightArrow.enabled = false;
		}
	}
	#endregion

	#region COMPONENTS
	/// <summary>
	/// Destroys every card object under POS_0 to POS_(childCount - 1); the children are expected to
	/// follow that naming.
	/// </summary>
	void ClearCardObjects(Transform ParentCards)
	{
		for(int i=0; i<ParentCards.childCount; ++i)
		{
			Transform ParentPos = ParentCards.Find( string.Format("POS_{0}", i) );
			foreach(Transform tranCard in ParentPos)
			{
				Destroy( tranCard.gameObject );
			}
		}
	}


	// TEAM FORMATION END

	void SetPanel( Transform Parent, InvenCard InvenCardInfo, eHELPCARD? HelpCard = null, FriendInfo _FriendInfo = null)
	{
		if(InvenCardInfo == null)
		{
			Parent.gameObject.SetActive(false);
			return;
		}

		Parent.gameObject.SetActive(true);

		Transform pCard = Parent.Find("Card");
		
		// 등급
		eChElement element = InvenCardInfo.CharInfo.Ch_Element;
		UISprite pElementIcon = pCard.Find("ElementIcon").GetComponent<UISprite>();
		pElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementIconSprName(element);
		UISprite pElementFrame = pCard.Find("Frame").GetComponent<UISprite>();
		pElementFrame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(element);
		
		UILabel pLabelLevel = pCard.Find("LabelLevel").GetComponent<UILabel>();
		pLabelLevel.text = InvenCardInfo.Lv.ToString();
		pLabelLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(element);

		UISprite pSprLevel = pCard.Find("SprLevel").GetComponent<UISprite>();
		pSprLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(element);
		
		// 텍스쳐
		Transform pTexCardParent = pCard.Find("PanelBG");
		UISprite pBgTexture = pTexCardParent.Find("BgTexture").GetComponent<UISprite>();
		pBgTexture.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(element, InvenCardInfo.CharInfo.Ch_Value, false, false);

		#region TEXTURE
		UITexture pTexCard = pTexCardParent.Find("TexCard").GetComponent<UITexture>();
		string KKKK = Singleton<ResourceManager>.Instance.GetCardImageCSName(InvenCardInfo);
		// The image is hidden before the asset load starts, and ResourceLoadAssetCheck records
		// which file this texture is waiting for.
		pTexCard.enabled = false;
		ResourceLoadAssetCheck ResCheck = pTexCard.gameObject.GetComponent< ResourceLoadAssetCheck >();
		if (ResCheck == null)
		{
			ResCheck = pTexCard.gameObject.AddComponent< ResourceLoadAssetCheck >();
		}
		ResCheck.LoadFileName = KKKK;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad( pTexCard.gameObject, KKKK, typeof(UITexture) );
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(pTexCard.transform, InvenCardInfo);
		#endregion
		
		// GENIE
		Transform pSkillInfo = Parent.Find("SkillInfo");
		UILabel pLabelGenieName = pSkillInfo.Find("LabelName").GetComponent<UILabel>();
		UILabel pLabelGenieContents = pSkillInfo.Find("LabelDesc").GetComponent<UILabel>();
		// An adventurer friend's skill gets a generic title and a description dimmed to alpha 0.3
		// (the c_fMoveTime value); other cards with an ace skill show its own name at full alpha.
		if (_FriendInfo != null && InvenCardInfo.AceSkill != null && _FriendInfo.State == FriendInfo.FriendState.ADVENTURER)
		{
			pLabelGenieName.text = DBManager.Instance.GetText("preview_friend_skill");
			pLabelGenieContents.text = InvenCardInfo.AceSkill.GetDescStr(InvenCardInfo.Lv, 1);
			pLabelGenieContents.alpha = c_fMoveTime;
		}
		else if (InvenCardInfo.AceSkill != null)
		{
			pLabelGenieName.text = DBManager.Instance.GetText(InvenCardInfo.AceSkill.Sk_na_id_Symbol);
			pLabelGenieContents.text = InvenCardInfo.AceSkill.GetDescStr(InvenCardInfo.Lv, 1);
			pLabelGenieContents.alpha = 1f;
		}
		else
		{
			pLabelGenieName.text = string.Empty;
			pLabelGenieContents.text = string.Empty;
		}
		
		// 클로버
		GameObject pClover = pCard.Find("Clover").gameObject;
        // The clover badge appears when the count including skin bonuses is positive; the main
        // label shows the base count, and a positive skin bonus is shown as "+n" with the flicker
        // running.
        pClover.SetActive(InvenCardInfo.CloverCntWithSkinInc > 0);
		if(pClover.activeSelf)
		{
            pClover.transform.Find("Clover").Find("Label").GetComponent<UILabel>().text = InvenCardInfo.CloverCnt.ToString();
			// 스킨에 의한 클로버 증가치
			ushort incCloverCnt = InvenCardInfo.CloverCntIncBySkin;
			SwitchFlicker flicker = pClover.GetComponent<SwitchFlicker>();
			if(flicker != null)
			{
				if(incCloverCnt > 0)
				{
					pClover.transform.Find("CloverBySkin").Find("Label").GetComponent<UILabel>().text = string.Format("+{0}", incCloverCnt);
					flicker.StartPlay();
				}
				else
					flicker.Stop();
			}
		}

		// 대대구분
		if (HelpCard != null)
		{
			pCard.Find("Type").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetHelpCardTypeSprName(HelpCard);
			Singleton<BattleInfo>.Instance.m_eHelpCard = HelpCard.Value;
		}
		
	}
	
	/// <summary>
	/// Rival version of SetPanel: the ace is looked up by character id among the rival thumbnails
	/// built so far (the last match wins), so SetRivalPlayerCardObject must run first. The panel is
	/// hidden when the character or the thumbnail is missing.
	/// </summary>
	void SetRivalPanel(Transform Parent, int nAceId )
	{
		Character pData = DBManager.Instance.GetCharacter( nAceId );
		
		if(pData == null)
		{
			Parent.gameObject.SetActive(false);
			return;
		}
		
		InvenCard pAceInvenData = null;
		
		for(int i=0; i<m_RivalCardObjectList.Count; ++i)
		{
			MenuCardThumbBase pCardScript = m_RivalCardObjectList[i].GetComponent< MenuCardThumbBase >();
			if(pCardScript.m_InvenCard.CharInfo.Ch_ID == nAceId)
			{
				pAceInvenData = pCardScript.m_InvenCard;
			}
		}

		if(pAceInvenData == null)
		{
			Parent.gameObject.SetActive(false);
			return;
		}

		Transform pCard = Parent.Find("Card");
		
		// 등급
		eChElement element = pAceInvenData.CharInfo.Ch_Element;
		UISprite pElementIcon = pCard.Find("ElementIcon").GetComponent<UISprite>();
		pElementIcon.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementIconSprName(element);
		UISprite pElementFrame = pCard.Find("Frame").GetComponent<UISprite>();
		pElementFrame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(element);
		
		UILabel pLabelLevel = pCard.Find("LabelLevel").GetComponent<UILabel>();
		pLabelLevel.text = pAceInvenData.Lv.ToString();
		pLabelLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(element);

		UISprite pSprLevel = pCard.Find("SprLevel").GetComponent<UISprite>();
		pSprLevel.color = Singleton<ResourceManager>.Instance.GetElementColor(element);
		
		// 텍스쳐
		Transform pTexCardParent = pCard.Find("PanelBG");
		UISprite pBgTexture = pTexCardParent.Find("BgTexture").GetComponent<UISprite>();
		pBgTexture.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(element, pAceInvenData.CharInfo.Ch_Value, false, false);

		#region TEXTURE
		UITexture pTexCard = pTexCardParent.Find("TexCard").GetComponent<UITexture>();
		string KKKK = Singleton<ResourceManager>.Instance.GetCardImageCSName(pAceInvenData);
		
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad( pTexCard.gameObject, KKKK, typeof(UITexture) );
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(pTexCard.transform, pAceInvenData);
		#endregion
		
		// GENIE
		Transform pSkillInfo = Parent.Find("SkillInfo");
		UILabel pLabelGenieName = pSkillInfo.Find("LabelName").GetComponent<UILabel>();
		UILabel pLabelGenieContents = pSkillInfo.Find("LabelDesc").GetComponent<UILabel>();
		Skill pGenie = null;
		// In PvP the skill comes from the character's ace skill; otherwise it comes from the match
		// record's ace skill.
		if(m_eGameType == eCONTENT.PVP)
		{
			pGenie = SingletonBehaviour<DBManager>.Instance.GetSkill( pData.Skill_Ace_ID );
		}
		else
		{
			pGenie = SingletonBehaviour<DBManager>.Instance.GetSkill( m_Match.match_player_ace_skill );
		}
		if (pGenie != null)
		{
			pLabelGenieName.text = DBManager.Instance.GetText(pGenie.Sk_na_id_Symbol);
			pLabelGenieContents.text = pGenie.GetDescStr(pAceInvenData.Lv, 1);
			pLabelGenieContents.alpha = 1f;
		}
		else
		{
			pLabelGenieName.text = string.Empty;
			pLabelGenieContents.text = string.Empty;
		}
		
		// Rival panels never show the clover badge.
		GameObject pClover = pCard.Find("Clover").gameObject;
		pClover.SetActive(false);
	}
	
	#endregion

	//-----------------------------------------------------
	// 팀 강도
	void SetTeamRank(bool bUserTeam, List<InvenCard>[] InvenCardList)
	{
		int team_capacity = Singleton<TeamFormationManager>.Instance.GetTeamCapacity(InvenCardList);
		UISprite firstIcon = m_ParentTopInfo.Find("TeamCapacity").Find("CapacityIcon").GetComponent<UISprite>();
		UISprite lastIcon = m_ParentTopInfo.Find("TeamCapacity").Find("Icon").GetComponent<UISprite>();
		if (m_eGameType == eCONTENT.PVP)
		{
			firstIcon.gameObject.SetActive(true);
			lastIcon.gameObject.SetActive(false);

			Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_ParentTopInfo.Find("TeamCapacity").Find("CapacityIcon").GetComponent<UISprite>(), team_capacity);
		}
		else if (bUserTeam)
		{
			firstIcon.gameObject.SetActive(true);
			lastIcon.gameObject.SetActive(false);
			
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_ParentTopInfo.Find("TeamCapacity").Find("CapacityIcon").GetComponent<UISprite>(), team_capacity);
		}
		else
		{
			firstIcon.gameObject.SetActive(false);
			lastIcon.gameObject.SetActive(true);
		}
	}

	// 매치 보정 정보
	void SetRevisionMatch()
	{
		// Hidden unless there is a match, it has both a revision skill and special match info, and
		// the derived level is positive; the label describes the skill at that level.
		m_ParentRevisionMatch.gameObject.SetActive(false);
		if (m_Match == null)					return;
		Skill pRevisionMatchSkillInfo = Singleton<MatchManager>.Instance.GetRevisionMatchSkill(m_Match);
		BasicSpecialMatch? pRivailSpecialMatch = Singleton<MatchManager>.Instance.GetSpecialMatchInfo( m_Match.match_id );

		if (pRevisionMatchSkillInfo != null && pRivailSpecialMatch != null)
		{
			int nRelevanceLv = Singleton<MatchManager>.Instance.GetRevisionMatchSkillLevel(m_Match, pRivailSpecialMatch.Value.iLose_Cnt);
			if (nRelevanceLv > 0)
			{
				m_ParentRevisionMatch.gameObject.SetActive(true);
				UILabel pRevisionMatchLabel = m_ParentRevisionMatch.Find("Label").GetComponent<UILabel>();
				pRevisionMatchLabel.text =  Singleton<MatchManager>.Instance.GetRevisionMatchDesc(pRevisionMatchSkillInfo, pRivailSpecialMatch.Value.iLose_Cnt, nRelevanceLv );
			}
		}
	}

	// 제한 경기
	void SetRestrictMatch()
	{
		// Only restricted (SMatch) matches with a limit type other than NOTHING replace the start
		// sprite with the limit label, coloured by whether the limit has been exceeded.
		ParentRestrict.gameObject.SetActive(false);
		SprStart.gameObject.SetActive(true);

		if (m_Match == null) return;
		SMatch pRestrictMatchInfo = m_Match as SMatch;
		if (pRestrictMatchInfo == null) return;

		if (pRestrictMatchInfo.match_limit_type != (int)eRESTRICTMATCH.NOTHING)
		{
			ParentRestrict.gameObject.SetActive(true);
			SprStart.gameObject.SetActive(false);
			LabelRestrictMatch.text = Singleton<MatchManager>.Instance.GetRestrictMatchStartTitle(pRestrictMatchInfo.match_limit_type, pRestrictMatchInfo.match_limit_value);
			bool isNotMoreValue = Singleton<MatchManager>.Instance.IsOverRestrictMatch(pRestrictMatchInfo.match_limit_type);
			LabelRestrictMatch.color = Singleton<MatchManager>.Instance.RestrictMatchColor(isNotMoreValue);
			LabelRestrictMatch.effectColor = Singleton<MatchManager>.Instance.RestrictMatchOutColor(isNotMoreValue);
		}
	}

	/// <summary>
	/// Writes the weather skill descriptions at level 1; the second label is updated only when a
	/// second weather is set, and otherwise keeps its text.
	/// </summary>
	void SetWeatherEffect()
	{
		LabelWeatherEffect.text = string.Empty;
		Skill pWeatherSkill = DBManager.Instance.GetSkill( Singleton<MatchManager>.Instance.GetWeatherSkillId(m_eWeather) );
		if (pWeatherSkill != null)
		{
			LabelWeatherEffect.text = pWeatherSkill.GetDescStr(1, 1);
		}

		if (eWEATHER.NONE != m_eWeatherExt)
		{
			LabelWeatherExtEffect.text = string.Empty;
			pWeatherSkill = DBManager.Instance.GetSkill( Singleton<MatchManager>.Instance.GetWeatherSkillId(m_eWeatherExt) );
			if (pWeatherSkill != null)
			{
				LabelWeatherExtEffect.text = pWeatherSkill.GetDescStr(1, 1);
			}
		}
	}


	/// <summary>
	/// Toggles the weather detail popup, acting only when the tween is fully open or fully closed;
	/// opening it first closes the second weather popup if that one is open.
	/// </summary>
	void WeatherDetailClick()
	{
		if(TwPosWeatherDetail.tweenFactor >= 1f)
		{
			TwPosWeatherDetail.Play(false);
		}
		else if(TwPosWeatherDetail.tweenFactor <= 0f)
		{
			if (TwPosWeatherExtDetail.tweenFactor > 0f)
				TwPosWeatherExtDetail.Play(false);

			TwPosWeatherDetail.Play(true);
		}
	}
	/// <summary>
	/// Mirror of WeatherDetailClick for the second weather popup.
	/// </summary>
	void WeatherExtDetailClick()
	{
		if(TwPosWeatherExtDetail.tweenFactor >= 1f)
		{
			TwPosWeatherExtDetail.Play(false);
		}
		else if(TwPosWeatherExtDetail.tweenFactor <= 0f)
		{
			if (TwPosWeatherDetail.tweenFactor > 0f)
				TwPosWeatherDetail.Play(false);

			TwPosWeatherExtDetail.Play(true);
		}
	}
	void RevisionMatchBtnClick()
	{
		MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_ui_space_transcendence_buff_title", "ui_match_ui_space_transcendence_buff_content", null, null, false);
	}

	/// <summary>
	/// Closes the weather detail if it is open, then opens the mission detail panel found as a
	/// sibling of this view for the current match.
	/// </summary>
	void ColoExtMatchMissionBtnClick()
	{
		if(TwPosWeatherDetail.tweenFactor >= 1f)
			TwPosWeatherDetail.Play(false);

		ColosseumExtConditionDetailInfo pMatchDetail = transform.parent.Find("ColosseumExtConditionDetailInfo").GetComponent<ColosseumExtConditionDetailInfo>();
		pMatchDetail.SetDetailInfo(m_Match.match_id);
		pMatchDetail.ShowDetailInfo(true);
	}

	/// <summary>
	/// Back navigation is blocked while a start request is pending. All-star room creation returns
	/// to the room panel with the friend's level and virtual hero flag; club returns to the club
	/// game list; everything else uses the main menu back action.
	/// </summary>
	void PrevBtnClick()
	{
		if(m_StartBtnClick == true)
			return;

		if (m_IsForCreateAllStarMatch)
		{
			setClose();
			AllStarRoomPanelExt.OpenForCreateRoomSafe(MenuMain.instance.AllStarRoomPanel, m_Match.Key, m_Friend.CardInfo.Lv, (m_Friend.State == FriendInfo.FriendState.VIRTUAL_HERO));
		}
		else if(m_eChapterType == eCHAPTER.CLUB)
		{
			ClubMainPanel.Instance.m_ClubMatchContentsObj.GetComponent<ClubMatchContents>().m_GameListClub.AppBackButtonClick();
		}
		else
		{
			MenuMain.instance.onGotoBack();
		}
	}

	void TeamFormationClick()
	{
		GoCardFormationScene();
	}

	/// <summary>
	/// Start pipeline: guards, the all-star create shortcut, the cost check, building and writing
	/// user and rival Cards to BattleInfo, the mode entry checks, bonuses, and then
	/// StartBattlePlay, possibly delayed behind a story event.
	/// </summary>
	void StartBtnClick()
	{
		if (IsOpen == false)
			return;

		if(m_StartBtnClick == true)
			return;

		if (m_IsForCreateAllStarMatch)
		{
			// Creating an all-star room only sends the ace's handle and server join position and
			// returns; m_TeamFormation must have an ace, and no Card lists are built.
			CS_AllStarCreate send = new CS_AllStarCreate();
			send.using_card = m_TeamFormation.Ace.Handle;
			send.join_pos = TeamFormation.ToServerIdxFromFormationPosIdx(m_TeamFormation.AcePosition, m_TeamFormation.AceFormationIdx);
			NetworkManager.Instance.ReqSendMsg(send);
			return;
		}

		// Club PvP skips the team cost check.
		if (m_eChapterType != eCHAPTER.CLUB && !Singleton<MatchManager>.Instance.IsVaildTeamCost(m_eGameType, m_TeamFormation))
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_n_error_cost_fail_title", "ui_n_error_cost_fail", null, null, false);
			return;
		}

        if (m_eChapterType == eCHAPTER.CLUB)
        {
            SetClubAllyPlayerCards();
        }
        else
        {
            SetUserPlayerCards();
        }

		// Rival Cards are written after user Cards, and the restricted match check below reads the
		// user cards that are already in BattleInfo.
		if (m_eGameType == eCONTENT.COLOSSEUM && m_eChapterType == eCHAPTER.COLOSSEUM && Singleton<ColosseumManager>.Instance.ChampMatch != 0)
		{
			SetChampColosseumRivalPlayerCards(true);
		}
		else if (m_eGameType == eCONTENT.PVP)
		{
			if (m_eChapterType == eCHAPTER.CLUB)
			{
				SetClubPVPRivalPlayerCards(true);
			}
			else
			{
				SetPVPRivalPlayerCards(true);
			}
		}
		else
		{
			SetRivalPlayerCards(true);
		}

		if (m_eGameType == eCONTENT.SPECIAL && !Singleton<MatchManager>.Instance.IsValidEnterRestrictMatch(m_Match, Singleton<BattleInfo>.Instance.UserPlayer.m_CardList))
			return;
		
		// An extra colosseum rule failure on the friend card shows a close-only notice; any other
		// failure offers a jump to the formation scene.
		if (m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			Card errorCard = null;
			eC2MATCHTYPE reasonC2 = Singleton<ColosseumExtManager>.Instance.IsValidEnterMatch(ref errorCard);
			if (reasonC2 != eC2MATCHTYPE.NOTHING)
			{
				if (errorCard != null && errorCard.eHelpCard == eHELPCARD.FRIEND)
					MsgBoxManager.Instance.MsgBoxNotice.OpenByFullStrDesc(null, "ui_match_enter_limit_fail_title", DBManager.Instance.GetText(string.Format("ui_trial_colosseum_limit_friend_{0}", (int)reasonC2)), "ms_ui_close", "ms_ui_close");
				else MsgBoxManager.Instance.MsgBoxYN.OpenByFullStrDesc(GoCardFormationScene, "ui_match_enter_limit_fail_title", DBManager.Instance.GetText(string.Format("ui_trial_colosseum_limit_popup_{0}", (int)reasonC2)), "ui_trial_colosseum_limit_move_button", "ms_ui_close");
				return;
			}
		}

		// Chain effects use the rival Card list just built; club PvP applies position bonuses
		// only.
		if (m_eChapterType != eCHAPTER.CLUB)	m_TeamFormationCopy.CheckAllPositionBonusAndChainEff(CurFriendCard, m_arRivalCardList, true, m_eGameType == eCONTENT.PVP);
		else									m_TeamFormationCopy.CheckAllOnlyPositionBonus();

		if (m_eGameType == eCONTENT.PVP)
		{
			SaveSupportCardPosIndex();
		}
		
		// When a start story event begins, the battle start runs as that event's end action
		// instead of right away.
		if(m_Match != null && SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(m_Match.MatchBaseID, eSE_TIME.START))
			SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(StartBattlePlay);
		else
			StartBattlePlay();
	}

	/// <summary>
	/// Opens card management in formation selection mode; when it unloads, UpdateTeam reloads the
	/// edited teams.
	/// </summary>
	void GoCardFormationScene()
	{
		Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectFormation", null);
		SubSceneManager.Instance.LoadSubScene( eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, LoadCompleteCardManage, MenuMain.instance.MainSceneRootTrans.gameObject );
	}

	void LoadCompleteCardManage(SubScene SubSceneData)
	{
		SubScene_CardManage CardManage = (SubScene_CardManage)SubSceneData;
		if (CardManage != null)
		{
			CardManage.m_ActionOnUnload = UpdateTeam;
		}
	}

	/// <summary>
	/// Sends the start request for the current mode, records the selected team and help state in
	/// the managers, and locks the start action for one second.
	/// </summary>
	void StartBattlePlay()
	{
		// First asks the Android activity's FindHackingApp method; if it reports true, shows a
		// notice whose confirm quits the application, hides its close button, and sends nothing.
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			AndroidJavaObject unityActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
			bool bHackingItems = unityActivity.Call<bool>("FindHackingApp");
			if(bHackingItems)
			{
				MsgBoxYNBehaviour switWnd = MsgBoxManager.Instance.MsgBoxNotice;
				switWnd.Open(
					delegate() {
						Application.Quit();
					},
					"ui_hacking_sensing_title",
					"ui_hacking_sensing",
					"ui_button_confirm");

				if (switWnd.m_CloseBtn != null)
					switWnd.m_CloseBtn.gameObject.SetActive(false);
				return;
			}
		}

		Singleton<MatchManager>.Instance.PlayMatchId = 0;
		Singleton<MatchManager>.Instance.PlayPVP = false;

		// Each branch sends its own start message and sets help card, friend state and team index
		// to match; team_id is the 0-based index (m_nTeamIndex - 1).
		if (m_eGameType == eCONTENT.ALLSTAR)
		{
            CS_AllStarMatchStart reqMatchStart = new CS_AllStarMatchStart();
            reqMatchStart.room_sid = Singleton<MatchManager>.Instance.MyAllStarRoomInfo.SID;
			reqMatchStart.match_id = m_Match.match_id;
			NetworkManager.Instance.ReqSendMsg(reqMatchStart);
			
			Singleton<ColosseumManager>.Instance.BattleMatchId = 0;
			Singleton<ColosseumManager>.Instance.BattleChamp = false;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.ALREADY_FRIEND;
		}
		else if (m_eGameType == eCONTENT.COLOSSEUM && m_eChapterType == eCHAPTER.COLOSSEUM)
		{
			CS_ColosseumStart reqMatchStart = new CS_ColosseumStart();
			reqMatchStart.friend_sid = 0;
			NetworkManager.Instance.ReqSendMsg(reqMatchStart);

			Singleton<TeamFormationManager>.Instance.CurTeamIdx = (sbyte)m_nTeamIndex;
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;
			
			Singleton<ColosseumManager>.Instance.BattleMatchId = Singleton<ColosseumManager>.Instance.Match;
			// A nonzero champion match marks a champion battle and switches the help card type to
			// HERO.
			Singleton<ColosseumManager>.Instance.BattleChamp = (Singleton<ColosseumManager>.Instance.ChampMatch != 0) ? true : false;
			Singleton<ColosseumManager>.Instance.BattleChampMatchId = Singleton<ColosseumManager>.Instance.ChampMatch;
			Singleton<BattleInfo>.Instance.m_eHelpCard = (Singleton<ColosseumManager>.Instance.BattleChamp) ? eHELPCARD.HERO : eHELPCARD.FRIEND;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.ALREADY_FRIEND;
		}
		else if (m_eGameType == eCONTENT.COLOSSEUM && m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			CS_Hope_Start reqMatchStart = new CS_Hope_Start();
			reqMatchStart.friend_sid = m_Friend.SID;
			reqMatchStart.match_id = m_Match.match_id;
			reqMatchStart.team_id = (byte)(m_nTeamIndex-1);
			NetworkManager.Instance.ReqSendMsg(reqMatchStart);
			
			Singleton<TeamFormationManager>.Instance.CurTeamIdx = (sbyte)m_nTeamIndex;
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;
			
			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.FRIEND;
			Singleton<BattleInfo>.Instance.m_eFriendState = m_Friend.State;
			Singleton<ColosseumExtManager>.Instance.Match = m_Match.match_id;
		}
		else if (m_eGameType == eCONTENT.PVP && m_eChapterType == eCHAPTER.LEAGUE)
		{
			CS_GalaxyMatchStart reqMatchStart = new CS_GalaxyMatchStart();
			reqMatchStart.target_sid = Singleton<PVPLeagueManager>.Instance.GetMatchTargetSlotInfo().sid;
			NetworkManager.Instance.ReqSendMsg(reqMatchStart);
			
			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.NOTHING;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.NONE;
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;
			
			// The pre-match season, score and stage are stored before a league match.
			Singleton<PVPLeagueManager>.Instance.PrevEnterSeason = Singleton<PVPLeagueManager>.Instance.SeasonId;
			Singleton<PVPLeagueManager>.Instance.PrevEnterScore = Singleton<PVPManager>.Instance.PVPScore;
			Singleton<PVPLeagueManager>.Instance.PrevEnterStage = Singleton<PVPLeagueManager>.Instance.NowStage;
			Singleton<PVPLeagueManager>.Instance.SaveLeague( (int)Singleton<PVPManager>.Instance.GetLeague(Singleton<PVPManager>.Instance.PVPScore) );
			
			Singleton<MatchManager>.Instance.PlayPVP = true;
		}
		else if (m_eGameType == eCONTENT.PVP && m_eChapterType == eCHAPTER.ARENA)
		{
			CS_ArenaMatchStart reqMatchStart = new CS_ArenaMatchStart();
			reqMatchStart.target_sid = Singleton<PVPArenaManager>.Instance.ArenaMatchTargetSID;
			NetworkManager.Instance.ReqSendMsg(reqMatchStart);
			
			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.NOTHING;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.NONE;
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;
			
			Singleton<MatchManager>.Instance.PlayPVP = true;
		}
		else if (m_eGameType == eCONTENT.PVP && m_eChapterType == eCHAPTER.CLUB)
		{
			CS_Club_Pvp_Match_Start reqMatchStart = new CS_Club_Pvp_Match_Start();
			reqMatchStart.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
			reqMatchStart.alliance_account_sid = Singleton<ClubManager>.Instance.AllyAccountId;
			reqMatchStart.enemy_team_account_sid = Singleton<ClubManager>.Instance.TargetAccountId;
			NetworkManager.Instance.ReqSendMsg(reqMatchStart);
			
			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.NOTHING;
			Singleton<BattleInfo>.Instance.m_eFriendState = FriendInfo.FriendState.NONE;
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = (int)ePVPTEAM.CURRENT_TEAM;
			
			Singleton<MatchManager>.Instance.PlayPVP = true;
		}
		else
		{
			// Regular matches require an ace; without one, a notice is shown and nothing is sent,
			// and the start lock is not set, so the user can try again.
			if (m_TeamFormation.Ace == null) {
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_rmatch_ace_deploy", "ui_ch_array_confirm");
				return;
			}
			
			Singleton<TeamFormationManager>.Instance.CurTeamIdx = (sbyte)m_nTeamIndex;
			Singleton<BattleInfo>.Instance.SelectedTeamIdx = m_nTeamIndex;
			
			Singleton<BattleInfo>.Instance.m_eHelpCard = eHELPCARD.FRIEND;
			
            CS_MatchStart reqMatchStart = new CS_MatchStart();
            reqMatchStart.match_id = m_Match.match_id;
            reqMatchStart.friend_sid = m_Friend.SID;
            reqMatchStart.team_id = (byte)(m_nTeamIndex - 1);
            NetworkManager.Instance.ReqSendMsg(reqMatchStart);

			Singleton<ColosseumManager>.Instance.BattleMatchId = 0;
			Singleton<ColosseumManager>.Instance.BattleChamp = false;

			Singleton<BattleInfo>.Instance.m_eFriendState = m_Friend.State;
			Debug.Log( Singleton<BattleInfo>.Instance.m_eFriendState );
		}
		
		if (m_Match != null)
		{
			Singleton<MatchManager>.Instance.PlayMatchId = m_Match.match_id;
		}

		// The lock is released by InitStartBtnClick after one second, unless OnGameStart stops the
		// coroutines first.
		m_StartBtnClick = true;
		StartCoroutine( InitStartBtnClick() );
	}

	IEnumerator InitStartBtnClick()
	{
		yield return new WaitForSeconds(1f);
		m_StartBtnClick = false;
	}

	#region EVENT
	/// <summary>
	/// Runs when the game starts: remembers an adventurer or existing friend as the last partner
	/// (anything else clears it), ends the tutorial at match step 8, and loads the battle scene.
	/// </summary>
	public void OnGameStart()
	{
		if (m_Friend != null)
		{
			Singleton<FriendListManager>.Instance.LastPlayedPartner = (m_Friend.State == FriendInfo.FriendState.ADVENTURER || m_Friend.State == FriendInfo.FriendState.ALREADY_FRIEND) ? m_Friend : null;
		}
		MenuMain.instance.HideBlackPanel.SetActive(true);
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) && SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH8))	// 첫 경기 종료 후 훈련전 진입 직전, 튜토리얼 해제. - 레이블 뿅뿅뿅 코치아이콘 해제
		{
			SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
			SingletonBehaviour<TutorialManager>.Instance.DetachNGUIAnchor();
		}

		Singleton<MatchManager>.Instance.m_PlayBattle = true;
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.BATTLE);
		// Stops pending coroutines, including the one-second start unlock.
		StopAllCoroutines();
	}
	#endregion
}
