/*
 * Builds and manages the battle scene's popups, creating most of them from Resources prefabs the
 * first time their property is read and caching the result. Each lazy getter parents the new
 * instance under the transform cached in Awake, with its own local offset and unit scale, and
 * returns the cached object on later reads. Because Unity's overloaded null check treats destroyed
 * objects as null, a popup destroyed elsewhere is rebuilt on the next read. Awake publishes the
 * static instance and prepares the guide button, card info panel and colosseum extension panel.
 * The Show methods activate this object and then toggle one popup. Mission counters record how
 * many missions were complete at battle start and at battle end.
 */
using UnityEngine;
using System.Collections;

public class PopupPanelManager : MonoBehaviour
{
#region Const Value

	/// <summary>
	/// PlayerPrefs key read by IsDontShowLosePopup; the stored int is compared against today's date
	/// packed as year, month and day digits.
	/// </summary>
	public const string		c_SaveLosePopup						= "StrengthMethod";
	public const string		c_SaveGuidePopup					= "BattleGuide";

#endregion

#region Popup Object

	/// <summary>
	/// Cached in Awake; every lazy getter parents its new popup here, so the getters rely on Awake
	/// having run.
	/// </summary>
	private Transform 											m_transform;

	private	Transform											m_TransformClear;
	private	Transform											m_TransformResult;
	private Transform											m_TransformColoExtResult;
	/// <summary>
	/// Not created lazily, so it must be assigned in the Inspector: Awake dereferences it through
	/// ShowBattleCardInfoPopup(false).
	/// </summary>
	public  Transform											TransformBattleCardInfo;
	private Transform											m_TransformRankupReward;

	/// <summary>
	/// Set to true only when the TransformMenu getter instantiates the menu; DestroyAtStageEnd uses
	/// it to decide whether to destroy the menu.
	/// </summary>
	public	bool												CreatedObjectMenu;
	private	Transform											m_TransformMenu;

	private	Transform											m_TransformSkillInfoUse;

	public CardInfoPopup										CardInfoPopupObject;
	private StoneCollectionPopupBehaviour						m_StoneInfoPopup;
	private BattleLosePopup										m_BattleLosePopup;
	private BattleGuidePopup									m_BattleGuidePopup;
	private BattleTeamAffectionPopup							m_BattleTeamAffectionPopup;
	private ChatPanel											m_ChatPanelPopup;
	private MatchForumPanel										m_MatchForumPanelPopup;
	private BattleLongPassTargetPopup							m_LongPassTargetPopup;

	public GameObject											m_MatchForumTag;
	public Transform											m_ParentGuide;
	public Transform											m_ParentGuidePopup;
	public CTeamInfo											m_CTeamInfo;

#endregion

	/// <summary>
	/// DestroyClearPopup nulls the backing field, so the next read here instantiates a fresh clear
	/// popup.
	/// </summary>
	public Transform TransformClear
	{
		get
		{
			if(m_TransformClear == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/Battle_New/BattleClearPopup")) as GameObject;
				temp.transform.parent				= m_transform;
				temp.transform.localPosition		= Vector3.zero;
				temp.transform.localScale			= Vector3.one;
				temp.name							= "BattleClearPopup";
				m_TransformClear					= temp.transform;
			}

			return m_TransformClear;
		}
	}

	/// <summary>
	/// The setter lets callers replace or drop the cached instance; assigning null makes the next
	/// read instantiate the prefab again.
	/// </summary>
	public Transform TransformResult
	{
		get
		{
			if(m_TransformResult == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/Battle_New/BattleResultPopup")) as GameObject;
				temp.transform.parent				= m_transform;
				temp.transform.localPosition		= Vector3.zero;
				temp.transform.localScale			= Vector3.one;
				temp.name							= "BattleResultPopup";
				m_TransformResult					= temp.transform;
			}

			return m_TransformResult;
		}
		set
		{
			m_TransformResult = value;
		}
	}

	public Transform TransformColoExtResult
	{
		get
		{
			if(m_TransformColoExtResult == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/Battle_New/BattleColosseumExtResultPopup")) as GameObject;
				temp.transform.parent				= m_transform;
				// Local z of -10, while the clear and result popups sit at z 0.
				temp.transform.localPosition		= Vector3.back * 10f;
				temp.transform.localScale			= Vector3.one;
				temp.name							= "BattleColosseumExtResultPopup";
				m_TransformColoExtResult			= temp.transform;
			}

			return m_TransformColoExtResult;
		}
		set
		{
			m_TransformColoExtResult = value;
		}
	}

