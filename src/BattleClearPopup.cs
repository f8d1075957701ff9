/*
 * Drives the post-battle result popup: picks a layout by content and chapter type, animates exp,
 * gold, rank and mission stars, reveals reward boxes, then walks the player through follow-up
 * popups before play-again, next-match or exit. Awake fills the reward arrays once, and OnEnable
 * resets the click flags. SetPopupInfo starts the card tween and, after 2.45 s, invokes the
 * matching Set...ShowPopupInfo method by name. Clicks go through OnAlphaClearPopupBtnClick, which
 * reveals rewards first and later calls HomeBtnClick, a re-entrant chain of one-shot checks that
 * each return early. Shown level and exp use PlayerAssetManager's Effect values until SetRealData
 * overwrites them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleClearPopup : MonoBehaviour
{
	/// <summary>
	/// Start delay in seconds for the count-up, count-down and bar animations in the result panels.
	/// ExpProgressBarFull and EndDecreaseLabel also pass it as a duration, and MovePopupMenuBtns
	/// passes it to TweenAlpha.Begin as the target alpha (0.3) of the card panel.
	/// </summary>
	private const float c_fDelayTime = 0.3f;
	private const float c_fTotalTime = 1f;
	/// <summary>
	/// Number of reward slots. All reward arrays are sized by it, and the popup needs children Box0
	/// to Box4 under ParentClearPopup because every loop looks each one up by name.
	/// </summary>
	private const int c_nMaxBox = 5;
	/// <summary>
	/// MovePopupMenuBtns slides ShakeParent by c_fMovePopupPosX (-168) over this duration; HideInfo
	/// slides it by +168 over 0.5 s, so the two moves cancel out.
	/// </summary>
	private const float c_fMovePopupDuration = 0.5f;
	private const float c_fMovePopupPosX = -168f;

	/// <summary>
	/// The "ShakeParent" child found in Awake. Both slide tweens move it, and the box collider
	/// toggles search its children for BattleClearPopupBox.
	/// </summary>
	private Transform m_SPTransform;

	public Transform ParentClearPopup;
	public BattleClearCardContentsPanel CardContentsPanel;
	public Transform ParentStars;
	/// <summary>
	/// Star i is lit when i is below the completed-mission count. EndMoveClearPopup reads element 0
	/// for the effect duration, so the array must hold at least one star when stars animate.
	/// </summary>
	public CStar[] arMissionStars = new CStar[3];
	public CCameraShakeLocal StarCameraShake;
	public RankUpEffect RankUpEff;
	public MainBuffItem ExpBuffItem;
	public MainBuffItem GoldBuffItem;
	public GameObject GoldBuffOffItemObj;
	public Transform ParentPlayAgainBtn;
	public Transform ParentNextMatchBtn;

	// ST, BP
	public Transform ParentSTBP;
	public Transform m_ParentSTBPNormal;
	public Transform m_ParentSTBPDec;
	public UILabel LabelSTBPNormal;
	public UILabel LabelSTBPDec;
	public UILabel LabelSTBPLine;
	public UILabel LabelUserSTBP;
	public UILabel LabelSTBP;

	public GameObject MatchForumTag;

	/// <summary>
	/// Number of reward slots in use. It is set from BattleInfo for normal battles and forced to 1
	/// for a colosseum champion win; otherwise it stays 0, which sends some first clicks to
	/// ShowNext.
	/// </summary>
	private int nBoxCount = 0;

	/// <summary>
	/// Foreground x scale of ProgressBarExp, read once in Awake before any bar animation runs;
	/// every sliced bar value is computed against this full width.
	/// </summary>
	private float m_fProgressBarFullSize = 0;

	/// <summary>
	/// Box width and gap in popup units; boxes are placed every 106 + 14 = 120 units from the first
	/// slot position.
	/// </summary>
	private float BoxSize = 106;
	private float BoxSpace = 14;
	/// <summary>
	/// Parallel per-slot reward data: index i describes Box{i}. All five entries are filled even
	/// when fewer boxes are used.
	/// </summary>
	private byte[] RewardType = new byte[c_nMaxBox];	// 0 : Card, 1 : SpiritStone
	private int[] RewardID = new int[c_nMaxBox];
	private byte[] RewardClover = new byte[c_nMaxBox];
	private byte[] RewardPlusType = new byte[c_nMaxBox];
	private byte[] RewardIsNew = new byte[c_nMaxBox];
	private byte[] RewardGetType = new byte[c_nMaxBox];
	/// <summary>
	/// m_bShowedItem is set once the reward reveal starts. m_bEndShowedItem is set once a further
	/// click may leave through HomeBtnClick.
	/// </summary>
	private bool m_bShowedItem = false;
	private bool m_bEndShowedItem = false;
	private bool m_bPlayedAllStarWarnig = false;
	/// <summary>
	/// Slot index where CheckNewCard resumes, so each new card is shown only once across repeated
	/// HomeBtnClick calls.
	/// </summary>
	private int m_NextCheckNewCardIdx = 0;
	/// <summary>
	/// While true, popup clicks and HomeBtnClick do nothing. It is cleared when the exp animation
	/// is set up without a rank up, when the rank-up refill starts, at once for club results, or by
	/// FixedUpdate after five seconds.
	/// </summary>
	private bool ShowPopupInfoInvoke = true;
	/// <summary>
	/// Lets CheckFriend take its skip decision only once per enable.
	/// </summary>
	private bool m_bShowedFriendWnd = false;
	/// <summary>
	/// True while mission stars are falling; while it is set, a click that would open the team
	/// affection popup is ignored.
	/// </summary>
	private bool m_bShowStarEffect = false;
	/// <summary>
	/// Set in SetPopupInfo when a rank up is pending and cleared in OnEndRankUpEff; clicks are
	/// ignored while it is set.
	/// </summary>
	private bool m_bWillShowRankup = false;

	/// <summary>
	/// Seconds of fixed time since enable, used as the five-second fallback that unlocks clicks.
	/// </summary>
	private float m_fExceptionShow = 0f;
	/// <summary>
	/// Set once the popup slides aside for the menu buttons. After that a popup click does nothing,
	/// and the back button exits.
	/// </summary>
	private bool ShowMenuBtns = false;

	/// <summary>
	/// Registers with the back-button manager so AppBackButtonClick can be routed here, then resets
	/// the click flags. Unity runs Awake before the first OnEnable, so the rewards are already
	/// loaded; later enables reset only the flags, not the reward data.
	/// </summary>
	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
		Initialize();
	}

	/// <summary>
	/// Unregisters from the back-button manager and clears the fallback timer, so the five seconds
	/// start again on the next enable.
	/// </summary>
	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		m_fExceptionShow = 0f;
	}

	// Use this for initialization
	private void Awake()
	{
		// ShakeParent must exist with ClearPopup/ProgressBarExp/Foreground below it: Find returns
		// null otherwise and the next member access throws.
		m_SPTransform = transform.Find("ShakeParent");
		m_fProgressBarFullSize = m_SPTransform.Find("ClearPopup").Find("ProgressBarExp").Find("Foreground").localScale.x;

		SetStaticText();
		LoadAllBuff();
		// Each special content/chapter pair hides the standard reward boxes and some groups. Only
		// the final branch, for every other battle, loads the reward arrays, and it also hides the
		// colosseum group.
		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
		{
			SetColosseumReward();
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			SetColosseumExtReward();
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
		{
			SetPVPLeagueReward();
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
		{
			SetPVPArenaReward();
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
		{
			SetPVPClubReward();
		}
		else
		{
			SetRewardBoxID();

			Transform GroupColosseumObj = ParentClearPopup.Find("GroupColosseum");
			GroupColosseumObj.gameObject.SetActive(false);
		}

		ShowPopupInfoInvoke = true;

		// Builds the stamina or BP cost panel once; FixedUpdate then keeps its current-value label
		// up to date.
		SetSTBP();
	}

	/// <summary>
	/// Resets the per-showing click and effect state. Reward arrays and nBoxCount keep the values
	/// Awake gave them.
	/// </summary>
	private void Initialize()
	{
		m_bShowedItem = false;
		m_bEndShowedItem = false;
		m_bPlayedAllStarWarnig = false;
		m_NextCheckNewCardIdx = 0;
		m_bShowedFriendWnd = false;

		ShowPopupInfoInvoke = true;
		m_bShowStarEffect = false;
		m_bWillShowRankup = false;

		m_fExceptionShow = 0f;

		ShowMenuBtns = false;
	}

	/// <summary>
	/// Type 1 drives the exp buff icon and type 2 the gold buff icon. The same numbers are matched
	/// against each DB buff item's buff_type.
	/// </summary>
	private void LoadAllBuff()
	{
		LoadBuff(1, ExpBuffItem);
		LoadBuff(2, GoldBuffItem);
	}

	/// <summary>
	/// Shows or hides one buff icon by testing the value-4 bit of the exp or gold plus field, taken
	/// from the message that matches the battle type.
	/// </summary>
	private void LoadBuff(int buffType, MainBuffItem buffItem)
	{
		bool bPlusMark = false;
		// League checks only exp, so its gold flag stays false. This colosseum condition also
		// requires type 1, so a colosseum gold request falls through to the final branch and reads
		// BattleInfo.GoldPlusType, as club and normal battles do.
		if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM && buffType == 1)
		{
			bPlusMark = (Singleton<ColosseumManager>.Instance.CompleteMsg.exp_plus & 4) != 0;
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			if (buffType == 1)
			{
				bPlusMark = (Singleton<ColosseumExtManager>.Instance.CompleteMsg.exp_plus & 4) != 0;
			}
			else if (buffType == 2)
			{
				bPlusMark = (Singleton<ColosseumExtManager>.Instance.CompleteMsg.gold_plus & 4) != 0;
			}
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
		{
			if (buffType == 1)
			{
				bPlusMark = (Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.exp_plus & 4) != 0;
			}
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
		{
			if (buffType == 1)
			{
				bPlusMark = (Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.exp_plus & 4) != 0;
			}
			else if (buffType == 2)
			{
				bPlusMark = (Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.gold_plus & 4) != 0;
			}
		}
		else
		{
			if (buffType == 1)
			{
				bPlusMark = (Singleton<BattleInfo>.Instance.ExpPlusType & 4) != 0;
			}
			else if (buffType == 2)
			{
				bPlusMark = (Singleton<BattleInfo>.Instance.GoldPlusType & 4) != 0;
			}
		}

		// When the bonus applies, the icon uses the first owned buff whose DB item has the same
		// buff_type. If none is found, it builds a placeholder buff with the dummy item id for
		// that type and an end time of now, so the icon still appears.
		if (bPlusMark)
		{
			BasicBuffInfo foundBuffInfo = null;
			for (int i = 0; i < SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Count; i++)
			{
				BasicBuffInfo buff = SingletonBehaviour<PlayerAssetManager>.Instance.BuffList[i];
				BuffItem item = SingletonBehaviour<DBManager>.Instance.GetBuffItem(buff.BuffInfo.buff_id);
				if (item != null && item.buff_type == buffType)
				{
					foundBuffInfo = buff;
					break;
				}
			}

			if (foundBuffInfo == null)
			{
				foundBuffInfo = new BasicBuffInfo();
				foundBuffInfo.BuffInfo = new BasicBuff
				{
					buff_id = SingletonBehaviour<DBManager>.Instance.GetDummyBuffItemID(buffType)
				};
				foundBuffInfo.EndTime = DateTime.Now;
			}

			buffItem.gameObject.SetActive(true);

			// The gold icon and GoldBuffOffItemObj are shown one at a time; the exp icon has no
			// off counterpart.
			if (buffType == 2)
			{
				GoldBuffOffItemObj.SetActive(false);
			}

			buffItem.CreateBuffItem(foundBuffInfo);
		}
		else
		{
			buffItem.gameObject.SetActive(false);
			if (buffType == 2)
			{
				GoldBuffOffItemObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fallback: once more than 5 s of fixed time have passed since enable, clicks unlock even if
	/// no exp animation cleared ShowPopupInfoInvoke. With Unity's default 0.02 s fixed step this
	/// takes about 250 steps. Each step also refreshes the user's current ST or BP label.
	/// </summary>
	private void FixedUpdate()
	{
		m_fExceptionShow += Time.fixedDeltaTime;

		if (m_fExceptionShow > 5f)
		{
			if (ShowPopupInfoInvoke)
			{
				ShowPopupInfoInvoke = false;
			}
		}

		UpdateSTBP();
	}

	#region SetPopupInfo
	/// <summary>
	/// Entry point after a battle. It restarts the card panel slide, records whether a rank up is
	/// pending, fills the card panel with this battle type's exp source and schedules the matching
	/// show method. Invoke takes method names as strings, so renaming any of these methods stops
	/// them running without a compile error. SetDisableClearBox is scheduled for the same 2.45 s.
	/// </summary>
	public void SetPopupInfo()
	{
		CardContentsPanel.gameObject.SetActive(true);
		TweenPosition CardPosTween = CardContentsPanel.GetComponent<TweenPosition>();
		CardPosTween.enabled = true;
		CardPosTween.Reset();
		CardPosTween.Play(true);

		m_bWillShowRankup = false;
		if(IsRankup())
		{
			m_bWillShowRankup = true;
		}

		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, (int)Singleton<ColosseumManager>.Instance.CompleteMsg.get_exp);
			Invoke("ColosseumSetShowPopupInfo", 2.45f);
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp);
			Invoke("ColosseumExtSetShowPopupInfo", 2.45f);
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
			Invoke("PVPLeagueSetShowPopupInfo", 2.45f);
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp);
			Invoke("PVPArenaSetShowPopupInfo", 2.45f);
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
		{
			// Club results pass only the user player, with no exp amount.
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.UserPlayer);
			Invoke("PVPClubSetShowPopupInfo", 2.45f);
		}
		else
		{
			// Normal battles pass the account exp and the per-card exp list.
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<BattleInfo>.Instance.ExpAccountGained, Singleton<BattleInfo>.Instance.ExpCardGainedList);
			Invoke("SetShowPopupInfo", 2.45f);
		}

		Invoke("SetDisableClearBox", 2.45f);
	}

	/// <summary>
	/// Fills the two fixed captions from the text table; runs once, in Awake.
	/// </summary>
	private void SetStaticText()
	{
		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");
		UILabel LabelNextExpText = GroupExpObj.Find("LabelNextExpText").GetComponent<UILabel>();
		LabelNextExpText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_exp_next");

		Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");
		UILabel LabelHaveGoldText = GroupGoldObj.Find("LabelHaveGoldText").GetComponent<UILabel>();
		LabelHaveGoldText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_gold");
	}

	/// <summary>
	/// Copies reward data for all five slots from BattleInfo, whatever nBoxCount is; slots at or
	/// past nBoxCount are skipped when boxes are shown.
	/// </summary>
	private void SetRewardBoxID()
	{
		CBattleGameContent GameContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);

		nBoxCount = Singleton<BattleInfo>.Instance.GetRewardCardCount();
		for (int i = 0; i < RewardType.Length; i++)
			RewardType[i] = Singleton<BattleInfo>.Instance.GetRewardType(i);

		for (int i = 0; i < RewardID.Length; i++)
			RewardID[i] = Singleton<BattleInfo>.Instance.GetRewardID(i);

		for (int i = 0; i < RewardPlusType.Length; i++)
			RewardPlusType[i] = Singleton<BattleInfo>.Instance.GetRewardPlusType(i);

		for (int i = 0; i < RewardIsNew.Length; i++)
			RewardIsNew[i] = Singleton<BattleInfo>.Instance.GetRewardIsNew(i);

		for (int i = 0; i < RewardGetType.Length; i++)
			RewardGetType[i] = Singleton<BattleInfo>.Instance.GetRewardGetType(i);

		for (int i = 0; i < RewardClover.Length; i++)
			RewardClover[i] = Singleton<BattleInfo>.Instance.GetRewardClover(i);
	}

	/// <summary>
	/// Colosseum hides every standard box, the clear header and the gold group; its single champion
	/// box lives under GroupColosseum instead.
	/// </summary>
	private void SetColosseumReward()
	{
		for (int i = 0; i < c_nMaxBox; i++)
		{
			GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;
			BoxObject.SetActive(false);
		}

		Transform BGTopClearObj = ParentClearPopup.Find("BGTopClear");
		BGTopClearObj.gameObject.SetActive(false);

		Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");
		GroupGoldObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same as the colosseum setup but keeps GroupGold, which ColosseumExtSetShowPopupInfo hides
	/// when no gold was earned.
	/// </summary>
	private void SetColosseumExtReward()
	{
		for (int i = 0; i < c_nMaxBox; i++)
		{
			GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;
			BoxObject.SetActive(false);
		}

		Transform BGTopClearObj = ParentClearPopup.Find("BGTopClear");
		BGTopClearObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// League hides the boxes, the header and the gold group.
	/// </summary>
	private void SetPVPLeagueReward()
	{
		for (int i = 0; i < c_nMaxBox; i++)
		{
			GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;
			BoxObject.SetActive(false);
		}

		Transform BGTopClearObj = ParentClearPopup.Find("BGTopClear");
		BGTopClearObj.gameObject.SetActive(false);

		Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");
		GroupGoldObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Arena keeps GroupGold, which PVPArenaSetShowPopupInfo fills from earn_gold.
	/// </summary>
	private void SetPVPArenaReward()
	{
		for (int i = 0; i < c_nMaxBox; i++)
		{
			GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;
			BoxObject.SetActive(false);
		}

		Transform BGTopClearObj = ParentClearPopup.Find("BGTopClear");
		BGTopClearObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Club hides the boxes, the header and the gold group.
	/// </summary>
	private void SetPVPClubReward()
	{
		for (int i = 0; i < c_nMaxBox; i++)
		{
			GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;
			BoxObject.SetActive(false);
		}

		Transform BGTopClearObj = ParentClearPopup.Find("BGTopClear");
		BGTopClearObj.gameObject.SetActive(false);

		Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");
		GroupGoldObj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets the slider to Current/Max; for example 30 of 120 gives 0.25. Because the division is in
	/// float, a Max of 0 gives Infinity or NaN instead of throwing.
	/// </summary>
	private void SetProgressBar(Transform ParentSlider, int Current, int Max)
	{
		UISlider Slider = ParentSlider.GetComponent<UISlider>();
		Slider.sliderValue = (float)Current / (float)Max;
	}

	/// <summary>
	/// Turns off the collider of each BattleClearPopupBox under ShakeParent.
	/// GetComponentsInChildren skips inactive objects by default, so only boxes active at that
	/// moment are affected. Boxes stay untappable until the first popup click.
	/// </summary>
	private void SetDisableClearBox()
	{
		BattleClearPopupBox[] ClearBoxs = m_SPTransform.GetComponentsInChildren<BattleClearPopupBox>();
		foreach(BattleClearPopupBox Box in ClearBoxs)
		{
			Box.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Turns the box colliders back on at the first popup click, except during the normal tutorial,
	/// when boxes stay untappable.
	/// </summary>
	private void SetEnableClearBox()
	{
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			return;

		BattleClearPopupBox[] ClearBoxs = m_SPTransform.GetComponentsInChildren<BattleClearPopupBox>();
		foreach (BattleClearPopupBox Box in ClearBoxs)
		{
			Box.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Normal-battle reveal. It slides and fades in the clear panel, animates exp, gold, boss
	/// points, event mileage and mission stars, and lays out up to five reward boxes centered
	/// together with any point or mileage slot. EndMoveClearPopup runs when the slide finishes and
	/// starts the star drop.
	/// </summary>
	private void SetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);
		TweenPosition PosTween = ParentClearPopup.GetComponent<TweenPosition>();
		PosTween.enabled = true;
		PosTween.Reset();
		PosTween.Play(true);
		PosTween.onFinished = EndMoveClearPopup;
		TweenAlpha AlphaTween = ParentClearPopup.GetComponent<TweenAlpha>();
		AlphaTween.enabled = true;
		AlphaTween.Reset();
		AlphaTween.Play(true);

		// Setting MissionComplete
		PopupPanelManager.Instance.SetEndMissionCompleteCount();
		
		// SetEndMissionCompleteCount has to run first, because the star flag compares its end
		// count with the start count; for example, start 1 and end 3 means two stars will fall.
		ParentStars.gameObject.SetActive(true);
		m_bShowStarEffect = (PopupPanelManager.Instance.EndMissionCompleteCount - PopupPanelManager.Instance.StartMissionCompleteCount > 0);


		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");

		// Totals are taken at the shown (Effect) level and the level above it. Their difference is
		// the exp span of that level, used as the bar maximum and for the exp-to-next label.
		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel LabelExp = GroupExpObj.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum ExpGraduallyIncreaseNum = LabelExp.gameObject.AddComponent<CGraduallyIncreaseNum>();
		ExpGraduallyIncreaseNum.SetIncreaseNumber(0, Singleton<BattleInfo>.Instance.ExpAccountGained, 1f, c_fDelayTime);

		UILabel LabelDistanceExp = GroupExpObj.Find("LabelDistanceExp").GetComponent<UILabel>();

		// Rank up: the exp-to-next label counts down to 0, then EndDecreaseLabel restarts it for
		// the new level. The bar fills, then ExpProgressBarFull refills it from zero. Until then
		// the rank label shows the old level.
		if (IsRankup())
		{
			// Exp needed before this battle. Example: totals 1000 and 1500, HomeExp 1600 after
			// gaining 200, so 1500 - (1600 - 200) = 100, which counts down to 0.
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<BattleInfo>.Instance.ExpAccountGained);

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, 0, 1f, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			// The bar runs from the pre-battle to the post-battle position within the old level.
			// With the numbers above it goes from 400 to 600 of a 500 span, so the end lies past
			// the span.
			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<BattleInfo>.Instance.ExpAccountGained) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			// No rank up. Example: totals 1000 and 1500, HomeExp 1300, gained 200. The label
			// counts from 1500 - 1100 = 400 down to 200, and the bar moves from 100 to 300 of a
			// 500 span.
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<BattleInfo>.Instance.ExpAccountGained);
			int SetLabelExpValue = NextTotalReqExp - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, SetLabelExpValue, 1f, c_fDelayTime);

			// Without a rank up the real level equals the shown one, so HomeLv is used directly.
			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<BattleInfo>.Instance.ExpAccountGained) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);
			
			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(null, EndProgress);
			// Without a rank up the setup is complete, so clicks unlock now; with a rank up they
			// wait for ExpProgressBarFull.
			ShowPopupInfoInvoke = false;
		}

		// This looping sound is stopped by EndProgress when the last bar animation ends, or by
		// HomeBtnClick.
		CSoundManager.Instance.PlayExpProgressSound();

		Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");

		UILabel LabelGold = GroupGoldObj.Find("LabelGold").GetComponent<UILabel>();
		CGraduallyIncreaseNum GoldGraduallyIncreaseNum = LabelGold.gameObject.AddComponent<CGraduallyIncreaseNum>();
		GoldGraduallyIncreaseNum.SetIncreaseNumber64(0, Singleton<BattleInfo>.Instance.GoldGained, 1f, c_fDelayTime);

		UILabel LabelHaveGold = GroupGoldObj.Find("LabelHaveGold").GetComponent<UILabel>();
		GoldGraduallyIncreaseNum = LabelHaveGold.gameObject.AddComponent<CGraduallyIncreaseNum>();
		// Owned gold counts up from its pre-battle value, Gold - GoldGained, to Gold.
		GoldGraduallyIncreaseNum.SetIncreaseNumber64((SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold - Singleton<BattleInfo>.Instance.GoldGained), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold, 1f, c_fDelayTime);

		Transform BossPointObj = ParentClearPopup.Find("BossPoint");
		// The boss point and event mileage groups appear only when their gain is positive.
		bool bShowBossPoint = (Singleton<BattleInfo>.Instance.BossPointGained > 0);
		BossPointObj.gameObject.SetActive(bShowBossPoint);

		Transform EventMileageObj = ParentClearPopup.Find("EventMileage");
		bool bMileageGained = (Singleton<BattleInfo>.Instance.EventMileageGained > 0);
		EventMileageObj.gameObject.SetActive(bMileageGained);
		
		SetShowStartMissionCompleteStars();
		
		// When either group shows, one extra slot is reserved at the front, and each shown group
		// is placed at that first slot position.
		float fFirstBoxPosX = UIUtil.GetFirstPositionByCenterAlign(-2f, BoxSize, (bShowBossPoint || bMileageGained) ? nBoxCount + 1 : nBoxCount, BoxSpace);

		if (bShowBossPoint)
		{
			UISprite BossPointIcon = BossPointObj.Find("Icon").GetComponent<UISprite>();
			Singleton<ResourceManager>.Instance.SetBossPointIconSpr(BossPointIcon);

			UILabel LabelBossPointCnt = BossPointObj.Find("LabelCnt").GetComponent<UILabel>();
			LabelBossPointCnt.text = Singleton<BattleInfo>.Instance.BossPointGained.ToString();

			UILabel LabelCurBossPointCnt = BossPointObj.Find("CurCnt/LabelCurCnt").GetComponent<UILabel>();
			LabelCurBossPointCnt.text = SingletonBehaviour<PlayerAssetManager>.Instance.BossPoint.ToString();

			Vector3 localPos = BossPointObj.transform.localPosition;
			localPos.x = fFirstBoxPosX;
			BossPointObj.transform.localPosition = localPos;
		}

		if (bMileageGained)
		{
			UISprite EventMileageIcon = EventMileageObj.Find("Icon").GetComponent<UISprite>();
			Singleton<ResourceManager>.Instance.SetBossPointIconSpr(EventMileageIcon, SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon);

			UILabel LabelEventMileageCnt = EventMileageObj.Find("LabelCnt").GetComponent<UILabel>();
			LabelEventMileageCnt.text = Singleton<BattleInfo>.Instance.EventMileageGained.ToString();

			UILabel LabelCurEventMileageCnt = EventMileageObj.Find("CurCnt/LabelCurCnt").GetComponent<UILabel>();
			LabelCurEventMileageCnt.text = SingletonBehaviour<PlayerAssetManager>.Instance.EventMileage.ToString();

			Vector3 localPos = EventMileageObj.transform.localPosition;
			localPos.x = fFirstBoxPosX;
			EventMileageObj.transform.localPosition = localPos;
		}

		// A box shows only if its slot is below nBoxCount and its reward id is non-zero; other
		// boxes are hidden. When the front slot is used, box i goes in slot i + 1; for example box
		// 2 sits at first + 3 * 120.
		for (int i = 0; i < c_nMaxBox; i++)
		{
			GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;

			if (i < nBoxCount && RewardID[i] != 0)
			{
				BoxObject.SetActive(true);

				int nWritePos = (bShowBossPoint || bMileageGained) ? i + 1 : i;
				BoxObject.transform.localPosition = new Vector3(fFirstBoxPosX + (nWritePos * BoxSize) + (nWritePos * BoxSpace), BoxObject.transform.localPosition.y, BoxObject.transform.localPosition.z);

				byte btType = RewardType[i];
				// The box back comes from the character's value, the thumbnail is shown, and
				// rarity stars stay off until ShowRewardBox reveals the box.
				if (btType == 0)   // 카드 획득
				{
					global::Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(RewardID[i]);
					BoxObject.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(character.Ch_Value);

					UISprite Character = BoxObject.transform.Find("Texture").Find("Character").GetComponent<UISprite>();
					Character.gameObject.SetActive(true);
					Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(Character, character);
					RarityStarsHelper RS = Character.transform.parent.GetComponent<RarityStarsHelper>();
					if (RS != null)
					{
						RS.enabled = false;
					}

					UILabel LabelPlusCnt = BoxObject.transform.Find("PlusCntLabel").GetComponent<UILabel>();
					TweenAlpha PlusTween = LabelPlusCnt.GetComponent<TweenAlpha>();
					// Any positive plus type shows a fixed "+1" label.
					if (RewardPlusType[i] > 0)
					{
						LabelPlusCnt.text = "+1";
						PlusTween.Play(true);
						PlusTween.Reset();
					}
					else
					{
						LabelPlusCnt.text = string.Empty;
						PlusTween.enabled = false;
					}

					PlusTween = BoxObject.transform.Find("IsNew").GetComponent<TweenAlpha>();
					// Only the value 1 counts as new, here and in every other new-card check.
					if (RewardIsNew[i] == 1)
					{
						PlusTween.gameObject.SetActive(true);
						PlusTween.Play(true);
						PlusTween.Reset();
					}
					else
					{
						PlusTween.gameObject.SetActive(false);
						PlusTween.enabled = false;
					}

					// The card given to the box for tapping uses the battle's reward card level
					// and this slot's clover and plus type; CheckNewCard builds the same card
					// later.
					InvenCard card = GetNewInvenCard(RewardID[i], (ushort)Singleton<BattleInfo>.Instance.RewardCardLv, RewardClover[i], RewardPlusType[i]);
					BoxObject.GetComponent<BattleClearPopupBox>().SetClearPopupBoxCard(PopupPanelManager.Instance, this, card, RewardIsNew[i] == 1);
				}
				else if (btType == 1)
				{
					Item item = SingletonBehaviour<DBManager>.Instance.GetItem(RewardID[i]);
					BoxObject.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(item.It_Value);

					SpiritStoneBehaviour SpiritStone = BoxObject.transform.Find("Texture").Find("SpiritStone").GetComponent<SpiritStoneBehaviour>();
					SpiritStone.StoneInfo = new global::SpiritStone(0, item.Key, 1);

					UILabel LabelPlusCnt = BoxObject.transform.Find("PlusCntLabel").GetComponent<UILabel>();
					TweenAlpha PlusTween = LabelPlusCnt.GetComponent<TweenAlpha>();
					LabelPlusCnt.text = string.Empty;
					PlusTween.enabled = false;

					PlusTween = BoxObject.transform.Find("IsNew").GetComponent<TweenAlpha>();
					PlusTween.gameObject.SetActive(false);
					PlusTween.enabled = false;

					BoxObject.GetComponent<BattleClearPopupBox>().SetClearPopupBoxStone(PopupPanelManager.Instance, this, SpiritStone.StoneInfo);
				}

				// Get-type 1 shows the Manager marker and 2 the Clover marker; other values show
				// neither. The markers are only ever switched on here.
				if (btType == 0 || btType == 1)
				{
					GameObject GetTypeObj = null;
					if (RewardGetType[i] == 1)
					{
						GetTypeObj = BoxObject.transform.Find("GetType").Find("Manager").gameObject;
					}
					else if (RewardGetType[i] == 2)
					{
						GetTypeObj = BoxObject.transform.Find("GetType").Find("Clover").gameObject;
					}

					if (GetTypeObj != null)
					{
						GetTypeObj.SetActive(true);
					}
				}

				// During the normal tutorial the magnifier icon on each box is hidden.
				if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
				{
					Transform SprMagnifierTransform = BoxObject.transform.Find("Texture").Find("SprMagnifier");
					if(SprMagnifierTransform != null)
						SprMagnifierTransform.gameObject.SetActive(false);
				}
			}
			else
			{
				BoxObject.SetActive(false);
			}
		}

		// Passes the battle result to the current tutorial state as its value.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = (int)BattlePlayManager.Instance.StageResult;
	}

	/// <summary>
	/// Builds a preview inventory card with only the id, level, clover and one plus stat set.
	/// plustype 1 to 4 sets one of four plus arguments to 1 (1 goes to card_plus_atk, 2 to
	/// card_plus_hp, 3 and 4 to the next two); 0 or any other value leaves all four at 0.
	/// </summary>
	private InvenCard GetNewInvenCard(int nID, ushort nLevel, byte clover, byte plustype = 0)
	{
		ushort plushp = 0;
		ushort plusdef = 0;
		ushort plusmagic = 0;
		ushort plusmagdef = 0;

		switch (plustype)
		{
			case 1:
				plushp = 1;
				break;
			case 2:
				plusdef = 1;
				break;
			case 3:
				plusmagic = 1;
				break;
			case 4:
				plusmagdef = 1;
				break;
		}

		ushort card_plus_atk = plushp;
		ushort card_plus_hp = plusdef;
		return new InvenCard(0, nID, nLevel, 0, 0, card_plus_atk, card_plus_hp, plusmagic, plusmagdef, 0, null, null, 0, 0, clover, 0, 0, false);
	}

	/// <summary>
	/// Colosseum reveal. It uses the same exp animation as a normal battle, fed by get_player_exp,
	/// but no stars or gold, and then shows the colosseum group with round number, best and current
	/// score and a normal or champion reward. Only a champion win fills the reward arrays (slot 0,
	/// nBoxCount 1), which ShowRewardBoxColosseum and CheckNewCard read later.
	/// </summary>
	private void ColosseumSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);
		TweenPosition PosTween = ParentClearPopup.GetComponent<TweenPosition>();
		PosTween.enabled = true;
		PosTween.Reset();
		PosTween.Play(true);
		TweenAlpha AlphaTween = ParentClearPopup.GetComponent<TweenAlpha>();
		AlphaTween.enabled = true;
		AlphaTween.Reset();
		AlphaTween.Play(true);

		ParentStars.gameObject.SetActive(false);

		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");

		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel LabelExp = GroupExpObj.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum ExpGraduallyIncreaseNum = LabelExp.gameObject.AddComponent<CGraduallyIncreaseNum>();
		ExpGraduallyIncreaseNum.SetIncreaseNumber(0, Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp, 1f, c_fDelayTime);
		Debug.Log(Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp);
		UILabel LabelDistanceExp = GroupExpObj.Find("LabelDistanceExp").GetComponent<UILabel>();

		if (IsRankup())
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp);

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, 0, 1f, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp);
			int SetLabelExpValue = NextTotalReqExp - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, SetLabelExpValue, 1f, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}

		Transform GroupPVPClubObj = ParentClearPopup.Find("GroupPVPClub");
		GroupPVPClubObj.gameObject.SetActive(false);

		Transform GroupColosseumObj = ParentClearPopup.Find("GroupColosseum");
		GroupColosseumObj.gameObject.SetActive(true);

		CMatch CurMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.BattleMatchId) as CMatch;
		UILabel LabelBattle = GroupColosseumObj.Find("LabelBattle").GetComponent<UILabel>();
		LabelBattle.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_order_game"), CurMatch.match_number);

		Transform GroupScoreObj = GroupColosseumObj.Find("GroupScore");

		UILabel LabelBestScore = GroupScoreObj.Find("LabelBestScore").GetComponent<UILabel>();
		// Negative scores are shown as 0.
		LabelBestScore.text = Math.Max(0, Singleton<ColosseumManager>.Instance.HighScore).ToString();

		UILabel LabelScore = GroupScoreObj.Find("LabelScore").GetComponent<UILabel>();
		LabelScore.text = Math.Max(0, Singleton<ColosseumManager>.Instance.Score).ToString();

		Transform RewardObj = GroupColosseumObj.Find("Reward");
		RewardObj.gameObject.SetActive(true);

		// Only one of the CHAMPION and NORMAL subgroups is shown.
		RewardObj.Find("CHAMPION").gameObject.SetActive(Singleton<ColosseumManager>.Instance.BattleChamp);
		RewardObj.Find("NORMAL").gameObject.SetActive(!Singleton<ColosseumManager>.Instance.BattleChamp);

		int MatchReward;

		// Only a win shows a reward; any other result hides the whole reward group.
		if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
		{
			if (Singleton<ColosseumManager>.Instance.BattleChamp)
			{
				Transform BoxObject = RewardObj.Find("CHAMPION").Find("Box0");

				RewardType[0] = (byte)Singleton<ColosseumManager>.Instance.CompleteMsg.get_type;
				byte btType = RewardType[0];
				RewardID[0] = Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id;
				RewardClover[0] = Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_clover;
				// One reward means the reveal and new-card checks look at slot 0 only.
				nBoxCount = 1;

				if (btType == 0) // 캐릭터
				{
					global::Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id);
					BoxObject.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(character.Ch_Value);

					UISprite Character = BoxObject.transform.Find("Texture").Find("Character").GetComponent<UISprite>();
					Character.gameObject.SetActive(true);
					Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(Character, character);
					RarityStarsHelper RS = Character.transform.parent.GetComponent<RarityStarsHelper>();
					if (RS != null)
					{
						RS.enabled = false;
					}

					TweenAlpha PlusTween = BoxObject.transform.Find("IsNew").GetComponent<TweenAlpha>();

					if (Singleton<ColosseumManager>.Instance.CompleteMsg.isnewcard == 1)
					{
						PlusTween.gameObject.SetActive(true);
						PlusTween.Play(true);
						PlusTween.Reset();
						RewardIsNew[0] = 1;
					}
					else
					{
						RewardIsNew[0] = 0;
						PlusTween.gameObject.SetActive(false);
						PlusTween.enabled = false;
					}
                    // Champion cards preview at level 1 with no plus stat.
                    InvenCard card = GetNewInvenCard(RewardID[0], 1, RewardClover[0], 0);

					BoxObject.GetComponent<BattleClearPopupBox>().SetClearPopupBoxCard(PopupPanelManager.Instance, this, card, RewardIsNew[0] == 1);

				}
				else if (btType == 1) // 룬
				{
					Item item = SingletonBehaviour<DBManager>.Instance.GetItem(Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id);
					BoxObject.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(item.It_Value);

					SpiritStoneBehaviour SpiritStone = BoxObject.transform.Find("Texture").Find("SpiritStone").GetComponent<SpiritStoneBehaviour>();
					SpiritStone.StoneInfo = new global::SpiritStone(0, item.Key, 1);

					TweenAlpha PlusTween = BoxObject.transform.Find("IsNew").GetComponent<TweenAlpha>();
					PlusTween.gameObject.SetActive(false);
					PlusTween.enabled = false;

					BoxObject.GetComponent<BattleClearPopupBox>().SetClearPopupBoxStone(PopupPanelManager.Instance, this, SpiritStone.StoneInfo);
				}

				// The champion GP amount comes from the champion match record, read as RMatch, not
				// from the current round.
				RMatch RawMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.BattleChampMatchId) as RMatch;
				MatchReward = RawMatch.match_reward;
				UILabel LabelBonusReward = RewardObj.Find("CHAMPION").Find("LabelGP3Text").GetComponent<UILabel>();
				LabelBonusReward.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), MatchReward);
			}
			else
			{
				MatchReward = CurMatch.match_reward;
				UILabel LabelNormalReward = RewardObj.Find("NORMAL").Find("LabelGP1Text").GetComponent<UILabel>();
				LabelNormalReward.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), MatchReward);
			}
		}
		else
		{
			RewardObj.gameObject.SetActive(false);
		}

		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = (int)BattlePlayManager.Instance.StageResult;
	}

	/// <summary>
	/// Colosseum-ext reveal: exp from player_exp, gold only when get_gold is non-zero, then the
	/// match name and a GP reward. Nothing here fills the reward arrays, so nBoxCount stays 0.
	/// </summary>
	private void ColosseumExtSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);
		TweenPosition PosTween = ParentClearPopup.GetComponent<TweenPosition>();
		PosTween.enabled = true;
		PosTween.Reset();
		PosTween.Play(true);
		TweenAlpha AlphaTween = ParentClearPopup.GetComponent<TweenAlpha>();
		AlphaTween.enabled = true;
		AlphaTween.Reset();
		AlphaTween.Play(true);

		ParentStars.gameObject.SetActive(false);

		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");

		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel LabelExp = GroupExpObj.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum ExpGraduallyIncreaseNum = LabelExp.gameObject.AddComponent<CGraduallyIncreaseNum>();
		ExpGraduallyIncreaseNum.SetIncreaseNumber(0, Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp, 1f, c_fDelayTime);
		Debug.Log(Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp);
        Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");
        // Zero gold hides the whole gold group instead of counting up to 0.
        if(Singleton<ColosseumExtManager>.Instance.CompleteMsg.get_gold == 0)
        {
            GroupGoldObj.gameObject.SetActive(false);
        }
        else
        {
            UILabel LabelGold = GroupGoldObj.Find("LabelGold").GetComponent<UILabel>();
            CGraduallyIncreaseNum GoldGraduallyIncreaseNum = LabelGold.gameObject.AddComponent<CGraduallyIncreaseNum>();
            GoldGraduallyIncreaseNum.SetIncreaseNumber64(0, Singleton<ColosseumExtManager>.Instance.CompleteMsg.get_gold, 1f, c_fDelayTime);

            UILabel LabelHaveGold = GroupGoldObj.Find("LabelHaveGold").GetComponent<UILabel>();
            GoldGraduallyIncreaseNum = LabelHaveGold.gameObject.AddComponent<CGraduallyIncreaseNum>();
            GoldGraduallyIncreaseNum.SetIncreaseNumber64((SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold - Singleton<ColosseumExtManager>.Instance.CompleteMsg.get_gold), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold, 1f, c_fDelayTime);
        }
        UILabel LabelDistanceExp = GroupExpObj.Find("LabelDistanceExp").GetComponent<UILabel>();

		if (IsRankup())
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp);

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, 0, 1f, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp);
			int SetLabelExpValue = NextTotalReqExp - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, SetLabelExpValue, 1f, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumExtManager>.Instance.CompleteMsg.player_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}

		Transform GroupColosseumExtObj = ParentClearPopup.Find("GroupColosseumExt");
		GroupColosseumExtObj.gameObject.SetActive(true);

		CMatch CurMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumExtManager>.Instance.Match) as C2Match;
		UILabel LabelMatchName = GroupColosseumExtObj.Find("LabelMatchName").GetComponent<UILabel>();
		LabelMatchName.text = SingletonBehaviour<DBManager>.Instance.GetText(CurMatch.match_na_id_Symbol);

		Transform RewardObj = GroupColosseumExtObj.Find("Reward");
		RewardObj.gameObject.SetActive(true);

		UILabel LabelReward = RewardObj.Find("LabelReward").GetComponent<UILabel>();
		LabelReward.gameObject.SetActive(false);
		UISprite SprGPIconS = RewardObj.Find("SprGPIconS").GetComponent<UISprite>();
		SprGPIconS.gameObject.SetActive(false);
		UISprite SprGPIconL = RewardObj.Find("SprGPIconL").GetComponent<UISprite>();
		SprGPIconL.gameObject.SetActive(false);

		SC_Hope_Complete pMsg = Singleton<ColosseumExtManager>.Instance.CompleteMsg;
		// get_gp of 1 shows the small icon and larger values the large icon; 0 hides the label and
		// both icons.
		if (pMsg.get_gp > 0)
		{
			LabelReward.gameObject.SetActive(true);
			if (pMsg.get_gp == 1)	// gp
				SprGPIconS.gameObject.SetActive(true);
			else						// egp
				SprGPIconL.gameObject.SetActive(true);

			LabelReward.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), pMsg.get_gp);
		}
	}

	/// <summary>
	/// League reveal: exp from earn_exp, then only the league group with stage name and PVP score.
	/// It ends by marking the reveal started and finished, so the next click after unlock goes
	/// straight to HomeBtnClick.
	/// </summary>
	private void PVPLeagueSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);
		TweenPosition PosTween = ParentClearPopup.GetComponent<TweenPosition>();
		PosTween.enabled = true;
		PosTween.Reset();
		PosTween.Play(true);
		TweenAlpha AlphaTween = ParentClearPopup.GetComponent<TweenAlpha>();
		AlphaTween.enabled = true;
		AlphaTween.Reset();
		AlphaTween.Play(true);

		ParentStars.gameObject.SetActive(false);

		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");

		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel LabelExp = GroupExpObj.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum ExpGraduallyIncreaseNum = LabelExp.gameObject.AddComponent<CGraduallyIncreaseNum>();
		ExpGraduallyIncreaseNum.SetIncreaseNumber(0, Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp, 1f, c_fDelayTime);
		Debug.Log(Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
		UILabel LabelDistanceExp = GroupExpObj.Find("LabelDistanceExp").GetComponent<UILabel>();

		if (IsRankup())
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, 0, 1f, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
			int SetLabelExpValue = NextTotalReqExp - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, SetLabelExpValue, 1f, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}

		Transform GroupColosseumObj = ParentClearPopup.Find("GroupColosseum");
		GroupColosseumObj.gameObject.SetActive(false);
		Transform GroupPVPArenaObj = ParentClearPopup.Find("GroupPVPArena");
		GroupPVPArenaObj.gameObject.SetActive(false);
		Transform GroupPVPClubObj = ParentClearPopup.Find("GroupPVPClub");
		GroupPVPClubObj.gameObject.SetActive(false);
		Transform GroupPVPLeagueObj = ParentClearPopup.Find("GroupPVPLeague");
		GroupPVPLeagueObj.gameObject.SetActive(true);
		UILabel LabelBattle = GroupPVPLeagueObj.Find("LabelBattle").GetComponent<UILabel>();
		LabelBattle.text = Singleton<PVPManager>.Instance.GetStageName(Singleton<PVPLeagueManager>.Instance.PrevEnterStage);

		Transform GroupScoreObj = GroupPVPLeagueObj.Find("GroupScore");
		UILabel LabelScore = GroupScoreObj.Find("LabelScore").GetComponent<UILabel>();
		LabelScore.text = Singleton<PVPManager>.Instance.PVPScore.ToString();
        
		SetPVPLeagueShowedItem();
        // PVP LEAGUE는 보상이 없으므로, 매치코드 결과가 나오면 보여주기
    }

	/// <summary>
	/// Arena reveal: exp and gold from the arena completion message, then the arena group.
	/// </summary>
	private void PVPArenaSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);
		TweenPosition PosTween = ParentClearPopup.GetComponent<TweenPosition>();
		PosTween.enabled = true;
		PosTween.Reset();
		PosTween.Play(true);
		TweenAlpha AlphaTween = ParentClearPopup.GetComponent<TweenAlpha>();
		AlphaTween.enabled = true;
		AlphaTween.Reset();
		AlphaTween.Play(true);

		ParentStars.gameObject.SetActive(false);

		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");

		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel LabelExp = GroupExpObj.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum ExpGraduallyIncreaseNum = LabelExp.gameObject.AddComponent<CGraduallyIncreaseNum>();
		ExpGraduallyIncreaseNum.SetIncreaseNumber(0, Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp, 1f, c_fDelayTime);
		Debug.Log(Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp);

		Transform GroupGoldObj = ParentClearPopup.Find("GroupGold");

		UILabel LabelGold = GroupGoldObj.Find("LabelGold").GetComponent<UILabel>();
		CGraduallyIncreaseNum GoldGraduallyIncreaseNum = LabelGold.gameObject.AddComponent<CGraduallyIncreaseNum>();
		GoldGraduallyIncreaseNum.SetIncreaseNumber64(0, Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_gold, 1f, c_fDelayTime);

		UILabel LabelHaveGold = GroupGoldObj.Find("LabelHaveGold").GetComponent<UILabel>();
		GoldGraduallyIncreaseNum = LabelHaveGold.gameObject.AddComponent<CGraduallyIncreaseNum>();
		GoldGraduallyIncreaseNum.SetIncreaseNumber64((SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold - Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_gold), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold, 1f, c_fDelayTime);

		UILabel LabelDistanceExp = GroupExpObj.Find("LabelDistanceExp").GetComponent<UILabel>();

		if (IsRankup())
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp);

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, 0, 1f, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			int EndLabelExpValue = NextTotalReqExp - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp);
			int SetLabelExpValue = NextTotalReqExp - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

			CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
			ExpGraduallyDecreaseNum.SetDecreaseNumber(EndLabelExpValue, SetLabelExpValue, 1f, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float fStartProgressBarValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_exp) - CurTotalReqExp;
			float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
			float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

			float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
			float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

			CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
			SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, 1f, c_fDelayTime);
			SmoothIncreaseUISlider.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}

		Transform GroupColosseumObj = ParentClearPopup.Find("GroupColosseum");
		GroupColosseumObj.gameObject.SetActive(false);
		Transform GroupPVPLeagueObj = ParentClearPopup.Find("GroupPVPLeague");
		GroupPVPLeagueObj.gameObject.SetActive(false);
		Transform GroupPVPClubObj = ParentClearPopup.Find("GroupPVPClub");
		GroupPVPClubObj.gameObject.SetActive(false);
		Transform GroupPVPArenaObj = ParentClearPopup.Find("GroupPVPArena");
		GroupPVPArenaObj.gameObject.SetActive(true);

		Transform RewardObj = GroupPVPArenaObj.Find("Reward");
		RewardObj.gameObject.SetActive(true);

		// A GP of 0 hides both the GP text and its icon instead of showing zero.
		if (Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_gp != 0)
		{
			UILabel LabelGPText = RewardObj.Find("LabelGPText").GetComponent<UILabel>();
			LabelGPText.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), Singleton<PVPArenaManager>.Instance.ArenaMatchCompleteMsg.earn_gp);
		}
		else
		{
			RewardObj.Find("LabelGPText").gameObject.SetActive(false);
			RewardObj.Find("SprIcon").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Club reveal. It hides exp, rank and bar, unlocks clicks at once, and shows the club result:
	/// gate effect, the user's match entry and win or lose art.
	/// </summary>
	private void PVPClubSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);
		TweenPosition PosTween = ParentClearPopup.GetComponent<TweenPosition>();
		PosTween.enabled = true;
		PosTween.Reset();
		PosTween.Play(true);
		TweenAlpha AlphaTween = ParentClearPopup.GetComponent<TweenAlpha>();
		AlphaTween.enabled = true;
		AlphaTween.Reset();
		AlphaTween.Play(true);

		ParentStars.gameObject.SetActive(false);

		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");
		GroupExpObj.gameObject.SetActive(false);
		ShowPopupInfoInvoke = false;

		Transform GroupColosseumObj = ParentClearPopup.Find("GroupColosseum");
		GroupColosseumObj.gameObject.SetActive(false);
		Transform GroupPVPArenaObj = ParentClearPopup.Find("GroupPVPArena");
		GroupPVPArenaObj.gameObject.SetActive(false);
		Transform GroupPVPLeagueObj = ParentClearPopup.Find("GroupPVPLeague");
		GroupPVPLeagueObj.gameObject.SetActive(false);
		ParentClearPopup.Find("ProgressBarExp").gameObject.SetActive(false);
		ParentClearPopup.Find("LabelRank").gameObject.SetActive(false);
		ParentClearPopup.Find("LabelRankText").gameObject.SetActive(false);

		Transform GroupPVPClubObj = ParentClearPopup.Find("GroupPVPClub");
		GroupPVPClubObj.gameObject.SetActive(true);
		
		Transform ClubObj = GroupPVPClubObj.Find("Club");

		bool bResult = BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN;

		// 클럽 게이트 이펙트
		ClubGateEffect ClubGate = ClubObj.Find("ClubGate").GetComponent<ClubGateEffect>();
		ClubGate.StartWinResult(bResult);

		// 클럽 VS 멤버 정보
		ClubMatchVSMemberInfo MyInfo = ClubObj.Find("ClubMatchMyInfo").GetComponent<ClubMatchVSMemberInfo>();
		Club_Pvp_MatchInfo club_match_info = Singleton<ClubManager>.Instance.ClubMatchInfo;

		// Finds the player entry whose account_sid equals the ally account id; if none matches,
		// the member info is left unset.
		for (int capIdx = 0; capIdx < club_match_info.match_player.Length; capIdx++)
		{
			if (Singleton<ClubManager>.Instance.AllyAccountId == club_match_info.match_player[capIdx].account_sid)
			{
				MyInfo.SetData(Singleton<ClubManager>.Instance.ClubMatchInfo, club_match_info.match_player[capIdx], bResult);
				break;
			}
		}

		// 보라 비주얼
		ClubObj.Find("EfViolet").gameObject.SetActive(bResult);
		
		// 승리 도장
		UISprite ResultImg = ClubObj.Find("Result").Find("Result").Find("ResultImg").GetComponent<UILocalizeSprite>();
		ResultImg.spriteName = bResult ? "result_win_renew" : "result_lose_renew";
	}

	/// <summary>
	/// Runs when the first bar fill ends on a rank up. It commits the real level, holds the back
	/// button while the rank-up effect plays, and refills the bar from 0 for the new level over
	/// c_fDelayTime with no delay. Example: new-level totals 1500 and 2200 with HomeExp 1600 move
	/// the bar from 0 to 100 of a 700 span.
	/// </summary>
	private void ExpProgressBarFull()
	{
		SetRealData();

		AppBackButtonManager.Instance.Waiting = true;
		RankUpEff.StartEffect(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv, OnEndRankUpEff);
		ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		float fStartProgressBarValue = 0;
		float fEndProgressBarValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - CurTotalReqExp;
		float fProgressBarMaxValue = NextTotalReqExp - CurTotalReqExp;

		float fStartProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fStartProgressBarValue, fProgressBarMaxValue);
		float fEndProgressBarSlicedValue = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, fEndProgressBarValue, fProgressBarMaxValue);

		CSmoothIncreaseUISlider SmoothIncreaseUISlider = ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent<CSmoothIncreaseUISlider>();
		SmoothIncreaseUISlider.SetParam(fStartProgressBarSlicedValue, fEndProgressBarSlicedValue, c_fDelayTime, 0f);
		SmoothIncreaseUISlider.SetEndAction(null, EndProgress);
		// Clicks unlock here, but m_bWillShowRankup keeps popup clicks ignored until
		// OnEndRankUpEff.
		ShowPopupInfoInvoke = false;
	}

	private void EndProgress()
	{
		CSoundManager.Instance.StopExpProgressSound();
	}

	/// <summary>
	/// Runs when the exp-to-next label reaches 0 on a rank up. After SetRealData the totals refer
	/// to the new level, so the label counts from that level's full span down to what is still
	/// needed: 2200 - 1500 = 700 down to 2200 - 1600 = 600. ExpProgressBarFull also calls
	/// SetRealData; a second call copies the same values.
	/// </summary>
	private void EndDecreaseLabel()
	{
		SetRealData();

		int CurTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int NextTotalReqExp = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		int StartLabelExp = NextTotalReqExp - CurTotalReqExp;
		int EndLabelExp = NextTotalReqExp - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

		Transform GroupExpObj = ParentClearPopup.Find("GroupExp");

		UILabel LabelDistanceExp = GroupExpObj.Find("LabelDistanceExp").GetComponent<UILabel>();
		CGraduallyDecreaseNum ExpGraduallyDecreaseNum = LabelDistanceExp.gameObject.AddComponent<CGraduallyDecreaseNum>();
		ExpGraduallyDecreaseNum.SetDecreaseNumber(StartLabelExp, EndLabelExp, c_fDelayTime, 0f);
	}

	/// <summary>
	/// Tap handler for the popup; same as the back button except that it never exits from menu
	/// mode.
	/// </summary>
	private void AlphaClearPopupBtnClick()
	{
		OnAlphaClearPopupBtnClick(false);
	}

	/// <summary>
	/// Ignored while the panel is inactive, clicks are locked, or a rank up is pending. In menu
	/// mode only the back button acts, by exiting. Otherwise a team affection card opens its popup
	/// unless stars are still falling. The first remaining click reveals rewards and enables box
	/// taps, and a later click after the reveal has ended goes to HomeBtnClick.
	/// </summary>
	private void OnAlphaClearPopupBtnClick(bool isBackButton)
	{
		if (!ParentClearPopup.gameObject.activeSelf)
			return;

		if (ShowPopupInfoInvoke)
			return;

		if (m_bWillShowRankup)
			return;

		if (ShowMenuBtns)
		{
			if (isBackButton)
				ExitBtnClick();
			return;
		}

		// Both the affection card and its id must be non-zero. This check comes before the reward
		// reveal, so it wins on every click while both are set.
		if(SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionCard != 0 &&
			SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionId != 0)
		{
			// star 애니 실행 중에 클릭되면 return
			if (m_bShowStarEffect)
				return;

			PopupPanelManager.Instance.ShowTeamAffectionPopup(true);
			return;
		}

		// Branch order matters: the champion flag is read from ColosseumManager first, then any
		// PVP content, then the zero-box colosseum and club cases. Every other battle uses the
		// normal box reveal, with EndRewardBox as its new-card action.
		if (m_bShowedItem == false)
		{
			// 우승 컬렉션 카드 보여주기
			if (Singleton<ColosseumManager>.Instance.BattleChamp)
			{
				StartCoroutine(ShowRewardBoxColosseum());
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP)
			{
				StartCoroutine(ShowRewardSpiritStone());
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				nBoxCount == 0)
			{
				StartCoroutine(ShowNext());
			}
			else if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB &&
				nBoxCount == 0)
			{
				StartCoroutine(ShowNext());
			}
			else
			{
				StartCoroutine(ShowRewardBox(EndRewardBox));
			}
				
			SetEnableClearBox();
			AppBackButtonManager.Instance.Waiting = false;
		}
		else
		{
			if (m_bEndShowedItem)
				HomeBtnClick();
		}
	}

	/// <summary>
	/// New-card action for ShowRewardBox: goes straight to HomeBtnClick, whose CheckNewCard shows
	/// the new cards one by one.
	/// </summary>
	private void EndRewardBox()
	{
		HomeBtnClick();
	}

	/// <summary>
	/// The PVP reveal has no boxes: after one frame it marks the reveal finished and shows mission
	/// rewards.
	/// </summary>
	private IEnumerator ShowRewardSpiritStone()
	{
		m_bShowedItem = true;
		m_bEndShowedItem = false;

		yield return null;

		m_bEndShowedItem = true;
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	/// <summary>
	/// Flips each used box in turn, 0.2 s apart: it shows the face, enables rarity stars, hides the
	/// back and plays a flash that fades in and then out. If any of the five slots is new, the
	/// action runs before the flips start. m_bEndShowedItem becomes true after the first box, so a
	/// click can leave during the later flips. Mission rewards show one frame after the loop.
	/// </summary>
	private IEnumerator ShowRewardBox(System.Action ActionRewardBox)
	{
		m_bShowedItem = true;
		m_bEndShowedItem = false;

		// New 붉은 카드가 있으면 Action 실행
		if(IsHaveNewRewardBox())
			if(ActionRewardBox != null)
				ActionRewardBox();

		float fTick = 0.2f;
		for (int i = 0; i < c_nMaxBox; i++)
		{
			if (i < nBoxCount)
			{
				GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;
				GameObject TextureObject = BoxObject.transform.Find("Texture").gameObject;
				TextureObject.SetActive(true);
				BoxObject.transform.Find("PlusCntLabel").gameObject.SetActive(true);
				RarityStarsHelper RS = TextureObject.GetComponent<RarityStarsHelper>();
				if (RS != null)
				{
					RS.enabled = true;
				}
				BoxObject.transform.Find("BoxBack").gameObject.SetActive(false);

				BoxObject.transform.Find("BoxFlash").gameObject.SetActive(true);
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().PlayFadeIn();
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().FadeIn.onFinished = EndFadeIn;

				SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(CSoundManager.Instance.GetDefaultSource(), "snd_reardcard", typeof(AudioClip), true);

				yield return new WaitForSeconds(fTick);

				m_bEndShowedItem = true;
			}
		}

		m_bEndShowedItem = true;

		yield return null;

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	/// <summary>
	/// Scans all five slots, not only those below nBoxCount.
	/// </summary>
	private bool IsHaveNewRewardBox()
	{
		foreach(byte isNew in RewardIsNew)
		{
			if (isNew == 1)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Used for colosseum or club results with no boxes: marks the reveal finished, waits one
	/// frame, shows mission rewards and then calls HomeBtnClick.
	/// </summary>
	private IEnumerator ShowNext()
	{
		m_bShowedItem = true;
		m_bEndShowedItem = true;

		yield return null;

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
		
		// 롤 랭킹은 롤 보상 없으니 팝업 없이 닫기.
		HomeBtnClick();
	}

    /// <summary>
    /// Marks the reveal as started and finished, so the next click skips straight to leaving; the
    /// league reveal calls it.
    /// </summary>
    public void SetPVPLeagueShowedItem()
    {
        m_bShowedItem = true;
        m_bEndShowedItem = true;

        
    }
    /// <summary>
    /// Reopens the reveal step, so the next click reveals rewards again.
    /// </summary>
    public void InitShowedItem()
    {
        m_bShowedItem = false;
        m_bEndShowedItem = false;
    }

	/// <summary>
	/// Champion reveal. It flips boxes under GroupColosseum/Reward/CHAMPION, where
	/// ColosseumSetShowPopupInfo filled Box0, keeps the plus label hidden and plays the match
	/// reward sound. With nBoxCount 0 it only marks the reveal done and shows mission rewards.
	/// </summary>
	private IEnumerator ShowRewardBoxColosseum()
	{
		m_bShowedItem = true;
		m_bEndShowedItem = false;

		float fTick = 0.2f;
		for (int i = 0; i < c_nMaxBox; i++)
		{
			if (i < nBoxCount)
			{
				GameObject BoxObject = ParentClearPopup.Find("GroupColosseum").Find("Reward").Find("CHAMPION").Find(string.Format("Box{0}", i)).gameObject;
				GameObject TextureObject = BoxObject.transform.Find("Texture").gameObject;
				TextureObject.SetActive(true);
				BoxObject.transform.Find("PlusCntLabel").gameObject.SetActive(false);
				RarityStarsHelper RS = TextureObject.GetComponent<RarityStarsHelper>();
				if (RS != null)
				{
					RS.enabled = true;
				}
				BoxObject.transform.Find("BoxBack").gameObject.SetActive(false);

				BoxObject.transform.Find("BoxFlash").gameObject.SetActive(true);
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().PlayFadeIn();
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().FadeIn.onFinished = EndFadeIn;
				CSoundManager.Instance.PlaySound("snd_match_reward", true);
				yield return new WaitForSeconds(fTick);

				m_bEndShowedItem = true;
			}
		}

		m_bEndShowedItem = true;

		yield return null;

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	/// <summary>
	/// Chains the flash: when the fade-in tween finishes, the same object's fade-out starts.
	/// </summary>
	private void EndFadeIn(UITweener Tween)
	{
		Tween.transform.GetComponent<CFadeInOut>().PlayFadeOut();
	}

	private void BackBtnClick()
	{
		HomeBtnClick();
	}
	#endregion

	#region HomeBtnClick

	/// <summary>
	/// Re-entrant exit chain. Each check that opens something returns true and stops here. Later
	/// calls skip checks already handled (new cards by index, friend via m_bShowedFriendWnd, raid
	/// warning via m_bPlayedAllStarWarnig). Once all checks pass it commits the real asset values,
	/// may queue an inventory check or start a story event, sets up the play-again and next-match
	/// buttons, and shows the lose popup or slides to the menu.
	/// </summary>
	public void HomeBtnClick()
	{
		// At this tutorial step the click only advances the tutorial.
		if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH13))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
			return;
		}

		if (ShowPopupInfoInvoke)
			return;

		if (CheckNewCard())
			return;

		if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
		{
			// 콜로세움에서는 친구창 띄우지 않음
		}
		else
		{
			if (CheckFriend())
				return;

			if (CheckPowerfulEnemy())
				return;
		}

		SetRealData();
		CSoundManager.Instance.StopExpProgressSound();

		// An inventory check is queued for another scene when the chapter's league is neither
		// completed nor failed, or when play started in a free chapter.
		if (Singleton<BattleInfo>.Instance.BattleChapter != null &&
			!Singleton<MatchManager>.Instance.IsCompleteLeague(Singleton<BattleInfo>.Instance.BattleChapter) &&
			!Singleton<MatchManager>.Instance.IsFailCompleteLeague(Singleton<BattleInfo>.Instance.BattleChapter))
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("CheckInventory", null);
		}
		else if(Singleton<MatchManager>.Instance.m_PlayStartChapterType == eCHAPTER.FREE)
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("CheckInventory", null);
		}

		// Story events start only when their step is 0. A win tries the WIN trigger; otherwise, or
		// if no WIN event starts, the LEAGUE_COMPLETE trigger is tried. A started event ends in
		// AllClearStoryEvent, and this call stops there.
		SingletonBehaviour<StoryEventManager>.Instance.Initialize();
		if (Singleton<BattleInfo>.Instance.BattleMatch != null &&
			SingletonBehaviour<StoryEventManager>.Instance.m_Step == 0)
		{
			int nMatchID = Singleton<BattleInfo>.Instance.BattleMatch.MatchBaseID;

			if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN &&
				SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(nMatchID, eSE_TIME.WIN))
			{
				SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(DestoryStoryEventObject);
				return;
			}
			else if (SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(nMatchID, eSE_TIME.LEAGUE_COMPLETE))
			{
				SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(DestoryStoryEventObject);
				return;
			}
		}

		bool PlayAgain = Singleton<MatchManager>.Instance.IsValidPlayAgainMatch(BattlePlayManager.Instance.StageResult,
																				Singleton<BattleInfo>.Instance.BattleMatch,
																				Singleton<BattleInfo>.Instance.BattleChapter,
																				Singleton<BattleInfo>.Instance.m_eContentType,
																				Singleton<BattleInfo>.Instance.m_eChapterType);

		
		bool NextMatch = Singleton<MatchManager>.Instance.IsValidNextMatch(BattlePlayManager.Instance.StageResult,
																			Singleton<BattleInfo>.Instance.BattleMatch,
																			Singleton<BattleInfo>.Instance.BattleChapter,
																			Singleton<BattleInfo>.Instance.m_eContentType,
																			Singleton<BattleInfo>.Instance.m_eChapterType);

		// With neither option, play-again stays visible but dimmed to 0.2 alpha and untappable,
		// the cost panel hides, and next-match hides. When both are valid, none of these branches
		// changes the buttons.
		if (!PlayAgain && !NextMatch)
		{
			foreach(Transform childtr in ParentPlayAgainBtn)
			{
				childtr.GetComponent<UIWidget>().alpha = 0.2f;
			}
			ParentPlayAgainBtn.GetComponent<BoxCollider>().enabled = false;
			ParentSTBP.gameObject.SetActive(false);

            ParentNextMatchBtn.gameObject.SetActive(false);
		}
		else if (PlayAgain && !NextMatch)
		{
			ParentPlayAgainBtn.gameObject.SetActive(PlayAgain);
			ParentNextMatchBtn.gameObject.SetActive(!PlayAgain);
		}
		else if (!PlayAgain && NextMatch)
		{
			ParentPlayAgainBtn.gameObject.SetActive(!NextMatch);
			ParentNextMatchBtn.gameObject.SetActive(NextMatch);

			// 다음 대전으로 넘어가는데 다음 대전이 없는 경우
			if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
			{
				CMatch CurMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.BattleMatchId) as CMatch;
				if (!Singleton<ColosseumManager>.Instance.IsHaveNextColosseumMatch(CurMatch))
				{
					foreach (Transform childtr in ParentNextMatchBtn)
					{
						childtr.GetComponent<UIWidget>().alpha = 0.2f;
					}
					ParentNextMatchBtn.GetComponent<BoxCollider>().enabled = false;

					ParentSTBP.gameObject.SetActive(false);
				}
			}
		}

		// Captured here for the lose popup's main-scene callback, which uses it to decide whether
		// to fetch colosseum info first.
		bool IsColosseumMatch = Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM;
		bool ShowLosePopup = false;

		// A non-zero IsDontShowLosePopup result suppresses the lose popup entirely.
		if (PopupPanelManager.Instance.IsDontShowLosePopup() == 0)
		{
			if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)		// 다이어리 결과가 패배인 경우. 3판2선에서 패배로 끝남.
			{
				// Colosseum-ext shows the lose popup whenever is_complete_condition is not 1,
				// whatever the stage result.
				ShowLosePopup = (Singleton<ColosseumExtManager>.Instance.CompleteMsg.is_complete_condition != 1);
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
			{
				if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.LOSE)
				{
					// Club shows it only on a loss, and only when the ally account is the user's
					// own handle.
					ShowLosePopup = (Singleton<ClubManager>.Instance.AllyAccountId == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);
				}
			}
			else
			{
				ShowLosePopup = (BattlePlayManager.Instance.StageResult == eSTAGERESULT.LOSE);
			}
		}

		if (ShowLosePopup)
		{
			// The lose popup gets two callbacks: one loads the main scene, the other slides to the
			// menu buttons.
			PopupPanelManager.Instance.ShowBattleLosePopup(() => LoadMainScene(IsColosseumMatch), MovePopupMenuBtns);
		}
		else
		{
			MovePopupMenuBtns();
		}
	}

	private void DestoryStoryEventObject()
	{
		SingletonBehaviour<StoryEventManager>.Instance.AllClearStoryEvent();
	}

	/// <summary>
	/// With the flag set, it first requests colosseum or colosseum-ext info and returns. The
	/// matching OnRecv handler stores the reply and calls back here without the flag, which resets
	/// the battle cards, unloads unused assets and loads the main scene.
	/// </summary>
	private void LoadMainScene(bool SendColosseumInfo = false)
	{
		if (SendColosseumInfo)
		{
			if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
			{
				CS_ColosseumInfo pColosseumProtocol = new CS_ColosseumInfo();
				SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
				SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pColosseumProtocol);
			}
			else
			{
				CS_Hope_Info pColosseumExtProtocol = new CS_Hope_Info();
				SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, this);
				SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pColosseumExtProtocol);
			}

			return;
		}

		Singleton<BattleInfo>.Instance.InitAllCards();
		Resources.UnloadUnusedAssets();
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
	}

	/// <summary>
	/// Reply to the request sent by LoadMainScene: stores the colosseum info, then loads the main
	/// scene.
	/// </summary>
	private void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset)
	{
		Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);
		LoadMainScene();
	}

	/// <summary>
	/// Reply to the colosseum-ext request: stores the info, then loads the main scene.
	/// </summary>
	private void OnRecv_SC_Hope_Info(SC_Hope_Info msg)
	{
		Singleton<ColosseumExtManager>.Instance.SetColosseumInfo(msg);
		LoadMainScene();
	}

	/// <summary>
	/// Copies the real level, gold and exp over the Effect values used for display; after this,
	/// IsRankup returns false.
	/// </summary>
	private void SetRealData()
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
		SingletonBehaviour<PlayerAssetManager>.Instance.EffectGold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold;
		SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeExp = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
	}

	/// <summary>
	/// Offers a friend box for the last partner. It marks itself done and returns false when there
	/// is no partner, when the partner's SID is 0 outside the tutorial, or on a non-win (for
	/// colosseum-ext, a condition other than 1). An ADVENTURER partner opens the request box, or
	/// the already-friend box when the friend list is full. An ALREADY_FRIEND partner opens the
	/// already-friend box. Each of these opens returns true.
	/// </summary>
	private bool CheckFriend()
	{
		if (m_bShowedFriendWnd)
			return false;

		FriendInfo friend = Singleton<FriendListManager>.Instance.LastPlayedPartner;
		if (friend == null || (friend.SID == 0 && !SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL)))
		{
			m_bShowedFriendWnd = true;
			return false;
		}

		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)		// 다이어리 결과가 승리인 경우.
		{
			if (Singleton<ColosseumExtManager>.Instance.CompleteMsg.is_complete_condition != 1)
			{
				m_bShowedFriendWnd = true;
				return false;
			}
		}
		else
		{
			if (BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
			{
				m_bShowedFriendWnd = true;
				return false;
			}
		}

		if (friend.State == FriendInfo.FriendState.ADVENTURER)
		{
			if (Singleton<FriendListManager>.Instance.IsMaxFriendCnt)
				PopupPanelManager.Instance.MsgBoxAlreadyFriend.Open(friend, null, true);
			else
				PopupPanelManager.Instance.MsgBoxReqFriend.Open(friend, null, false);

			// Clearing LastPlayedPartner makes the next call take the no-partner path and return
			// false.
			Singleton<FriendListManager>.Instance.LastPlayedPartner = null;

			AppBackButtonManager.Instance.Waiting = false;

			// At tutorial step MATCH12 it also advances the tutorial and shows the new state.
			if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			{
				eTutorialStep CurStep = (eTutorialStep)SingletonBehaviour<TutorialManager>.Instance.m_NormalCurrentStep;

				if(CurStep == eTutorialStep.STEP_MATCH12)
				{
					SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
					SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
					return true;
				}
			}

			return true;
		}
		else if (friend.State == FriendInfo.FriendState.ALREADY_FRIEND)
		{
			PopupPanelManager.Instance.MsgBoxAlreadyFriend.Open(friend, null, false);
			Singleton<FriendListManager>.Instance.LastPlayedPartner = null;

			AppBackButtonManager.Instance.Waiting = false;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Shows the next new card from m_NextCheckNewCardIdx onward and returns true; the card effect
	/// ends in EndEffectAction. Each HomeBtnClick shows at most one new card. Example: new flags
	/// 0,1,0,1 with four boxes show slot 1 on the first call, slot 3 on the second, and return
	/// false on the third.
	/// </summary>
	private bool CheckNewCard()
	{
		int idx = m_NextCheckNewCardIdx;

		for (int i = idx; i < nBoxCount; i++)
		{
			if (RewardIsNew[i] == 1)
			{
				m_NextCheckNewCardIdx = i + 1;

				InvenCard NewInvenCard = GetNewInvenCard(RewardID[i], (ushort)Singleton<BattleInfo>.Instance.RewardCardLv, RewardClover[i], RewardPlusType[i]);

				PopupPanelManager.Instance.m_ShowEffect.StartCardAni(NewInvenCard, delegate ()
				{
					// The delegate reads i when the effect ends; the method returns right after
					// starting it, so i still holds the matched slot.
					EndEffectAction(NewInvenCard, RewardID[i]);
				});

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Opens the card info popup, releases the back button and plays the card's appear sound, which
	/// then creates the speech bubble.
	/// </summary>
	private void EndEffectAction(InvenCard NewInvenCard, int nRewardId)
	{
		PopupPanelManager.Instance.CardInfoPopupObject.Open(NewInvenCard, true, true, null, false, false, true, false, false);
		AppBackButtonManager.Instance.Waiting = false;

		CSoundManager.Instance.PlayAppearSound(nRewardId, true, PopupPanelManager.Instance.CardInfoPopupObject.CreateCardInfoSpeechBubble);
	}

	/// <summary>
	/// Plays the raid warning at most once, when the flagged match id maps to a raid match. The
	/// warning calls HomeBtnClick again when done, and that call passes this check.
	/// </summary>
	private bool CheckPowerfulEnemy()
	{
		if (m_bPlayedAllStarWarnig)
			return false;

		RMatch pRaidMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<FlagManager>.Instance.PowerfulEnemyMatchID) as RMatch;
		if (pRaidMatch != null)
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("StartAllStarMatchCreate", null);
			SWFPanelManager.Instance.PlayMCAllStarWarning(pRaidMatch, Singleton<FlagManager>.Instance.IsEntryHero, HomeBtnClick);
			m_bPlayedAllStarWarnig = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Ends the rank-up sequence: releases the back button, shows the rank-up rewards and lets
	/// popup clicks through again.
	/// </summary>
	private void OnEndRankUpEff()
	{
		AppBackButtonManager.Instance.Waiting = false;
		PopupPanelManager.Instance.ShowRankupRewardPopup(true);
		m_bWillShowRankup = false;
	}

	#endregion

	/// <summary>
	/// Back button: clears the manager's wait flag, then acts like a popup click that can exit from
	/// menu mode.
	/// </summary>
	public void AppBackButtonClick()
	{
		AppBackButtonManager.Instance.Waiting = false;
		OnAlphaClearPopupBtnClick(true);
	}

	// star effect
	private void SetShowStartMissionCompleteStars()
	{
		// Lights the stars below the start count and hides the rest; for example, a start count of
		// 1 shows star 0 only. The new stars appear in EndMoveClearPopup.
		for (int i = 0; i < arMissionStars.Length; i++)
		{
			if (i >= PopupPanelManager.Instance.StartMissionCompleteCount)
			{
				arMissionStars[i].gameObject.SetActive(false);
				continue;
			}

			arMissionStars[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Runs when the clear panel slide ends. Each newly completed star is activated with a delay of
	/// (effect duration + 0.2 s) times its order and shakes the camera when it lands. Example:
	/// start 1, end 3, duration 1 s: stars 1 and 2 start at 0 s and 1.2 s, and EndShowStarEffect
	/// fires at 2.4 s. Counts beyond the array length are ignored.
	/// </summary>
	private void EndMoveClearPopup(UITweener tween)
	{
		int nNextMissionCompleteCount = PopupPanelManager.Instance.EndMissionCompleteCount - PopupPanelManager.Instance.StartMissionCompleteCount;

		if (nNextMissionCompleteCount <= 0)
		{
			m_bShowStarEffect = false;
			return;
		}

		CStar basestar = arMissionStars[0];

		float fLoopDuration = basestar.GetEffectDuration();
		int nMissionCompleteCount = 0;

		for (int i = PopupPanelManager.Instance.StartMissionCompleteCount; i < arMissionStars.Length; i++)
		{
			if (i >= PopupPanelManager.Instance.EndMissionCompleteCount)
				continue;

			CStar star = arMissionStars[i];
			star.gameObject.SetActive(true);
			star.SetEnableEffect(nMissionCompleteCount * (fLoopDuration + 0.2f), StarShake);

			nMissionCompleteCount++;
		}

		Invoke("EndShowStarEffect", nMissionCompleteCount * (fLoopDuration + 0.2f));

		// Clears the callback so the stars do not start again if the slide tween plays again.
		tween.onFinished = null;
	}

	/// <summary>
	/// Runs as each star lands.
	/// </summary>
	private void StarShake()
	{
		StarCameraShake.enabled = true;
		StarCameraShake.StraightShake(24f);
		CSoundManager.Instance.PlaySound("snd_show_effect_normal_starfall", true);
	}

	private void EndShowStarEffect()
	{
		m_bShowStarEffect = false;
	}

	/// <summary>
	/// True while the shown level differs from the real one, that is, before SetRealData.
	/// </summary>
	private bool IsRankup()
	{
		return SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv != SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
	}

	/// <summary>
	/// Says whether an info popup may open: never during the normal tutorial or while an affection
	/// card is pending; otherwise only after the reveal has started.
	/// </summary>
	public bool IsValidInfoPopup()
	{
		// 튜토리얼 중 보지 않음.
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			return false;

		if (SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionCard != 0)
			return false;

		return m_bShowedItem;
	}

	/// <summary>
	/// Slides ShakeParent 168 to the right over 0.5 s, undoing MovePopupMenuBtns, and hides the
	/// clear panel, the card panel and the rank-up effect.
	/// </summary>
	public void HideInfo()
	{
		TweenPosition tp = TweenPosition.Begin(m_SPTransform.gameObject, 0.5f, m_SPTransform.localPosition + (Vector3.right * 168f));
		tp.method = UITweener.Method.EaseInOut;

		ParentClearPopup.gameObject.SetActive(false);
		CardContentsPanel.gameObject.SetActive(false);
		RankUpEff.gameObject.SetActive(false);
	}

	/// <summary>
	/// Enters menu mode and slides ShakeParent left by 168 over 0.5 s. The match forum tag then
	/// appears only outside the tutorial, for non-PVP wins, and not for a colosseum-ext result
	/// whose condition is 0. When it appears, the card panel fades to alpha 0.3 and the tag slides
	/// in.
	/// </summary>
	private void MovePopupMenuBtns()
	{
		ShowMenuBtns = true;

		TweenPosition tp = TweenPosition.Begin(m_SPTransform.gameObject, c_fMovePopupDuration, m_SPTransform.localPosition + (Vector3.right * c_fMovePopupPosX));
		tp.method = UITweener.Method.EaseInOut;
		tp.Reset();
		tp.Play(true);

		if(MatchForumTag != null)
		{
			if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
				return;

			if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP)
				return;

			if(BattlePlayManager.Instance.StageResult != eSTAGERESULT.WIN)
				return;

			if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT &&
				Singleton<ColosseumExtManager>.Instance.CompleteMsg != null &&
				Singleton<ColosseumExtManager>.Instance.CompleteMsg.is_complete_condition == 0)
				return;

			MatchForumTag.SetActive(true);

			TweenAlpha ta = TweenAlpha.Begin(CardContentsPanel.gameObject, c_fMovePopupDuration, c_fDelayTime);
			ta.method = UITweener.Method.EaseInOut;

			TweenPosition MatchForumTagPos = MatchForumTag.GetComponent<TweenPosition>();
			MatchForumTagPos.Reset();
			MatchForumTagPos.Play(true);
		}
	}

	/// <summary>
	/// Clears the previous-match info, then goes to the main scene, refreshing colosseum data first
	/// for either colosseum chapter.
	/// </summary>
	private void MainBtnClick()
	{
		Singleton<MatchManager>.Instance.InitializePrevPlayMatchInfo();

		LoadMainScene(Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM ||
						Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT);
	}

	/// <summary>
	/// Checks, in order: the stamina cost from GetConsumeST, BP for colosseum chapters, remaining
	/// entries for quest, limited or resettable special chapters, and then the card and stone
	/// inventory limits. The first failure opens its message box and stops; ST and BP failures
	/// offer the shop. On success it hides the forum tag and switches the battle scene to the
	/// colosseum or normal play-again state.
	/// </summary>
	private void PlayAgainBtnClick()
	{
		Match match = Singleton<BattleInfo>.Instance.BattleMatch;
		if (match != null)
		{
			if (Singleton<MatchManager>.Instance.GetConsumeST(match.match_req_st) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina)
			{
				PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopST, "ui_n_error_shortage_st_title", "ui_n_error_req_st", null, null);
				return;
			}

			if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
			{
				C2Match match2 = match as C2Match;
				if (Singleton<MatchManager>.Instance.GetConsumeBP(match2.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
				{
					PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail", null, null);
					return;
				}
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
			{
				CMatch CurMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match) as CMatch;
				if (Singleton<MatchManager>.Instance.GetConsumeBP(CurMatch.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
				{
					PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail", null, null);
					return;
				}
			}
		}

		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.SPECIAL && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.SPECIAL)
		{
			SChapter Special = Singleton<BattleInfo>.Instance.BattleChapter as SChapter;
			BasicSpecialMatch? SMatchInfo = Singleton<MatchManager>.Instance.GetSpecialMatchInfo(match.match_id);

			if (Special.chapter_type == eSPECIALCHAPTER.QUEST || Special.chapter_type == eSPECIALCHAPTER.LIMIT || Special.chapter_reset_count > 0)
			{
				if (SMatchInfo != null)
				{
					if (!Singleton<MatchManager>.Instance.IsValidEnterLimitMatch(SMatchInfo.Value.remain_count))
					{
						PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_match_space_limit_title", "ui_match_space_limit", null, null);
						return;
					}
				}
			}
		}

		if (Singleton<Inventory>.Instance.IsCardCntOver)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_error_limitover_title", "ui_error_limitover_warning", null, null);
			return;
		}
		if (Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_item_have_excess", "ui_item_have_exc_caution", null, null);
			return;
		}

		if (MatchForumTag != null)
		{
			MatchForumTag.SetActive(false);
		}

		// 콜로세움에서 누른 경우
		if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
			Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
		{
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_PLAYAGAINCOLOSSEUM);
		}
		else
		{
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_PLAYAGAIN);
		}
	}

	/// <summary>
	/// Opens the shop on the stamina category with quantity 1; MsgBoxShopBP does the same for BP.
	/// </summary>
	private void MsgBoxShopST()
	{
		PopupPanelManager.Instance.MsgBoxShop.OpenBuyOther(eShopCategory.ST, 1);
	}

	private void MsgBoxShopBP()
	{
		PopupPanelManager.Instance.MsgBoxShop.OpenBuyOther(eShopCategory.BP, 1);
	}

	/// <summary>
	/// Shows the cost panel only when MatchManager allows it. With a battle match, content type 0
	/// or special shows ST, and colosseum-ext or colosseum shows BP; other types leave the panel as
	/// it was.
	/// </summary>
	public void SetSTBP()
	{
		bool bShowSTBP = Singleton<MatchManager>.Instance.IsShowBattleClearPopupSTBPInfo(BattlePlayManager.Instance.StageResult, Singleton<BattleInfo>.Instance.BattleMatch, Singleton<BattleInfo>.Instance.BattleChapter, Singleton<BattleInfo>.Instance.m_eContentType, Singleton<BattleInfo>.Instance.m_eChapterType);

		ParentSTBP.gameObject.SetActive(bShowSTBP);

		if (bShowSTBP && Singleton<BattleInfo>.Instance.BattleMatch != null)
		{
			if (Singleton<BattleInfo>.Instance.m_eContentType == 0 ||
				Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.SPECIAL)
			{
				SetSTInfo(Singleton<BattleInfo>.Instance.BattleMatch);
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
			{
				SetColosseumExtBPInfo(Singleton<BattleInfo>.Instance.BattleMatch);
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
			{
				SetColosseumBPInfo(Singleton<BattleInfo>.Instance.BattleMatch);
			}
		}
	}

	/// <summary>
	/// Refreshes only the user's current-value label, every fixed step, using the same branches as
	/// SetSTBP but without its visibility check.
	/// </summary>
	private void UpdateSTBP()
	{
		if (Singleton<BattleInfo>.Instance.BattleMatch != null)
		{
			if (Singleton<BattleInfo>.Instance.m_eContentType == 0 ||
				Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.SPECIAL)
			{
				UpdateUserSTInfo(Singleton<BattleInfo>.Instance.BattleMatch);
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
			{
				UpdateUserBPInfo(Singleton<BattleInfo>.Instance.BattleMatch);
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM &&
				Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
			{
				UpdateUserBPInfo(Singleton<BattleInfo>.Instance.BattleMatch);
			}
		}
	}

	/// <summary>
	/// Shows current/max stamina and the match cost. When GetConsumeST changes the cost, the
	/// original cost is struck through by a line scaled to the text, the new cost is shown, and
	/// both alpha tweens play. Example: cost "12" at label scale 20 gives a line width of 2 * 20 *
	/// 2 = 80.
	/// </summary>
	private void SetSTInfo(Match MatchData)
	{
		Color STColor = new Color(1f, 0.745f, 0.176f);

		LabelUserSTBP.text = string.Format("[FFBE2D]{0}[-]/{1}", SingletonBehaviour<PlayerAssetManager>.Instance.ST, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina);
		LabelSTBP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_st");
		LabelSTBP.color = STColor;

		LabelSTBPNormal.gameObject.SetActive(true);
		LabelSTBPDec.gameObject.SetActive(false);
		LabelSTBPLine.gameObject.SetActive(false);

		// Resets the alpha and both tweens first, so a reduced-cost display from an earlier call
		// does not carry over.
		m_ParentSTBPNormal.GetComponent<UIPanel>().alpha = 1f;

		m_ParentSTBPNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentSTBPDec.GetComponent<TweenAlpha>().Initialize();

		LabelSTBPNormal.text = MatchData.match_req_st.ToString();
		LabelSTBPNormal.color = STColor;

		int STAfter = Singleton<MatchManager>.Instance.GetConsumeST(MatchData.match_req_st);

		if (MatchData.match_req_st != STAfter)
		{
			LabelSTBPDec.gameObject.SetActive(true);
			LabelSTBPLine.gameObject.SetActive(true);

			LabelSTBPLine.transform.localScale = new Vector3(LabelSTBPNormal.text.Length * LabelSTBPNormal.transform.localScale.x * 2f, LabelSTBPLine.transform.localScale.y, 1f);

			LabelSTBPDec.text = STAfter.ToString();

			m_ParentSTBPNormal.GetComponent<TweenAlpha>().Play(true);
			m_ParentSTBPDec.GetComponent<TweenAlpha>().Play(true);

			LabelSTBPDec.color = STColor;
			LabelSTBPLine.color = STColor;
		}
	}

	/// <summary>
	/// BP version of SetSTInfo for colosseum-ext; the required BP is read from the battle match as
	/// a C2Match.
	/// </summary>
	private void SetColosseumExtBPInfo(Match MatchData)
	{
		Color BPColor = new Color(0.772f, 1f, 0f);
		LabelUserSTBP.text = string.Format("[C5FF00]{0}[-]/{1}", SingletonBehaviour<PlayerAssetManager>.Instance.BP, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit);
		LabelSTBP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_bp");
		LabelSTBP.color = BPColor;

		LabelSTBPNormal.gameObject.SetActive(true);
		LabelSTBPDec.gameObject.SetActive(false);
		LabelSTBPLine.gameObject.SetActive(false);

		m_ParentSTBPNormal.GetComponent<UIPanel>().alpha = 1f;

		m_ParentSTBPNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentSTBPDec.GetComponent<TweenAlpha>().Initialize();

		C2Match MatchInfo = MatchData as C2Match;
		SetBPInfo(MatchInfo.match_req_bp, BPColor);
	}

	/// <summary>
	/// Colosseum version; the required BP comes from ColosseumManager's current match, not from the
	/// match argument.
	/// </summary>
	private void SetColosseumBPInfo(Match MatchData)
	{
		Color BPColor = new Color(0.772f, 1f, 0f);
		LabelUserSTBP.text = string.Format("[C5FF00]{0}[-]/{1}", SingletonBehaviour<PlayerAssetManager>.Instance.BP, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit);
		LabelSTBP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_bp");
		LabelSTBP.color = BPColor;

		LabelSTBPNormal.gameObject.SetActive(true);
		LabelSTBPDec.gameObject.SetActive(false);
		LabelSTBPLine.gameObject.SetActive(false);

		m_ParentSTBPNormal.GetComponent<UIPanel>().alpha = 1f;

		m_ParentSTBPNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentSTBPDec.GetComponent<TweenAlpha>().Initialize();

		CMatch CurMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match) as CMatch;
		SetBPInfo(CurMatch.match_req_bp, BPColor);
	}

	/// <summary>
	/// Shared tail for both BP panels: the same strike-through logic as SetSTInfo, using
	/// GetConsumeBP.
	/// </summary>
	private void SetBPInfo(int ReqBP, Color colorBP)
	{
		LabelSTBPNormal.text = ReqBP.ToString();
		LabelSTBPNormal.color = colorBP;

		int BPAfter = Singleton<MatchManager>.Instance.GetConsumeBP(ReqBP);

		if (ReqBP != BPAfter)
		{
			LabelSTBPDec.gameObject.SetActive(true);
			LabelSTBPLine.gameObject.SetActive(true);

			LabelSTBPLine.transform.localScale = new Vector3(LabelSTBPNormal.text.Length * LabelSTBPNormal.transform.localScale.x * 2f, LabelSTBPLine.transform.localScale.y, 1f);

			LabelSTBPDec.text = BPAfter.ToString();

			m_ParentSTBPNormal.GetComponent<TweenAlpha>().Play(true);
			m_ParentSTBPDec.GetComponent<TweenAlpha>().Play(true);

			LabelSTBPDec.color = colorBP;
			LabelSTBPLine.color = colorBP;
		}
	}

	private void UpdateUserSTInfo(Match MatchData)
	{
		LabelUserSTBP.text = string.Format("[FFBE2D]{0}[-]/{1}", SingletonBehaviour<PlayerAssetManager>.Instance.ST, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina);
	}

	private void UpdateUserBPInfo(Match MatchData)
	{
		LabelUserSTBP.text = string.Format("[C5FF00]{0}[-]/{1}", SingletonBehaviour<PlayerAssetManager>.Instance.BP, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit);
	}

	/// <summary>
	/// Leaves to the main scene, refreshing colosseum data first for either colosseum chapter; the
	/// back button reaches it in menu mode.
	/// </summary>
	private void ExitBtnClick()
	{
		LoadMainScene(Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM ||
						Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT);
	}

	/// <summary>
	/// After the inventory checks, attaches a ColosseumNextMatch to the button, registers that
	/// component (not this popup) for the colosseum info reply, and sends the request.
	/// </summary>
	private void NextMatchClick(GameObject BtnObject)
	{
		if (Singleton<Inventory>.Instance.IsCardCntOver)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_error_limitover_title", "ui_error_limitover_warning", null, null);
			return;
		}
		if (Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(null, "ui_item_have_excess", "ui_item_have_exc_caution", null, null);
			return;
		}

		ColosseumNextMatch Comp = BtnObject.AddComponent<ColosseumNextMatch>();
		Comp.SetReceiveInfo(this);

		CS_ColosseumInfo pColosseumProtocol = new CS_ColosseumInfo();
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, Comp);
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(pColosseumProtocol);
	}

	/// <summary>
	/// Refuses with a BP shop prompt if the current colosseum match costs more than the user's
	/// spirit; otherwise switches the battle scene to the next-match state.
	/// </summary>
	public void SetColosseumNextMatch()
	{
		CMatch CurMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match) as CMatch;
		if (Singleton<MatchManager>.Instance.GetConsumeBP(CurMatch.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
		{
			PopupPanelManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail", null, null);
			return;
		}

		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_COLONEXTMATCH);
	}
}
