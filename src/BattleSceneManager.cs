/*
 * Drives the battle scene as a singleton MonoBehaviour. Awake registers the instance, creates a
 * CStateMachine on this GameObject and maps each eSTATE_BATTLESCENE value to a state name, and
 * Start enters the first state; ChangeBattleState then switches states by name. Camera-like zooms
 * work by retargeting four shared NGUI tweens (background position and scale, card panel position
 * and scale) from the current transforms to targets taken from the user player's position index.
 * Only the background position tween carries the caller's finish callback, so the next step is
 * chained off it. The class also restarts card ATB after a zoom and spawns localized speech
 * bubbles.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BattleSceneManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so Instance is null before Awake runs and after
    /// the object is destroyed.
    /// </summary>
    private static BattleSceneManager s_Instance = null;
    public static BattleSceneManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    #region const variable

    /// <summary>
    /// Card panel scale used as the target of every zoom-in.
    /// </summary>
    const float c_fCardZoomInScale = 1.0f;
    const float c_fCardZoomOutScale = 0.7f;
    /// <summary>
    /// Z used for the card panel in every position target, so zooming never changes its depth.
    /// </summary>
    const float c_fCardPanelDepthZ = -10.0f;

    /// <summary>
    /// Seconds ReStartATBCoroutine waits before resuming ATB.
    /// </summary>
    const float c_fReStartATBDelay = 0.3f;

    /// <summary>
    /// Tween durations: BallOwnCardZoomIn uses c_fCardZoomTime, LongPassReceiveCardPositionZoomIn
    /// uses c_fLongPassTime and LineMoveByMiddleShoot uses c_fMiddleShootTime.
    /// </summary>
    const float c_fCardZoomTime = 0.5f;
    const float c_fLongPassTime = 0.7f;

    const float c_fMiddleShootTime = 0.25f;

    #endregion

    /// <summary>
    /// Filled once in SetStateMachine. ChangeBattleState indexes it directly, so a state without an
    /// entry throws KeyNotFoundException.
    /// </summary>
    public Dictionary<eSTATE_BATTLESCENE, string> m_dicFSM;
    /// <summary>
    /// Static, so it is shared by every instance and replaced on each Awake.
    /// </summary>
    public static CStateMachine<BattleState> m_BattleStateMachine;
    public eSTATE_BATTLESCENE m_CurrentBattleState;
    
    public TweenPosition m_BackGroundTwPos;
    public TweenScale m_BackGroundTwScale;
    
    public TweenPosition m_CardPanelTwPos;
    public TweenScale m_CardPanelTwScale;

    public bool ShowGoalSWF = false;

    /// <summary>
    /// All four arrays are indexed by (int)UserPlayer.m_CurrentPosition and hold three entries, so
    /// that index must be 0, 1 or 2.
    /// </summary>
    public float[] arZoomInScale;
    public float[] arZoomOutScale;

    public float[] arZoomInPosY;
    public float[] arZoomOutPosY;

    public GameObject PrefabSpeechBubble;
    public GameObject PrefabSpeechBubble2;

    /// <summary>
    /// Only its x is read, by LineMoveByMiddleShoot, as the horizontal pan target.
    /// </summary>
    public Vector3 MiddleShootCardPos
    {
        get;
        set;
    }

    void Awake()
    {

        s_Instance = this;
        // The machine is bound to this GameObject and must exist before Start makes the first
        // transition.
        m_BattleStateMachine = new CStateMachine<BattleState>(this.gameObject);
        SetStateMachine();


        // These overwrite any inspector values. For index 0, zoom-in is scale 1.8 at y -215 and
        // zoom-out is scale 1.2 at y -140; index 1 keeps y at 0.
        arZoomInScale = new float[] { 1.8f, 1.6f, 0.85f };
        arZoomOutScale = new float[] { 1.2f, 1.1f, 0.6f };

        arZoomInPosY = new float[] { -215.0f, 0.0f, 250.0f };
        arZoomOutPosY = new float[] { -140.0f, 0.0f, 175.0f };

    }

    void OnDestroy()
    {
        s_Instance = null;
    }

	// Use this for initialization
	void Start () 
    {
        // Only the first state is entered here; every later state comes from ChangeBattleState
        // calls.
        ChangeBattleState(eSTATE_BATTLESCENE.STATE_INITBACKGROUND);

	}

    public void Initialize()
    {
        // Copies the current HomeLv, HomeExp and Gold into the Effect fields at battle start.
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeExp = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectGold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold;

        CSoundManager.Instance.StopBGM();
        // The battle BGM is chosen from BattleInfo's Background.
        CSoundManager.Instance.PlayBattleBGM(Singleton<BattleInfo>.Instance.Background);

        ShowGoalSWF = false;
       
        // The tutorial is initialized and advanced one step only while the normal tutorial is in
        // progress.
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            SingletonBehaviour<TutorialManager>.Instance.Initialize();
            SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }

    }

    private void SetStateMachine()
    {        
        m_dicFSM = new Dictionary<eSTATE_BATTLESCENE, string>();

        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_INITBACKGROUND, "BattleState_InitBackGround");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_INIT, "BattleState_Init");	
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_INTRO, "BattleState_Intro");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_START, "BattleState_Start");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_WAIT, "BattleState_Wait");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_FIGHT, "BattleState_Fight");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_TURNSTART, "BattleState_TurnStart");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_TURNEND, "BattleState_TurnEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LINEMOVE, "BattleState_LineMove");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LINEMOVEEND, "BattleState_LineMoveEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_SHOOT, "BattleState_Shoot");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_GOAL, "BattleState_Goal");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_GOALEND, "BattleState_GoalEnd");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_GOALFAIL, "BattleState_GoalFail");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_STAGEEND, "BattleState_StageEnd");       
         
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LONGPASSMOVE, "BattleState_LongPassMove");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_LONGPASSMOVEEND, "BattleState_LongPassMoveEnd");

        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_TIMEOVER, "BattleState_TimeOver");

        // 리플레이 관련
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_PLAYAGAIN, "BattleState_PlayAgain");
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_PLAYAGAINCOLOSSEUM, "BattleState_PlayAgainColosseum");

        // 원정 격파 관련
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_COLOEXTFAIL, "BattleState_ColoExtFail");

        // 콜로세움 다음 매치 관련
        m_dicFSM.Add(eSTATE_BATTLESCENE.STATE_COLONEXTMATCH, "BattleState_ColoNextMatch");
        
    }

    public void ChangeBattleState(eSTATE_BATTLESCENE State)
    {
        // m_CurrentBattleState is assigned after ChangeState returns, so code run inside that call
        // still sees the previous state.
        m_BattleStateMachine.ChangeState(m_dicFSM[State]);
        
        m_CurrentBattleState = State;
    }

    public void SetZoomInBackGroundPosAndScale()
    {
    }

    /// <summary>
    /// Pans both layers so the card's x lands at the center by targeting the negated card x. For
    /// example, a card at x 120 with position index 0 sends the background to (-120, -215, 0) at
    /// scale 1.8 and the card panel to (-120, 0, -10) at scale 1.0, all over 0.5 s. Each from value
    /// is the current transform, so an interrupted tween restarts without a jump.
    /// </summary>
    public void BallOwnCardZoomIn(BattleCard BallOwnCard, UITweener.OnFinished EndZoomMove)
    {
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-BallOwnCard.transform.localPosition.x, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.Reset();
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.duration = c_fCardZoomTime;
        // 종료 델리게이트
        m_BackGroundTwPos.onFinished = EndZoomMove;

        float scale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(scale, scale, 1);
        m_BackGroundTwScale.Reset();
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.duration = c_fCardZoomTime;

        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-BallOwnCard.transform.localPosition.x, 0.0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.Reset();
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.duration = c_fCardZoomTime;

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1);
        m_CardPanelTwScale.Reset();
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.duration = c_fCardZoomTime;

        // The zoom effect stays on until ReStartATB turns it off.
        BattlePanelManager.Instance.EnableZoomEffect(true);
    }

    /// <summary>
    /// Works like BallOwnCardZoomIn but takes a bare position, runs over c_fLongPassTime (0.7 s)
    /// and leaves the zoom effect untouched. The panel target scale of 1 equals c_fCardZoomInScale.
    /// </summary>
    public void LongPassReceiveCardPositionZoomIn(Vector3 BallOwnCardPos, UITweener.OnFinished EndZoomMove)
    {
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-BallOwnCardPos.x, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.Reset();
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.duration = c_fLongPassTime;
        // 종료 델리게이트
        m_BackGroundTwPos.onFinished = EndZoomMove;

        float scale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(scale, scale, 1);
        m_BackGroundTwScale.Reset();
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.duration = c_fLongPassTime;

        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-BallOwnCardPos.x, 0.0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.Reset();
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.duration = c_fLongPassTime;

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(1, 1, 1);
        m_CardPanelTwScale.Reset();
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.duration = c_fLongPassTime;
    }

    /// <summary>
    /// No duration is assigned here, so each tween keeps whatever duration it was last given, for
    /// example 0.5 s after BallOwnCardZoomIn. For position index 2 the background goes to (0, 175,
    /// 0) at scale 0.6 and the card panel goes to scale 0.7.
    /// </summary>
    public void NormalZoomOut(UITweener.OnFinished EndZoomOut)
    {
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(0, arZoomOutPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.Reset();
        m_BackGroundTwPos.enabled = true;
        // 종료 델리게이트
        m_BackGroundTwPos.onFinished = EndZoomOut;

        float scale = arZoomOutScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(scale, scale, 1);
        m_BackGroundTwScale.Reset();
        m_BackGroundTwScale.enabled = true;

        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        // Resolves to (0, 0, -10), so the panel recenters but keeps its depth.
        m_CardPanelTwPos.to = Vector3.zero + (Vector3.forward * c_fCardPanelDepthZ);
        m_CardPanelTwPos.Reset();
        m_CardPanelTwPos.enabled = true;

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomOutScale, c_fCardZoomOutScale, 1);
        m_CardPanelTwScale.Reset();
        m_CardPanelTwScale.enabled = true;

        BattlePanelManager.Instance.EnableZoomEffect(true);
    }

    /// <summary>
    /// Snaps the scales at once with no tween, always using the middle index 1 (1.6) whatever the
    /// player's position is. Positions are left unchanged.
    /// </summary>
    public void CenterZoomIn()
    {
        float scale = arZoomInScale[1];
        m_BackGroundTwScale.transform.localScale = new Vector3(scale, scale, 1);

        m_CardPanelTwScale.transform.localScale = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1);
    }

    public void LineMove(UITweener.OnFinished EndLineMove)
    {
        GameObject linePushCard = CardPanelManager.Instance.m_LinePushCard.gameObject;
        float posX = linePushCard.transform.localPosition.x;

        bool bLongPassFail = false;

        // This branch runs when both cards exist, the attacker is the line-push card and the two
        // cards have different m_DetailPos. The push card then slides to GetLinePushMovePosX over
        // 0.5 s after a 0.5 s delay, and the camera follows that new x instead of the card's
        // current one.
        if (BattlePlayManager.Instance.AttackCard != null && BattlePlayManager.Instance.TargetCard != null && 
            BattlePlayManager.Instance.AttackCard.m_CardInfo == CardPanelManager.Instance.m_LinePushCard.m_CardInfo &&
            BattlePlayManager.Instance.AttackCard.m_DetailPos != BattlePlayManager.Instance.TargetCard.m_DetailPos)
        {
            posX = CardPanelManager.Instance.GetLinePushMovePosX(CardPanelManager.Instance.m_LinePushCard);
            Vector3 linePushTargetPos = new Vector3(posX, linePushCard.transform.localPosition.y, linePushCard.transform.localPosition.z);

            TweenPosition tp = TweenPosition.Begin(linePushCard, 0.5f, linePushTargetPos);
            tp.delay = 0.5f;

            bLongPassFail = true;
            Debug.Log("No Same Detail Pos Move~~~~~~~~~~~~~~~~~~~~");
        }

        if (!bLongPassFail)
        {
            // Otherwise the card is nudged on local Y by 10 if the user owns it, or by -10
            // otherwise, over 0.1 s.
            float tempPosZ = (CardPanelManager.Instance.m_LinePushCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 10.0f : c_fCardPanelDepthZ;
            var curPos = linePushCard.transform.localPosition + (Vector3.up * tempPosZ);
            TweenPosition tp = TweenPosition.Begin(linePushCard, 0.1f, curPos);
            tp.delay = 0.0f;
        }

        // This method enables each tween before calling Reset and sets no duration, so the
        // durations left from earlier calls apply.
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-posX, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.Reset();
        // 종료 델리게이트
        m_BackGroundTwPos.onFinished = EndLineMove;

        float scale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(scale, scale, 1);
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.Reset();

        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-posX, 0.0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.Reset();

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1);
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.Reset();
    }

    public void LineMoveByMiddleShoot(UITweener.OnFinished EndLineMove)
    {
        // MiddleShootCardPos must be set before this call; all four tweens are forced to 0.25 s.
        float posX = MiddleShootCardPos.x;
        
        m_BackGroundTwPos.from = m_BackGroundTwPos.transform.localPosition;
        m_BackGroundTwPos.to = new Vector3(-posX, arZoomInPosY[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition], 0);
        m_BackGroundTwPos.enabled = true;
        m_BackGroundTwPos.Reset();
        // 종료 델리게이트
        m_BackGroundTwPos.onFinished = EndLineMove;
        m_BackGroundTwPos.duration = c_fMiddleShootTime;

        float scale = arZoomInScale[(int)Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition];
        m_BackGroundTwScale.from = m_BackGroundTwScale.transform.localScale;
        m_BackGroundTwScale.to = new Vector3(scale, scale, 1);
        m_BackGroundTwScale.enabled = true;
        m_BackGroundTwScale.Reset();
        m_BackGroundTwScale.duration = c_fMiddleShootTime;

        m_CardPanelTwPos.from = m_CardPanelTwPos.transform.localPosition;
        m_CardPanelTwPos.to = new Vector3(-posX, 0.0f, c_fCardPanelDepthZ);
        m_CardPanelTwPos.enabled = true;
        m_CardPanelTwPos.Reset();
        m_CardPanelTwPos.duration = c_fMiddleShootTime;

        m_CardPanelTwScale.from = m_CardPanelTwScale.transform.localScale;
        m_CardPanelTwScale.to = new Vector3(c_fCardZoomInScale, c_fCardZoomInScale, 1);
        m_CardPanelTwScale.enabled = true;
        m_CardPanelTwScale.Reset();
        m_CardPanelTwScale.duration = c_fMiddleShootTime;
    }

    // 중간 슛 안 했을 때
    public void ReStartATB(UITweener tween)
    {
        BattlePanelManager.Instance.EnableZoomEffect(false);
        StartCoroutine(ReStartATBCoroutine());
    }

    private IEnumerator ReStartATBCoroutine()
    {
        // If this GameObject is deactivated or destroyed during the wait, Unity stops the
        // coroutine and ATB is not restarted.
        yield return new WaitForSeconds(c_fReStartATBDelay);

        // Resumes card ATB, the round tick and the normal SWF state in that order.
        CardPanelManager.Instance.SetStartAllCardATB();
        BattlePlayManager.Instance.SetRoundTick(true);

        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
    }

    /// <summary>
    /// Does nothing when the speech-bubble option is off. The key gets the "subtitles_" prefix, so
    /// "goal" is looked up as "subtitles_goal", and GetText returning the key itself is treated as
    /// a missing entry. The bubble sits at (fPosX, fPosY, fDepthZ) under Parent, with a z of -1 by
    /// default.
    /// </summary>
    public void CreateSpeechBubble(Transform Parent, float fPosX, float fPosY, bool bUserPlayer, string strSpeech, float fDepthZ = -1)
    {
        if (!Singleton<OptionManager>.Instance.SpeechBubble)
        {
            return;
        }

        // string table로 옮기고 처리
        strSpeech = "subtitles_" + strSpeech;
        // 스트링 테이블에 없으면 그냥 패스
        if (true == SingletonBehaviour<DBManager>.Instance.GetText(strSpeech).Equals(strSpeech))
        {
            return;
        }

        GameObject SpeechBubble = Instantiate(PrefabSpeechBubble) as GameObject;
        // Parenting keeps the world transform, which is why local position and scale are assigned
        // after it.
        SpeechBubble.transform.parent = Parent;
        SpeechBubble.transform.localPosition = Vector3.forward * fDepthZ + Vector3.right * fPosX + Vector3.up * fPosY;
        SpeechBubble.transform.localScale = Vector3.one;

        SpeechBubble.GetComponent<CBattleSpeechBubble>().SetSpeechBubble(bUserPlayer, SingletonBehaviour<DBManager>.Instance.GetText(strSpeech));
    }

    /// <summary>
    /// Same checks as CreateSpeechBubble, but it uses PrefabSpeechBubble2 and a fixed z of -1 from
    /// Vector3.back.
    /// </summary>
    public void CreateSpeechBubble2(Transform Parent, float fPosX, float fPosY, bool bUserPlayer, string strSpeech)
    {
        if (!Singleton<OptionManager>.Instance.SpeechBubble)
        {
            return;
        }

        // string table로 옮기고 처리
        strSpeech = "subtitles_" + strSpeech;
        // 스트링 테이블에 없으면 그냥 패스
        if (true == SingletonBehaviour<DBManager>.Instance.GetText(strSpeech).Equals(strSpeech))
        {
            return;
        }

        GameObject SpeechBubble = Instantiate(PrefabSpeechBubble2) as GameObject;
        SpeechBubble.transform.parent = Parent;
        SpeechBubble.transform.localPosition = Vector3.back + Vector3.right * fPosX + Vector3.up * fPosY;
        SpeechBubble.transform.localScale = Vector3.one;

        SpeechBubble.GetComponent<CBattleSpeechBubble>().SetSpeechBubble(bUserPlayer, SingletonBehaviour<DBManager>.Instance.GetText(strSpeech));
    }
}