	public Transform TransformRankupReward
	{
		get
		{
			if(m_TransformRankupReward == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/Battle_New/RankUpRewardPopup")) as GameObject;
				temp.transform.parent				= m_transform;
				// Resolves to local (0, -60, -10).
				temp.transform.localPosition		= Vector3.down * 60f + Vector3.back * 10f;
				temp.transform.localScale			= Vector3.one;
				temp.name							= "RankUpRewardPopup";
				m_TransformRankupReward				= temp.transform;
			}

			return m_TransformRankupReward;
		}
		set
		{
			m_TransformRankupReward = value;
		}
	}

	/// <summary>
	/// Reads the backing field instead of the property, so checking never instantiates the popup.
	/// </summary>
	public bool IsRankupRewardOpen
	{
		get
		{
			if( m_TransformRankupReward != null && (m_TransformRankupReward.gameObject.activeSelf))
			{
				return true;
			}
			return false;
		}
	}

	public Transform TransformMenu
	{
		get
		{
			if(m_TransformMenu == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/Battle_New/BattleMenuPopup")) as GameObject;
				temp.transform.parent				= m_transform;
				temp.transform.localPosition		= Vector3.back * 60f;
				temp.transform.localScale			= Vector3.one;
				temp.name							= "BattleMenuPopup";
				m_TransformMenu						= temp.transform;
				CreatedObjectMenu					= true;
			}

			return m_TransformMenu;
		}
		set
		{
			m_TransformMenu = value;
		}
	}

	public Transform TransformSkillInfoUse
	{
		get
		{
			if(m_TransformSkillInfoUse == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/SkillInfoPopupUse")) as GameObject;
				// The instance is named "CardInfoPopup", so any lookup by name finds it under that
				// name, not the prefab's.
				temp.transform.parent				= m_transform;
				temp.transform.localPosition		= Vector3.back * 40f;
				temp.transform.localScale			= Vector3.one;
				temp.name							= "CardInfoPopup";
				m_TransformSkillInfoUse				= temp.transform;
			}

			return m_TransformSkillInfoUse;
		}
	}

	public StoneCollectionPopupBehaviour StoneInfoPopup
	{
		get
		{
			if(m_StoneInfoPopup == null)
			{
				GameObject temp				= Instantiate(Resources.Load("Prefab/StoneInfoPopup")) as GameObject;
				temp.transform.parent		= m_transform;
				temp.transform.localPosition= Vector3.back * 50;
				temp.transform.localScale	= Vector3.one;
				temp.name					= "StoneInfoPopup";

				m_StoneInfoPopup = temp.GetComponent<StoneCollectionPopupBehaviour>();
			}
			return m_StoneInfoPopup;
		}
	}

	public BattleLosePopup BattleLosePopup
	{
		get
		{
			if(m_BattleLosePopup == null)
			{
				GameObject temp                 	= Instantiate(Resources.Load("Prefab/Battle_New/BattleLosePopup")) as GameObject;
				temp.transform.parent           	= m_transform;
				temp.transform.localPosition		= Vector3.back * 15;
				temp.transform.localScale       	= Vector3.one;
				temp.name                       	= "BattleLosePopup";
				m_BattleLosePopup               	= temp.GetComponent<BattleLosePopup>();
			}
			return m_BattleLosePopup;
		}
	}

	public GameObject BattleGuidePopupObject{ get; set; }
	public BattleGuidePopup BattleGuidePopup
	{
		get
		{
			if(m_BattleGuidePopup == null)
			{
				// Unlike the other popups, the guide is parented under m_ParentGuidePopup at local
				// (-1139, 0, -60). The GameObject is also kept in BattleGuidePopupObject so that
				// callers can test whether it exists without triggering creation.
				BattleGuidePopupObject				= Instantiate(Resources.Load("Prefab/Battle_New/BattleGuidePopup")) as GameObject;
				BattleGuidePopupObject.transform.parent= m_ParentGuidePopup;
				BattleGuidePopupObject.transform.localScale = Vector3.one;
				BattleGuidePopupObject.transform.localPosition = Vector3.right * -1139 + Vector3.back * 60;
				m_BattleGuidePopup					= BattleGuidePopupObject.GetComponent<BattleGuidePopup>();
			}

			return m_BattleGuidePopup;
		}
		set
		{
			m_BattleGuidePopup = value;
		}
	}

