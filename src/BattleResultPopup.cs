/*
 * Shows the end-of-battle result. In Awake it reads the MVP card, the MVP user, the MVP points and
 * each side's high-point card. It also fills the stage label, the win, draw or lose symbol and
 * sound, each side's labels and, for a tied PVP league or arena match, the draw popup. Start runs
 * a coroutine that steps through the win effect, the MVP effect and the MVP ring, timing each step
 * from the MVP tweens' delay and duration, and then marks the MVP side. SetPopupMove slides the
 * popup; when its tween finishes, EndMovePopup counts both total scores up from 0. Closing frees
 * assets and bundles except the BGM and result sounds, shows the clear popup, destroys this popup
 * and hides the battle panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleResultPopup : MonoBehaviour
{
    // ================================================================================================
    // 직접참조
    // ================================================================================================

    public Transform    ParentPVPDrawPopup;

    // ================================================================================================
    // 멤버
    // ================================================================================================
	private const float		c_fDelayTime = 0.2f;

	/// <summary>
	/// Cached transform. Every lookup in this class uses child names such as MovePopup, LabelData
	/// and Effect, so renaming a node in the prefab breaks the matching lookup.
	/// </summary>
	private Transform	m_transform;

    /// <summary>
    /// The MVP fields below are read once in Awake and reused by the labels and effects.
    /// </summary>
    private Card        m_MVPCard;
    private int         m_nMVPPoint;
    private Card        m_UserHighPointCard;
    private Card        m_RivalHighPointCard;
    private User        m_MVPUser;
    // ================================================================================================
    // 유니티 함수
    // ================================================================================================
    private void OnEnable()
    {
        // Registers for the device back button; OnDisable unregisters.
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    private void Awake()
    {
		m_transform = transform;

        User user = Singleton<BattleInfo>.Instance.UserPlayer;
        User rival = Singleton<BattleInfo>.Instance.RivalPlayer;
        
        // The MVP card and MVP user come from BattlePlayManager. The MVP point comes from the MVP
        // user's game content.
        m_MVPCard = BattlePlayManager.Instance.MVPCard;
        m_MVPUser = BattlePlayManager.Instance.MVPUser;
        CBattleGameContent battleContentMVPUser = BattlePlayManager.Instance.GetGameContent(m_MVPUser);
        m_nMVPPoint = battleContentMVPUser.MVPPoint;
        // Each side's high-point card becomes that side's ace thumbnail and name in SetLabelData.
        m_UserHighPointCard = user.GetHighPointCard();
        m_RivalHighPointCard = rival.GetHighPointCard();

        // All labels and symbols are set in Awake. The timed effects start later, in Start, after
        // this data is in place.
        SetStaticText();
        ShowSymbolResult();
        ShowResult();
        ShowPVPDrawPopup();
    }

    public void SetPopupMove(bool bMove)
    {
        // Both the popup and button tweens play in the same direction. Only the popup tween's
        // onFinished is hooked, so EndMovePopup runs once per move, when that tween ends.
        var TwPosPopup = m_transform.Find("MovePopup").GetComponent<TweenPosition>();
        TwPosPopup.Play(bMove);
        TwPosPopup.onFinished = EndMovePopup;

        var TwPosBtn = m_transform.Find("MoveBtn").GetComponent<TweenPosition>();
        TwPosBtn.Play(bMove);
    }

	private void SetStaticText()
	{
        Transform ParentPoint = m_transform.Find("MovePopup").Find("LabelCategory");

        UILabel LabelTime = ParentPoint.Find("TimeBonus").GetComponent<UILabel>();
        LabelTime.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_time");

        UILabel LabelMVP = ParentPoint.Find("MVPBonus").GetComponent<UILabel>();
        LabelMVP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_mvp");

        UILabel LblStage = ParentPoint.Find("Stage").GetComponent<UILabel>();

        // Colosseum matches show a bracketed title followed by the match name; any ChampType other
        // than NORMAL or CHAMPION leaves the label unchanged. PVP league, arena and club use fixed
        // titles. Other content shows the match name if a match exists, and an empty string
        // otherwise.
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUM)
        {
            string strText = SingletonBehaviour<DBManager>.Instance.GetText(Singleton<BattleInfo>.Instance.BattleMatch.match_na_id_Symbol);

            if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.NORMAL)
            {
                LblStage.text = "[" + SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_main_title") + "]" + strText;
            }
            else if (Singleton<ColosseumManager>.Instance.ChampType == eCOLOSSEUM.CHAMPION)
            {
                // The champion level is formatted into the localized template before the match
                // name is appended.
                LblStage.text = "[" + string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_next_challenge_champion_lv"), Singleton<ColosseumManager>.Instance.ChampMatchLv) + "]" + strText;
            }
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
        {
            LblStage.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title");
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
        {
            LblStage.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_arena_title");
        }
        else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB)
        {
            LblStage.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_info_war_title");
        }
        else if (Singleton<BattleInfo>.Instance.BattleMatch != null)
        {
            LblStage.text = SingletonBehaviour<DBManager>.Instance.GetText(Singleton<BattleInfo>.Instance.BattleMatch.match_na_id_Symbol);
        }
        else
        {
            LblStage.text = string.Empty;
        }

        UILabel LabelTotalPoint = ParentPoint.Find("TotalPoint").GetComponent<UILabel>();
        LabelTotalPoint.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_point");
	}

	private void Start()
	{
        // Started in Start so the coroutine runs after Awake has filled every field it uses.
        StartCoroutine(ProcEffectReslut());
	}
	

    private void ShowSymbolResult()
    {
        Transform ParentResult = m_transform.Find("MovePopup").Find("SymbolResult");
        Transform ParentBG = m_transform.Find("MovePopup").Find("SymbolBG");

        // WIN shows the win symbol and background and plays the win sound. DRAW shows the draw
        // symbol on the lose background and plays no sound. Every other result shows lose and
        // plays the lose sound.
        if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
        {
            ParentResult.Find("Win").gameObject.SetActive(true);
            ParentResult.Find("Draw").gameObject.SetActive(false);
            ParentResult.Find("Lose").gameObject.SetActive(false);

            ParentBG.Find("Win").gameObject.SetActive(true);
            ParentBG.Find("Lose").gameObject.SetActive(false);

            CSoundManager.Instance.PlaySound("snd_match_win", true);
        }
        else if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.DRAW)
        {
            ParentResult.Find("Win").gameObject.SetActive(false);
            ParentResult.Find("Draw").gameObject.SetActive(true);
            ParentResult.Find("Lose").gameObject.SetActive(false);

            ParentBG.Find("Win").gameObject.SetActive(false);
            ParentBG.Find("Lose").gameObject.SetActive(true);
        }
        else
        {
            ParentResult.Find("Win").gameObject.SetActive(false);
            ParentResult.Find("Draw").gameObject.SetActive(false);
            ParentResult.Find("Lose").gameObject.SetActive(true);

            ParentBG.Find("Win").gameObject.SetActive(false);
            ParentBG.Find("Lose").gameObject.SetActive(true);

            CSoundManager.Instance.PlaySound("snd_match_lose", true);
        }
    }

    private void ShowResult()
    {
        User user = Singleton<BattleInfo>.Instance.UserPlayer;
        User rival = Singleton<BattleInfo>.Instance.RivalPlayer;

        Transform ParentData = m_transform.Find("MovePopup").Find("LabelData");
        // Each side's row shows its own high-point card, which may differ from the match MVP card.
        SetLabelData(ParentData.Find("Player"), user, m_UserHighPointCard);
        SetLabelData(ParentData.Find("Rival"), rival, m_RivalHighPointCard);
    }
    
    private void ShowPVPDrawPopup()
    {
        // The draw popup is only switched on, and only for PVP league or arena with equal scores.
        // In every other case it keeps whatever state the prefab had.
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP)
        {
            if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE || Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA)
            {
                CBattleGameContent PlayerBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
                CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

                if (PlayerBattleContent.Score == RivalBattleContent.Score)
                {
                    ParentPVPDrawPopup.gameObject.SetActive(true);
                }
            }
        }
    }

    private void SetLabelData(Transform Parent, User player, Card TeamMVPCard)
    {
        // 게임 내용 가져오기
        CBattleGameContent BattleContent = BattlePlayManager.Instance.GetGameContent(player);

        UISprite SprAceCard = Parent.Find("AceCard").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprAceCard, TeamMVPCard.data);

        UILabel LabelTime = Parent.Find("TimeBonus").GetComponent<UILabel>();
        LabelTime.text = BattleContent.TimePoint.ToString();

        UILabel LabelName = Parent.Find("Name").GetComponent<UILabel>();
        LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(TeamMVPCard.data.CharInfo.Ch_Name_ID_Symbol);

        UILabel LabelTotalPoint = Parent.Find("TotalPoint").GetComponent<UILabel>();
        // Starts at 0; EndMovePopup later counts it up to the match total.
        LabelTotalPoint.text = "0";

        UILabel LabelMVPPoint = Parent.Find("MVPBonus").GetComponent<UILabel>();
        LabelMVPPoint.text = BattleContent.MVPPoint.ToString();
    }

    private IEnumerator ProcEffectReslut()
    {
        // 승리, 패배 이펙트 연출
        ShowWinEffect();

        // MVP 획득
        ShowMVPEffect();

        // A fixed 0.2 s pause after the win and MVP effects start.
        yield return new WaitForSeconds(c_fDelayTime);

        Transform ParentData = m_transform.Find("MovePopup").Find("LabelData");

        CBattleGameContent UserBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
        CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

        Transform ParentEffect = m_transform.Find("Effect").Find("MVPEffect").Find("MoveObject").Find("MVP");

        // MVP text 등장시간
        var TwPos = ParentEffect.GetComponent<CListTweenPosition>().TwPosList[0].GetComponent<TweenPosition>();
        float fShowTime = TwPos.delay + TwPos.duration;
        yield return new WaitForSeconds(fShowTime);

        // MVP Ring 등장
        ShowMVPRingEffect();

        TwPos = ParentEffect.GetComponent<CListTweenPosition>().TwPosList[1].GetComponent<TweenPosition>();
        float fHideTime = TwPos.delay + TwPos.duration;
        yield return new WaitForSeconds(fHideTime);

        // Ring 사라짐
        HideMVPRingEffect();

        // Ring 등장시간
        TwPos = ParentEffect.GetComponent<CListTweenPosition>().TwPosList[2].GetComponent<TweenPosition>();
        // This wait uses only the third tween's duration; its delay is not added.
        float fShowMVPRingTime = TwPos.duration;
        yield return new WaitForSeconds(fShowMVPRingTime);

        // MVP Ring 표시
        ShowMVPRingUI();
    }

    private void ShowWinEffect()
    {
        Transform ParentEffect = m_transform.Find("Effect");
        Transform WinEffect = ParentEffect.Find("WinEffect");
        
        if(BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
        {
            // The win effect plays only on WIN and is turned off for draw or loss.
            WinEffect.gameObject.SetActive(true);
        }
        else
        {
            WinEffect.gameObject.SetActive(false);
        }
    }

    private void ShowMVPEffect()
    {
        Transform ParentEffect = m_transform.Find("Effect").Find("MVPEffect");
        ParentEffect.gameObject.SetActive(true);

        // The point label shows the MVP user's points. Flash stays off until the ring step turns
        // it on.
        ParentEffect.Find("MoveObject").gameObject.SetActive(true);
        ParentEffect.Find("MoveObject").Find("Point").GetComponent<UILabel>().text = m_nMVPPoint.ToString();
        ParentEffect.Find("Flash").gameObject.SetActive(false);

        UISprite SprCard = ParentEffect.Find("Flash").Find("CardTexture").GetComponent<UISprite>();
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, m_MVPCard.data);
    }

    private void ShowMVPRingEffect()
    {
        Transform ParentEffect = m_transform.Find("Effect").Find("MVPEffect");
        ParentEffect.Find("Flash").gameObject.SetActive(true);
    }

    private void HideMVPRingEffect()
    {
        Transform ParentEffect = m_transform.Find("Effect").Find("MVPEffect");
        ParentEffect.Find("Flash").gameObject.SetActive(false);
    }

    private void ShowMVPRingUI()
    {
        Transform ParentUserData = m_transform.Find("MovePopup").Find("LabelData").Find("Player");
        Transform ParentRivalData = m_transform.Find("MovePopup").Find("LabelData").Find("Rival");

        Transform MVP;

        // The MVP marker goes to the user's row when the MVP user is the same object as
        // BattleInfo's user player. Otherwise it goes to the rival's row, and the other row's
        // marker is hidden.
        if (m_MVPUser == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            CBattleGameContent PlayerBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);

            MVP = ParentUserData.Find("MVP");
            MVP.gameObject.SetActive(true);

            UILabel LabelMVPPoint = MVP.Find("MVPPoint").GetComponent<UILabel>();
            LabelMVPPoint.text = PlayerBattleContent.MVPPoint.ToString();
            
            MVP = ParentRivalData.Find("MVP");
            MVP.gameObject.SetActive(false);
        }
        else
        {
            CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

            MVP = ParentRivalData.Find("MVP");
            MVP.gameObject.SetActive(true);

            UILabel LabelMVPPoint = MVP.Find("MVPPoint").GetComponent<UILabel>();
            LabelMVPPoint.text = RivalBattleContent.MVPPoint.ToString();
            
            MVP = ParentUserData.Find("MVP");
            MVP.gameObject.SetActive(false);
        }
    }

    private void EndMovePopup(UITweener Tween)
    {
        Transform ParentData = m_transform.Find("MovePopup").Find("LabelData");
        CBattleGameContent PlayerBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
        CBattleGameContent RivalBattleContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_RIVAL);

        UILabel LabelPlayerTotalPoint = ParentData.Find("Player").Find("TotalPoint").GetComponent<UILabel>();
        // AddComponent by type name attaches the counter to the label. It counts from 0 to the
        // match total that BattlePlayManager computes from the side's content.
        CGraduallyIncreaseNum GraPlayer = (CGraduallyIncreaseNum)LabelPlayerTotalPoint.gameObject.AddComponent("CGraduallyIncreaseNum");

        GraPlayer.SetIncreaseNumber(0, BattlePlayManager.Instance.GetMatchTotalPoint(PlayerBattleContent), 0.8f, 0.3f);

        UILabel LabelRivalTotalPoint = ParentData.Find("Rival").Find("TotalPoint").GetComponent<UILabel>();
        CGraduallyIncreaseNum GraRival = (CGraduallyIncreaseNum)LabelRivalTotalPoint.gameObject.AddComponent("CGraduallyIncreaseNum");

        GraRival.SetIncreaseNumber(0, BattlePlayManager.Instance.GetMatchTotalPoint(RivalBattleContent), 0.8f, 0.3f);
    }

    // ================================================================================================
    // 버튼 함수
    // ================================================================================================

    /// <summary>
    /// 닫기 버튼 클릭
    /// </summary>
    private void CloseBtnClick()
    {
        // Unloads unused assets, then destroys the asset bundles except the current BGM and the
        // two result sounds.
        Resources.UnloadUnusedAssets(); // 언로드
        List<string> listExt = new List<string>();
        listExt.Add(CSoundManager.Instance.GetBGMName());
        listExt.Add("snd_match_lose");
        listExt.Add("snd_match_win");
        SingletonBehaviour<AssetBundleManager>.Instance.DestroyBundlesExceptSome(listExt);

		// The popup is hidden before the clear popup appears. Clearing TransformResult after
		// Destroy leaves PopupPanelManager with no reference to this object.
		gameObject.SetActive(false);
        PopupPanelManager.Instance.ShowClearPopup();

        Destroy(this.gameObject);                            // 백버젼에서 2번째 보상획득시 노드 레퍼런스 문제 일으키므로 제거 
        PopupPanelManager.Instance.TransformResult = null;   // 백버젼에서 2번째 보상획득시 노드 레퍼런스 문제 일으키므로 제거 

		// Hides the battle panels once the result is closed.
		BackBarPanelManager.Instance.gameObject.SetActive(false); 
		BackGroundPanelManager.Instance.gameObject.SetActive(false);
		BattlePanelManager.Instance.gameObject.SetActive(false);
		CardPanelManager.Instance.gameObject.SetActive(false);
		CommandPanelManager.Instance.gameObject.SetActive(false);
	}

    //--------------------------------------------------------------------------------------------------
    //	앱 뒤로가기 버튼 처리
    //--------------------------------------------------------------------------------------------------
    public void AppBackButtonClick()
    {
        // The device back button runs the same close sequence as the close button.
        CloseBtnClick();
    }
}