	public BattleTeamAffectionPopup TeamAffectionPopup
	{
		get
		{
			if(m_BattleTeamAffectionPopup == null)
			{
				GameObject temp						= Instantiate(Resources.Load("Prefab/Battle_New/BattleTeamAffectionPopup")) as GameObject;
				temp.transform.parent				= m_transform;
				temp.transform.localScale 			= Vector3.one;
				// No name is assigned, so the instance keeps the name Instantiate gives it.
				temp.transform.localPosition		= Vector3.zero + Vector3.back*10f;
				m_BattleTeamAffectionPopup			= temp.GetComponent<BattleTeamAffectionPopup>();
			}

			return m_BattleTeamAffectionPopup;
		}
		set
		{
			m_BattleTeamAffectionPopup = value;
		}
	}

	public ChatPanel ChatPanelPopup
	{
		get
		{
			if(m_ChatPanelPopup == null)
			{
				GameObject temp                 	= Instantiate(Resources.Load("Prefab/Main/ChatPanel")) as GameObject;
				temp.transform.parent           	= m_transform;
				temp.transform.localPosition		= Vector3.back * 16;
				temp.transform.localScale       	= Vector3.one;
				temp.name                       	= "ChatPanelPopup";
				m_ChatPanelPopup               		= temp.GetComponent<ChatPanel>();
			}
			return m_ChatPanelPopup;
		}
	}

	public MatchForumPanel MatchForumPanelPopup
	{
		get
		{
			if(m_MatchForumPanelPopup == null)
			{
				GameObject temp                 	= Instantiate(Resources.Load("Prefab/Main/MatchForumPanel")) as GameObject;
				temp.transform.parent           	= m_transform;
				temp.transform.localPosition		= Vector3.back * 16;
				temp.transform.localScale       	= Vector3.one;
				temp.name                       	= "MatchForumPanelPopup";
				m_MatchForumPanelPopup           	= temp.GetComponent<MatchForumPanel>();
			}
			return m_MatchForumPanelPopup;
		}
	}

	public BattleLongPassTargetPopup LongPassTargetPopup
	{
		get
		{
			if(m_LongPassTargetPopup == null)
			{
				GameObject temp                 	= Instantiate(Resources.Load("Prefab/Battle_New/BattleLongPassTargetPopup")) as GameObject;
				temp.transform.parent           	= m_transform;
				temp.transform.localPosition		= Vector3.back * 16;
				temp.transform.localScale       	= Vector3.one;
				temp.name						 	= "BattleLongPassTargetPopup";
				m_LongPassTargetPopup				= temp.GetComponent<BattleLongPassTargetPopup>();
			}
			return m_LongPassTargetPopup;
		}
	}

	/// <summary>
	/// Both counters are incremented, never assigned, by the mission-count methods, so Initialize
	/// resets them before counting.
	/// </summary>
	public	int											StartMissionCompleteCount{ get; set; }
	public	int											EndMissionCompleteCount{ get; set; }

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; Instance returns null outside that window.
	/// </summary>
	static PopupPanelManager s_Instance = null;

	public static PopupPanelManager Instance { get { return s_Instance; } }

	/// <summary>
	/// Registration with AppBackButtonManager is paired with OnDisable, so this object is
	/// registered only while it is enabled.
	/// </summary>
	void OnEnable( )
	{
		AppBackButtonManager.Instance.AddObject( this );
	}

	void OnDisable( )
	{
		AppBackButtonManager.Instance.RemoveObject( this );
	}

	/// <summary>
	/// s_Instance and m_transform are set first because the calls that follow can reach code that
	/// depends on them.
	/// </summary>
	void Awake()
	{
		s_Instance = this;
		m_transform = transform;
		SetGuideButton();

		ShowBattleCardInfoPopup(false);
		CreateColosseumExtDetailInfo();
		LogCheatObject.SetActive(false);
	}

	/// <summary>
	/// The guide button, team info button and chat-status container are shown only outside the
	/// normal tutorial. Outside the tutorial, IsDontShowGuidePopup returns 0, so the guide parent
	/// ends up active.
	/// </summary>
	public void SetGuideButton()
	{
		bool bIsTutorial = SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL);

		m_ParentGuide.gameObject.SetActive(!bIsTutorial);
		m_CTeamInfo.ShowBtn(!bIsTutorial);
		// Toggles the parent of the chat-server indicator, so the whole container is shown or
		// hidden.
		m_ChatServerBroken.transform.parent.gameObject.SetActive(!bIsTutorial);

		if(bIsTutorial == false)
		{
			if(IsDontShowGuidePopup() == 0)
			{
				m_ParentGuide.gameObject.SetActive(true);
			}
			else
			{
				m_ParentGuide.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds the special-conditions panel only for colosseum content in the COLOSSEUMEXT chapter;
	/// otherwise m_ColoExtDetailInfo stays null. The panel is placed at its tween's start position
	/// plus z -10.
	/// </summary>
	private void CreateColosseumExtDetailInfo()
	{
		if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM)
		{
			if(Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
			{
				GameObject temp						= NGUITools.AddChild(gameObject, ColoExtDetailInfoPrefab);
				m_ColoExtDetailInfo				= temp.GetComponent<ColosseumExtConditionDetailInfo>();
				m_ColoExtDetailInfo.SetDetailInfo(Singleton<BattleInfo>.Instance.BattleMatch.match_id);
				temp.transform.localPosition		= m_ColoExtDetailInfo.TwPos.from + Vector3.back * 10f;
			}
		}	
	}



	void OnDestroy()
	{
		s_Instance = null;
	}

	/// <summary>
	/// The counters are zeroed before SetStartMissionCompleteCount runs; without this, a second
	/// call would add to the previous totals.
	/// </summary>
	public void Initialize()
	{
		gameObject.SetActive(true);
		StartMissionCompleteCount = 0;
		EndMissionCompleteCount = 0;
		SetStartMissionCompleteCount();
		LogCheatObject.SetActive(false);
	}

	public void ShowClearPopup()
	{
		gameObject.SetActive(true);
		TransformClear.gameObject.SetActive(true);
		TransformClear.GetComponent<BattleClearPopup>().MatchForumTag = m_MatchForumTag;
		TransformClear.GetComponent<BattleClearPopup>().SetPopupInfo();

		// The checks use the backing fields, so hiding popups that were never opened doesn't
		// instantiate them.
		if(m_TransformResult != null)TransformResult.gameObject.SetActive(false);
		if(TransformBattleCardInfo != null)TransformBattleCardInfo.gameObject.SetActive(false);
		if(m_TransformSkillInfoUse != null)m_TransformSkillInfoUse.gameObject.SetActive(false);
		if(m_TransformRankupReward != null) m_TransformRankupReward.gameObject.SetActive(false);

		Debug.Log("ShowClearPopup");
	}

	/// <summary>
	/// Clearing the field forces the next TransformClear read to build a new instance.
	/// </summary>
	public void DestroyClearPopup()
	{
		if(m_TransformClear != null)
		{
			Destroy(m_TransformClear.gameObject);
		}
		m_TransformClear = null;
	}

	/// <summary>
	/// Goes through the getter, so the clear popup is created if it doesn't exist yet.
	/// </summary>
	public void HideClearPopupInfo()
	{
		TransformClear.GetComponent<BattleClearPopup>().HideInfo();
	}

	public void ShowResultPopup(bool bShow)
	{
		gameObject.SetActive(true);
		TransformResult.gameObject.SetActive(bShow);
		// The same flag drives both the active state and the popup's move.
		TransformResult.GetComponent<BattleResultPopup>().SetPopupMove(bShow);
		Debug.Log("ShowResultPopup");
	}

	public void ShowColoExtResultPopup(bool bShow)
	{
		gameObject.SetActive(true);
		TransformColoExtResult.gameObject.SetActive(bShow);
	}

	public void ShowBattleCardInfoPopup(bool bShow = true)
	{
		gameObject.SetActive(true);
		TransformBattleCardInfo.gameObject.SetActive(bShow);
		Debug.Log("ShowBattleCardInfoPopup");
	}

	public void ShowSkillInfoUsePopup()
	{
		gameObject.SetActive(true);
		TransformSkillInfoUse.gameObject.SetActive(true);
		Debug.Log("ShowSkillInfoUsePopup");
	}

	public bool IsShowBattleCardInfo()
	{
		return TransformBattleCardInfo.gameObject.activeSelf;
	}

	public void ShowRankupRewardPopup(bool bShow)
	{
		gameObject.SetActive(true);
		TransformRankupReward.gameObject.SetActive(bShow);
		// Passes the level before and after the rank-up, assuming a one-level step: HomeLv 5 gives
		// SetRankReward(4, 5).
		int iBefore = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv - 1;
		int iAfter = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
		TransformRankupReward.GetComponent<RankUpRewardPopup>().SetRankReward(iBefore, iAfter);
		Debug.Log("ShowRankupRewardPopup");
	}

	void MenuBtnClick()
	{
		ShowMenuPopup(true);
	}

	/// <summary>
	/// Ignored during any tutorial, because this call to IsProgressTutorial passes no type. The
	/// panel opens inside InitChat's callback, so it appears only when chat initialisation invokes
	/// it.
	/// </summary>
	void ChatBtnClick()
	{
		if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial() ) return;

		SingletonBehaviour<ChatNetworkManager>.Instance.InitChat(() =>
		{
			ChatPanelPopup.Open(true, eClubWarItemType.MAX);
		});

	}

	public void ShowMenuPopup(bool bShow)
	{
		TransformMenu.gameObject.SetActive(bShow);
		Debug.Log("ShowMenuPopup");
	}

	/// <summary>
	/// Reading TransformMenu instantiates the menu popup if it doesn't exist yet.
	/// </summary>
	public bool IsShowMenuPopup()
	{
		if( TransformMenu == null ) return false;
		return TransformMenu.gameObject.activeSelf;
	}

	/// <summary>
	/// The back button is handled in priority order: close the guide popup, else close skill info,
	/// else open the menu unless the stage has ended. Each handled branch clears Waiting; if the
	/// stage has ended and nothing is open, Waiting is left as it was. Reading the guide and
	/// skill-info getters here creates those popups if they are missing.
	/// </summary>
	public void AppBackButtonClick()
	{
		if(BattleGuidePopup != null && BattleGuidePopup.gameObject.activeSelf)
		{
			BattleGuidePopup.gameObject.SetActive(false);
			AppBackButtonManager.Instance.Waiting = false;
		}
		else if(TransformSkillInfoUse != null && TransformSkillInfoUse.gameObject.activeSelf)
		{
			TransformSkillInfoUse.gameObject.SetActive(false);
			AppBackButtonManager.Instance.Waiting = false;
		}
		else if(BattleSceneManager.Instance.m_CurrentBattleState != eSTATE_BATTLESCENE.STATE_STAGEEND)
		{
			Instance.ShowMenuPopup(true);
			AppBackButtonManager.Instance.Waiting = false;
		}
	}

	/// <summary>
	/// Returns 1 (suppress) during the normal tutorial or when the stored value equals today. Today
	/// is the year followed by the month and day, each zero-padded to two digits.
	/// PlayerPrefs.GetInt returns 0 for a missing key, which never matches, so the result is 0.
	/// </summary>
	public int IsDontShowLosePopup()
	{
		if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.NORMAL ) ) return 1;

		int iCurrentDate		= int.Parse(System.DateTime.Now.Year.ToString() + string.Format("{0:d2}", System.DateTime.Now.Month) + string.Format("{0:d2}", System.DateTime.Now.Day));
		int iDontShowPopup		= PlayerPrefs.GetInt(c_SaveLosePopup);

		if(iCurrentDate == iDontShowPopup)
			return 1;

		return 0;
	}

	public void ShowBattleLosePopup(System.Action ActionLoadMain, System.Action ActionClose)
	{
		// Activated before ShowLosePopup so the popup is live when it receives the callbacks.
		BattleLosePopup.gameObject.SetActive(true);
		BattleLosePopup.ShowLosePopup(ActionLoadMain, ActionClose);
	}

	public void ShowTeamAffectionPopup(bool bShow)
	{
		TeamAffectionPopup.gameObject.SetActive(bShow);
		TeamAffectionPopup.SetTeamAffectionPopup(
				SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionCard,
				SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionId);
	}

	public int IsDontShowGuidePopup()
	{
		if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.NORMAL ) ) return 1;

		return 0;
	}

	/// <summary>
	/// Opens the guide and jumps its parent straight to the tween's end position instead of
	/// animating there.
	/// </summary>
	public void DirectShowEffectIconInfoPopup()
	{
		m_ParentGuidePopup.gameObject.SetActive(true);
		BattleGuidePopup.gameObject.SetActive(true);
		TweenPosition component = m_ParentGuide.GetComponent<TweenPosition>();
		m_ParentGuide.transform.localPosition = component.to;
		BattleGuidePopup.DirectShowEffectIconInfoPopup();
	}

	/// <summary>
	/// Ignored while the present-situation popup is showing; otherwise it opens the guide and plays
	/// the parent's position tween forward.
	/// </summary>
	void GuideBtnClick()
	{
		//	Guide 버튼 클릭
		if(PresentSituationPopup != null && PresentSituationPopup.gameObject.activeSelf)
		{
			return;
		}

		m_ParentGuidePopup.gameObject.SetActive(true);
		BattleGuidePopup.gameObject.SetActive(true);
		TweenPosition component = m_ParentGuide.GetComponent<TweenPosition>();
		component.Play(true);
		component.Reset();

	}

	/// <summary>
	/// The tween is disabled before the parent snaps back to its start position, so a running tween
	/// can't move it again.
	/// </summary>
	public void CloseGuideBtnClick()
	{
		//	Guide 닫기 버튼 클릭
		TweenPosition component = m_ParentGuide.GetComponent<TweenPosition>();
		component.enabled = false;
		m_ParentGuide.localPosition = component.from;

		m_ParentGuidePopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Checks BattleGuidePopupObject so the getter isn't used to create a guide just to close it;
	/// closing goes through the popup's own CloseBtnClick.
	/// </summary>
	public void DestroyGuidePopup()
	{

		if(BattleGuidePopupObject != null)
		{
			BattleGuidePopup.CloseBtnClick();
		}
	}

	public void ShowGuideBtn(bool bShow)
	{
		m_ParentGuide.gameObject.SetActive(bShow);
	}

	public void ShowTeamInfoBtn(bool bShow)
	{
		m_CTeamInfo.gameObject.SetActive(bShow);
	}

	public void ShowChatBtn(bool bShow)
	{
		m_ChatBtnObject.SetActive(bShow);
	}

	public	GameObject				m_ChatBtnObject;
	/// <summary>
	/// Ignored while the guide popup object is active.
	/// </summary>
	void TeamInfoBtnClick()
	{
		//	Team Info 버튼 클릭
		if(BattleGuidePopupObject != null && BattleGuidePopupObject.activeSelf)
		{
			return;
		}

		m_CTeamInfo.ShowPopup(true);
	}

	public void ClosePresentSituationBtnClick()
	{
		m_CTeamInfo.ShowPopup(false);
	}

	public MsgBoxYN_ReqFriendBehaviour MsgBoxAlreadyFriend;
	public MsgBoxYN_ReqFriendBehaviour MsgBoxReqFriend;
	public MsgBoxYNBehaviour MsgBoxNotice;
	public MsgBoxYNBehaviour MsgBoxYN;
	public MsgBoxYN_BattleShopBehaviour MsgBoxShop;

	public BattlePresentSituationPopup PresentSituationPopup;
	public ShowEffect m_ShowEffect;

	public void ShowPresentSituationPopup(bool bShow)
	{
		PresentSituationPopup.gameObject.SetActive(bShow);
	}

	public void InitPresentSituationPopup()
	{
		PresentSituationPopup.InitPresentSituationPopup();
	}

	/// <summary>
	/// Counts missions whose status is 1 or more, only for normal content in the FREE chapter. For
	/// example, statuses {1, 0, 2} add 2.
	/// </summary>
	void SetStartMissionCompleteCount()
	{
		if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.NORMAL)
		{
			if(Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.FREE)
			{
				BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(Singleton<BattleInfo>.Instance.BattleMatch.match_id).Value;
				for(int i = 0 ; i < info.sMission.MissionStatus.Length ; i++)
				{
					if(info.sMission.MissionStatus[i] >= 1)
					{
						StartMissionCompleteCount++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same counting rule at battle end; comparing it with StartMissionCompleteCount shows
	/// how many missions changed to complete during the battle.
	/// </summary>
	public void SetEndMissionCompleteCount()
	{
		if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.NORMAL)
		{
			if(Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.FREE)
			{
				BasicMatch info = Singleton<MatchManager>.Instance.GetMatchInfo(Singleton<BattleInfo>.Instance.BattleMatch.match_id).Value;
				for(int i = 0 ; i < info.sMission.MissionStatus.Length ; i++)
				{
					if(info.sMission.MissionStatus[i] >= 1)
					{
						EndMissionCompleteCount++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the field, so asking doesn't create the chat panel.
	/// </summary>
	public bool IsChatOpen()
	{
		return m_ChatPanelPopup != null && m_ChatPanelPopup.gameObject.activeSelf;
	}

	/// <summary>
	/// Packs the user's deck into 11 preview slots for the match forum. ID is the 1-based index of
	/// the ace card, or 0 if there is none; if several cards are aces, the last one wins. The
	/// formation then shifts ID: f343 adds 11 and f334 adds 22, so an ace at index 3 in f334 gives
	/// 4 + 22 = 26.
	/// </summary>
	void MatchForumBtnClick()
	{
		//매치포럼에 유저팀 정보 넘겨줌
		ArrayList sCardList = Singleton<BattleInfo>.Instance.UserPlayer.m_CardList;
		Card_Preview_Info[] aPreview = new Card_Preview_Info[11];
		int ID = 0;
		for(int i = 0; i < sCardList.Count; ++i)
		{
			Card_Preview_Info cInfo = new Card_Preview_Info();
			Card info = (Card)sCardList[i];
			if(info.isAce) ID = i+1;
			cInfo.id = info.data.CharInfo.Ch_ID;
			cInfo.level = (byte)info.data.Lv;
			cInfo.plus = (byte)info.data.TotalPlusCnt;
			cInfo.special = info.data.UpgradedValueCnt;
			bool isUsingSpecialSkin = info.data.EquipSpecialSkinIdx > 0;
			// A special-skin index above 0 selects skin type 2 with that index; otherwise skin
			// type 1 uses the basic skin index.
			cInfo.skin_type = isUsingSpecialSkin ? (byte)2 : (byte)1;
			cInfo.skin_index = isUsingSpecialSkin ? info.data.EquipSpecialSkinIdx : info.data.EquipBasicSkinIdx;
			aPreview[i] = cInfo;
		}
		if(Singleton<BattleInfo>.Instance.UserPlayer.m_Formation == FormationType.f343)
		{
			ID += aPreview.Length;
		}
		else if(Singleton<BattleInfo>.Instance.UserPlayer.m_Formation == FormationType.f334)
		{
			ID +=  aPreview.Length*2;
		}
		
		MatchForumPanelPopup.SetClearDeck(aPreview,ID);
		MatchForumPanelPopup.Open(true,Singleton<BattleInfo>.Instance.BattleMatch.match_id);
	}

	public GameObject												m_ChatServerBroken;

	//-- 콜로세움 확장 특수조건
	public GameObject												ColoExtDetailInfoPrefab;
	private ColosseumExtConditionDetailInfo							m_ColoExtDetailInfo;

	/// <summary>
	/// Toggles only when the tween rests at an end: factor 1 hides the panel, factor 0 shows it,
	/// and clicks mid-tween do nothing. The panel is null outside colosseum extension battles, so
	/// the click is ignored there.
	/// </summary>
	public void ColoExtTypesClick()
	{
		if(m_ColoExtDetailInfo != null)
		{
			if(m_ColoExtDetailInfo.TwPos.tweenFactor >= 1.0f)
			{
				m_ColoExtDetailInfo.ShowDetailInfo(false);
			}
			else if(m_ColoExtDetailInfo.TwPos.tweenFactor <= 0.0f)
			{
				m_ColoExtDetailInfo.ShowDetailInfo(true);
			}
		}
	}
	
	public void HidePopupAtStageEnd()
	{
		if(m_ColoExtDetailInfo != null)
		{
			m_ColoExtDetailInfo.ShowDetailInfo(false);
		}
	}

	/// <summary>
	/// Destroys the menu only if this manager instantiated it, then clears the flag. It also hides
	/// the card info popup if it is visible and closes the guide popup.
	/// </summary>
	public void DestroyAtStageEnd()
	{
		if(CreatedObjectMenu)
		{
			Destroy(m_TransformMenu.gameObject);
			CreatedObjectMenu = false;
		}

		if(IsShowBattleCardInfo( ) == true)
		{
			TransformBattleCardInfo.gameObject.SetActive( false );
		}

		DestroyGuidePopup();

	}

	/// <summary>
	/// Deactivated in both Awake and Initialize.
	/// </summary>
	public GameObject LogCheatObject;

}
