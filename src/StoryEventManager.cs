/*
 * Plays a scripted story sequence for one match and event time. It loads the scenario from the
 * database and builds each scene by adding components named "SE_" plus the data type's name onto a
 * child panel object. It then steps through captions and scenes on each click. ExecuteProcStart
 * (game) only runs when no PlayerPrefs key is stored for the scenario, while
 * ExecuteProcStartReview skips that check. The first scene's captions wait until the title tween
 * ends. At the end of the scenes, or on skip, the end action runs and the object leaves its
 * anchor. Extra atlases are loaded from asset bundles in a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StoryEventManager : SingletonBehaviour<StoryEventManager>
{
    /// <summary>
    /// Mode of the running sequence. In REVIEW, reaching the end or skipping also clears every
    /// story object here; in GAME only the end action runs and the anchor is detached.
    /// </summary>
    public enum eSTATEUSE
    {
        NOTHING = 0,
        REVIEW,         // 리뷰
        GAME,           // 게임 중
        MAX
    }

    private const float c_fMoveOutCaptionPosX = -1500.0f;
    public const float c_fCaptionCardRevisionX = 30.0f;
    /// <summary>
    /// The first placeholder is the event time and the second is the scenario ID. For example,
    /// event time 2 and ID 105 give "StoryEvent_2_105".
    /// </summary>
    private const string c_strStoryEventKey = "StoryEvent_{0}_{1}";

    private Transform m_transform;
    /// <summary>
    /// Filled by LoadAddition and emptied by UnloadAdditionAtlas; GetAtlas searches it in order.
    /// </summary>
    public List<UIAtlas> AdditionAtlasList = new List<UIAtlas>(); 
    /// <summary>
    /// Bundles are kept so UnloadAdditionAtlas can unload them along with their assets.
    /// </summary>
    public List<AssetBundle> AdditionAssetBundleList = new List<AssetBundle>();

    private ScenarioMatch m_ScenarioMatchData = null;
    // 씬 데이터
    private Scene m_SceneData = null;
    /// <summary>
    /// Order value of the scene on screen. SetNextScene picks the first scene in list order whose
    /// Order is larger than this.
    /// </summary>
    public int m_Step = 0;

    // 현재 대화 목록
    public List<Caption> m_CaptionDataList = new List<Caption>();

    // 현재 자막 출력 목록
    public List<GameObject> m_SceneCaptionList = new List<GameObject>();

    // 현재 붙어 잇는 객체
    public GameObject m_ParentCurObject
    { get; set; }

    // 현재 인덱스 번호
    public int CaptionIndex
    { get; set; }

    // 처음 씬
    public bool CurFirstScene
    { get; set; }

    // 타이틀 효과가 끝났는지
    public bool EndTitleEffect
    { get; set; }

    // 메인 제목
    public string m_MainTitle
    { get; set; }

    // 서브 제목
    public string m_SubTitle
    { get; set; }

    // 타이틀 이펙트
    public GameObject m_TitleEffectObject
    { get; set; }

    // 대화 팝업이 열려 있는지
    public GameObject m_CaptionListPopupObject
    { get; set; }

    // 이벤트 끝 나면 다시 시작 시키게할 액션
    private System.Action m_EndActionStoryEventProc = null;

    private eSTATEUSE m_eStateUse = eSTATEUSE.NOTHING;

    #region 스토리 처리

    /// <summary>
    /// Puts this object and a new "CurObjects" child on layer 8, and gives the child a UIPanel. All
    /// per-sequence prefabs and SE_ components live under that child, so clearing can destroy them
    /// by walking one parent.
    /// </summary>
    private new void Awake()
    {
        base.Awake();
        transform.gameObject.layer = 8;

        m_ParentCurObject = new GameObject("CurObjects");
        m_ParentCurObject.transform.parent = transform;
        m_ParentCurObject.layer = 8;
        m_ParentCurObject.AddComponent<UIPanel>();
        
        m_ScenarioMatchData = null;
        m_EndActionStoryEventProc = null;
        m_CaptionDataList.Clear();
        m_SceneCaptionList.Clear();

        m_transform = transform;
    }

    private void OnDestroy()
    {
        m_EndActionStoryEventProc = null;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        AttachNGUIAnchor();
    }

    /// <summary>
    /// Anchor 설정
    /// </summary>
    private void AttachNGUIAnchor()
    {
        UIUtil.AttachNGUIAnchor(m_transform, 200.0f);
    }

    /// <summary>
    /// Anchor Detach 
    /// </summary>
    public void DetachNGUIAnchor()
    {
        // Only unparents this object; its children and state stay as they are.
        m_transform.parent = null;
    }

    /// <summary>
    /// 스토리 이벤트 종료
    /// </summary>
    public void AllClearStoryEvent()
    {
        // Clears first so the key is saved and objects are destroyed before the object leaves its
        // anchor.
        AllClearCurrentStoryEvent();
        DetachNGUIAnchor();
    }

    /// <summary>
    /// 프로시저 종료 액션을 셋팅 한다.
    /// </summary>
    /// <param name="EndStoryEvent"></param>
    public void SetProcEndAction(Action EndStoryEvent)
    {
        // ExecuteProcStart and ExecuteProcStartReview both reset this action to null, so it must
        // be set after the start call.
        m_EndActionStoryEventProc = EndStoryEvent;
    }

    /// <summary>
    /// Returns false, with nothing built, when there is no scenario, its EventTime differs, a
    /// LEAGUE_COMPLETE event has no next match, or the key for this scenario is already stored.
    /// Only on true does the state become GAME and the first scene start.
    /// </summary>
    public bool ExecuteProcStart(int match_base_id, eSE_TIME eTime)
    {
        m_EndActionStoryEventProc = null;

        m_ScenarioMatchData = SingletonBehaviour<DBManager>.Instance.GetScenarioMatch(match_base_id, (int)eTime);

        if (m_ScenarioMatchData != null)
        {
            // 이벤트 타임이 다르면 
            if( m_ScenarioMatchData.EventTime != (int)eTime)
                return false;

            if(eTime == eSE_TIME.LEAGUE_COMPLETE)
            {
                if(IsHaveNextMatch() == false)
                    return false;
            }

            // 키 값 체크
            if (IsValidKeyValue(m_ScenarioMatchData.ID , m_ScenarioMatchData.EventTime) == false)
                return false;

            // Scene[0] is taken as the first scene, and m_Step starts at its Order.
            m_SceneData = m_ScenarioMatchData.Scene[0];
            m_Step  = m_SceneData.Order;
            CaptionIndex = 0;
            CurFirstScene = true;
            EndTitleEffect = false;

            m_eStateUse = eSTATEUSE.GAME;
            SetFirstScene(m_SceneData);
            return true;
        }

        return false;
    }

    // 리뷰, 
    public bool ExecuteProcStartReview(int match_base_id , int eventTime)
    {
        // Review mode skips the event-time, next-match and stored-key checks, so a finished story
        // can be replayed.
        m_EndActionStoryEventProc = null;
        m_ScenarioMatchData = SingletonBehaviour<DBManager>.Instance.GetScenarioMatch(match_base_id, eventTime);

        if (m_ScenarioMatchData != null)
        {
            m_SceneData = m_ScenarioMatchData.Scene[0];
            m_Step = m_SceneData.Order;
            CaptionIndex = 0;
            CurFirstScene = true;
            EndTitleEffect = false;

            m_eStateUse = eSTATEUSE.REVIEW;
            SetFirstScene(m_SceneData);
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when the battle info holds both a match and a chapter, and the match manager has
    /// info for the match's match_open value.
    /// </summary>
    private bool IsHaveNextMatch()
    {
        if(Singleton<BattleInfo>.Instance.BattleMatch == null ||
            Singleton<BattleInfo>.Instance.BattleChapter == null)
        {
            return false;
        }

        if (Singleton<MatchManager>.Instance.GetMatchInfo(Singleton<BattleInfo>.Instance.BattleMatch.match_open) == null)
            return false;
        return true;
    }

    /// <summary>
    /// 다음 씬 실행
    /// </summary>
    public void SetNextScene()
    {
        // Example: with scene Orders 1, 3, 5 and m_Step 3, the loop skips 1 and 3 and shows 5.
        // When no Order is larger, the sequence ends: the end action runs, REVIEW also clears, and
        // the object detaches.
        m_SceneData = null;
        for(int i = 0; i < m_ScenarioMatchData.Scene.Count; i++)
        {
            if (m_ScenarioMatchData.Scene[i].Order <= m_Step)
                continue;

            m_SceneData = m_ScenarioMatchData.Scene[i];
            m_Step      = m_SceneData.Order;
            CurFirstScene = false;

            SetScene(m_SceneData);
            return;
        }

        if (m_EndActionStoryEventProc != null)
            m_EndActionStoryEventProc();

        if (m_eStateUse == eSTATEUSE.REVIEW)
            AllClearCurrentStoryEvent();

        DetachNGUIAnchor();
    }

    /// <summary>
    /// 첫 번째 씬
    /// </summary>
    /// <param name="SceneData"></param>
    private void SetFirstScene(Scene SceneData)
    {
        // Registers with the back-button manager and sets Waiting; AllClearCurrentStoryEvent
        // undoes both.
        AppBackButtonManager.Instance.AddObject(this);
        AppBackButtonManager.Instance.Waiting = true;

        if (SceneData.Title != null)
        {
            // The component is picked by type name. A Title data object with no namespace becomes
            // "SE_Title".
            SE_Common SETitle = (SE_Common)m_ParentCurObject.AddComponent("SE_" + SceneData.Title.GetType().ToString());
            SETitle.SetData(SceneData.Title);

            // 제목 임시 로 무브 아웃 하는 녀석 하나 추가
            SP_Title spTitle = GetCurComponent<SP_Title>();
            TweenAlphaGroup TwPos = spTitle.GetComponent<TweenAlphaGroup>();
            // When the title's alpha tween finishes, EndMoveOutTitle applies this scene's captions
            // and enables clicks.
            TwPos.onFinished = EndMoveOutTitle;
        }

        if (SceneData.Background != null)
        {
            // The first scene's background is added here, which is why SetScene skips the
            // background when bFirstScene is true.
            SE_Common SEBackGround = (SE_Common)m_ParentCurObject.AddComponent("SE_" + SceneData.Background.GetType().ToString());
            SEBackGround.SetData(SceneData.Background);
        }

        CreateTitleEffect();
        CreateMenu();

        LoadAdditionAtlas();

        // BGM stays stopped until a scene's BGM component starts it, or until clearing replays the
        // main menu page's BGM.
        CSoundManager.Instance.StopBGM();
    }

    /// <summary>
    /// 타이틀 이펙트
    /// </summary>
    private void CreateTitleEffect()
    {        
        // The title effect sits at z -3, tilted 45 degrees. Its center tween hands off to
        // EndTitleCenterMove.
        m_TitleEffectObject = AddPrefabObject(Resources.Load("Prefab/StoryEvent/StoryEventTitleEffect") as GameObject);
        m_TitleEffectObject.transform.localPosition = Vector3.back * 3;
        m_TitleEffectObject.transform.localRotation = Quaternion.Euler(0, 0, 45);
        m_TitleEffectObject.GetComponent<StoryEventTitleEffect>().CenterTwPos.onFinished = EndTitleCenterMove;
    }

    /// <summary>
    /// 메뉴
    /// </summary>
    private void CreateMenu()
    {
        GameObject objMenu = AddPrefabObject(Resources.Load("Prefab/StoryEvent/StoryEventMenu") as GameObject); ;
        // The menu sits at z -10; the log popup uses -20 and the zoom effect -15.
        objMenu.transform.localPosition = Vector3.back * 10;
    }

    /// <summary>
    /// Removes its own callback so it fires once, then replays every child TweenPosition of the
    /// title effect in reverse after a 0.8 second delay.
    /// </summary>
    private void EndTitleCenterMove(UITweener tween)
    {
        tween.onFinished = null;
        TweenPosition[] TwPosComponentsList = m_TitleEffectObject.GetComponentsInChildren<TweenPosition>();
        foreach (TweenPosition TwPos in TwPosComponentsList)
        {
            TwPos.delay = 0.8f;
            TwPos.Play(false);
            TwPos.Reset();
        }
    }

    /// <summary>
    /// Sets EndTitleEffect so NextClick accepts clicks, then builds the current scene as the first
    /// scene.
    /// </summary>
    private void EndMoveOutTitle(UITweener tween)
    {
        EndTitleEffect = true;        
        SetScene(m_SceneData , true);
    }

    /// <summary>
    /// 대사 갱신
    /// </summary>
    /// <param name="SceneData"></param>
    private void SetScene(Scene SceneData , bool bFirstScene = false)
    {
        // 이펙트 화면 흔들림 연출
        if (SceneData.EffScreen != 0)
            SetSceneEffectScreen(SceneData.EffScreen);

        // Removes the SE_ components of the previous scene before the new scene's components are
        // added.
        SE_Common[] SEComponentsList = m_ParentCurObject.GetComponentsInChildren<SE_Common>();
        foreach (SE_Common CompSE in SEComponentsList)
        {
            UnityEngine.Object.Destroy(CompSE);
        }

        // 연출 적음
        if (SceneData.Addition != null)
        {
            for (int i = 0; i < SceneData.Addition.Count; i++)
            {
                Addition AdditionData = SceneData.Addition[i];

                // Adds one component per addition entry, chosen by type name like the title.
                SE_Common SceneStory = (SE_Common)m_ParentCurObject.AddComponent("SE_" + AdditionData.GetType().ToString());
                SceneStory.SetData(AdditionData);
            }
        }

        // 배경 적용 
        if (SceneData.Background != null && bFirstScene == false)
        {
            SE_Common SEBackGround = (SE_Common)m_ParentCurObject.AddComponent("SE_" + SceneData.Background.GetType().ToString());
            SEBackGround.SetData(SceneData.Background);
        }

        // BGM
        if (SceneData.BGM != null)
        {            
            SE_Common SEBGM = (SE_Common)m_ParentCurObject.AddComponent("SE_" + SceneData.BGM.GetType().ToString());
            SEBGM.SetData(SceneData.BGM);
        }

        // 자막 데이터 적용
        if (SceneData.Caption != null)
        {
            for (int i = 0; i < SceneData.Caption.Count; i++)
            {
                Caption CaptionData = SceneData.Caption[i];

                SE_Common SCaption = (SE_Common)m_ParentCurObject.AddComponent("SE_" + CaptionData.GetType().ToString());
                // Each caption component receives its index within this scene.
                SCaption.SetData(CaptionData , i);
            }
        }

        // A scene without captions leaves the last line on screen. The click that led here has
        // already counted a new line, so the index steps back to the one still shown.
        if( bFirstScene == false && m_SceneCaptionList.Count >= 2)
            ShowNextCaption();
        else if( bFirstScene == false)
            CaptionIndex--;

        // 씬 카드 적용
        if (SceneData.SceneCard != null)
        {
            // Scene cards are added last, after the caption list has been advanced.
            for (int i = 0; i < SceneData.SceneCard.Count; i++)
            {
                SceneCard SCardData = SceneData.SceneCard[i];

                SE_Common SCaptionData = (SE_Common)m_ParentCurObject.AddComponent("SE_" + SCardData.GetType().ToString());
                SCaptionData.SetData(SCardData);
            }
        }
    }

    /// <summary>
    /// 흔들림 셋팅
    /// </summary>
    /// <param name="nEffScreen"></param>
    private void SetSceneEffectScreen(int nEffScreen)
    {
        // A value of 0 never reaches here. SHAKE reuses or adds the shake component on the
        // container and starts it with 16.0f; FORCE adds the zoom prefab at z -15, scaled 1.5.
        eSE_SCENEEFFECT eEff = (eSE_SCENEEFFECT)nEffScreen;
        if (eEff == eSE_SCENEEFFECT.SHAKE)
        {
            CCameraShakeLocal ShakeScreen = m_ParentCurObject.GetComponent<CCameraShakeLocal>();
            if (ShakeScreen == null)
                ShakeScreen = m_ParentCurObject.AddComponent<CCameraShakeLocal>();

            ShakeScreen.enabled = true;
            ShakeScreen.StartShake(16.0f, false);
        }
        else if (eEff == eSE_SCENEEFFECT.FORCE)
        {
            GameObject objZoom = AddPrefabObject(Resources.Load("Prefab/StoryEvent/EffectZoom") as GameObject);            
            objZoom.transform.localPosition = Vector3.back * 15;
            objZoom.transform.localScale = Vector3.one * 1.5f;
        }
    }

    /// <summary>
    /// Only stores the titles; clearing resets both to empty strings.
    /// </summary>
    public void SetTitle(string MainTitle, string SubTitle)
    {
        m_MainTitle = MainTitle;
        m_SubTitle = SubTitle;
    }

    #endregion

    /// <summary>
    /// 캡션 데이터 추가
    /// </summary>
    public void AddCaption(Caption CaptionData)
    {
        // Caption data for the running sequence; NextClick compares CaptionIndex with its count.
        m_CaptionDataList.Add(CaptionData);
    }

    /// <summary>
    /// 캡션 출력 객체 추가
    /// </summary>
    /// <param name="SceneCaptionObject"></param>
    public void AddSceneCaptionObject(GameObject SceneCaptionObject)
    {
        // The list works as a queue: [0] is the caption on screen and [1] is the next one.
        // ShowNextCaption shows [1] and destroys [0].
        m_SceneCaptionList.Add(SceneCaptionObject);
    }

    /// <summary>
    /// 프리팹 객체 추가
    /// </summary>
    /// <param name="PrefabObject"></param>
    public GameObject AddPrefabObject(GameObject PrefabObject)
    {
        // Parents the instance under the container so clearing destroys it with the rest.
        return NGUITools.AddChild(m_ParentCurObject, PrefabObject);
    }

    /// <summary>
    /// 현재 씬에 붙어있는 객체 찾기
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetCurComponent<T>() where T: Component
    {
        // Searches the container and its descendants, returning null when none is found.
        object CurComponent = m_ParentCurObject.GetComponentInChildren<T>();
        if (CurComponent == null)
            return (T)(object)null;

        return (T)CurComponent;
    }

    /// <summary>
    /// Returns the first card found at that position, or null.
    /// </summary>
    public SP_SceneCard GetSamePosSceneCard(eSE_SCENECARD_POS ePos)
    {
        SP_SceneCard[] SceneCards= m_ParentCurObject.GetComponentsInChildren<SP_SceneCard>();
        foreach(SP_SceneCard SP in SceneCards)
        {
            if (SP.Pos == ePos)
                return SP;
        }

        return null;
    }

    /// <summary>
    /// Returns the first card whose data ID matches, or null.
    /// </summary>
    public SP_SceneCard GetSameIDSceneCard(int nID)
    {
        SP_SceneCard[] SceneCards = m_ParentCurObject.GetComponentsInChildren<SP_SceneCard>();
        foreach (SP_SceneCard SP in SceneCards)
        {
            if (SP.m_SceneCardData.ID == nID)
                return SP;
        }

        return null;
    }

    /// <summary>
    /// Returns false while any scene card still has an enabled position or alpha tween; NextClick
    /// uses this to ignore clicks during card motion.
    /// </summary>
    public bool IsEndSceneCardMoveEffect()
    {
        SP_SceneCard[] SceneCards = m_ParentCurObject.GetComponentsInChildren<SP_SceneCard>();
        foreach (SP_SceneCard SP in SceneCards)
        {
            TweenPosition posTween = SP.GetComponent<TweenPosition>();
            TweenAlphaGroup alphaTween = SP.GetComponent<TweenAlphaGroup>();

            if( posTween != null && posTween.enabled == true)
                return false;

            if (alphaTween != null && alphaTween.enabled == true)
                return false;
        }

        return true;
    }

    #region 버튼 클릭

    /// <summary>
    /// Does nothing until the title effect has ended and the cards have stopped moving. Example:
    /// with 3 captions and CaptionIndex 2, a click makes it 3, and 3 ≥ 3 moves to the next scene.
    /// Fewer than two caption objects also moves to the next scene, since no following caption
    /// exists.
    /// </summary>
    public void NextClick()
    {
        if (EndTitleEffect == false)
            return;

        if (IsEndSceneCardMoveEffect() == false)
            return;

        CaptionIndex++;
        if (CaptionIndex >= m_CaptionDataList.Count || m_SceneCaptionList.Count < 2 )
        {            
            // 다음 씬으로 넘어감
            SetNextScene();
            return;
        }

        ShowNextCaption();
    }

    /// <summary>
    /// Needs at least two caption objects. It activates the second and focuses cards on its CardID,
    /// then removes and destroys the first so the second becomes [0]. Finally every card refreshes
    /// for the new caption.
    /// </summary>
    private void ShowNextCaption()
    {
        // 인덱스 증감으로 개체 제거
        m_SceneCaptionList[1].SetActive(true);
        SP_Caption NextCaption = m_SceneCaptionList[1].GetComponent<SP_Caption>();
        SetDisableNoCaptionSceneCard(NextCaption.m_CaptionData.CardID);

        GameObject PrevCaptionObject = m_SceneCaptionList[0];
        m_SceneCaptionList.Remove(PrevCaptionObject);
        UnityEngine.Object.Destroy(PrevCaptionObject);

        // 씬카드 데이터 바뀌는 부분들 갱신 
        SP_SceneCard[] SceneCards = m_ParentCurObject.GetComponentsInChildren<SP_SceneCard>();
        foreach (SP_SceneCard SP in SceneCards)
        {
            SP.InitSceneCardByNextCaption();
        }
    }

    /// <summary>
    /// 캡션에 포함되지 안는 씬카드는 꺼두자
    /// </summary>
    /// <param name="nCardID"></param>
    private void SetDisableNoCaptionSceneCard(int nCardID)
    {
        // Goes over direct children of the container only, telling each card whether its ID equals
        // the caption's CardID.
        foreach (Transform tfChild in m_ParentCurObject.transform)
        {
            SP_SceneCard SP = tfChild.GetComponent<SP_SceneCard>();
            if (SP == null)
                continue;

            SP.SetCurrentCaptionSceneCard(SP.m_SceneCardData.ID == nCardID);
        }
    }

    /// <summary>
    /// 캡션에서 타이핑 이펙트 끝날떄 처리
    /// </summary>
    public void EndActionCaptionTypeWirterEffect()
    {
        // 성우님 요청사항 : 첫대사에 카드1, 카드2가 뜰때 카드1,2가 나오는것이 부자연스럽다. 타자연출이 끝난후 카드1과 카드2가 등장되면 좋겠다.
        foreach (Transform tfChild in m_ParentCurObject.transform)
        {
            // Cards with ShowTime 1 that are new are activated only now; existing ones are
            // refreshed from their own data.
            SP_SceneCard SP = tfChild.GetComponent<SP_SceneCard>();
            if (SP == null)
                continue;

            // 첫 페이지 이면서 새로운 카드면 
            if( SP.ShowTime == 1 && SP.IsNewSceneCard ) 
            {
                SP.gameObject.SetActive(true);
            }
            else if (SP.ShowTime == 1 && SP.IsNewSceneCard == false)
            {
                SP.UpdateData(SP.m_SceneCardData, true);
            }
        }

        // After the cards are shown, the focus follows the caption at [0], if any.
        if (m_SceneCaptionList.Count == 0)
            return;

        SP_Caption NextCaption = m_SceneCaptionList[0].GetComponent<SP_Caption>();
        SetDisableNoCaptionSceneCard(NextCaption.m_CaptionData.CardID);
    }

    /// <summary>
    /// Returns 0 when no caption object exists.
    /// </summary>
    public int GetCurrentCaptionCardID()
    {
        if (m_SceneCaptionList.Count == 0)
            return 0;

        SP_Caption CaptionCompo = m_SceneCaptionList[0].GetComponent<SP_Caption>();
        return CaptionCompo.m_CaptionData.CardID;
    }

    #endregion

    /// <summary>
    /// 현재 스토리 이벤트 정리
    /// </summary>
    private void AllClearCurrentStoryEvent()
    {
        // Order: unload atlases, save the scenario key, destroy container children and SE_
        // components, reset every field and the state, release the back button, then replay the
        // main menu page's BGM if a MenuMain instance exists.
        UnloadAdditionAtlas();

        if (m_ScenarioMatchData != null)
            SaveKeyValue(m_ScenarioMatchData.ID, m_ScenarioMatchData.EventTime);

        foreach (Transform tfChild in m_ParentCurObject.transform)
        {
            UnityEngine.Object.Destroy(tfChild.gameObject);
        }

        SE_Common[] SEComponentsList = m_ParentCurObject.GetComponentsInChildren<SE_Common>();
        foreach (SE_Common CompSE in SEComponentsList)
        {
            UnityEngine.Object.Destroy(CompSE);
        }

        m_SceneCaptionList.Clear();
        m_CaptionDataList.Clear();

        m_ScenarioMatchData = null;
        m_SceneData = null;
        m_Step = 0;
        m_MainTitle = string.Empty;
        m_SubTitle = string.Empty;

        m_TitleEffectObject = null;
        m_CaptionListPopupObject = null;

        CaptionIndex = 0;
        CurFirstScene = false;
        EndTitleEffect = false;

        m_eStateUse = eSTATEUSE.NOTHING;

        AppBackButtonManager.Instance.RemoveObject(this);
        AppBackButtonManager.Instance.Waiting = false;

        // 메인에서 타이틀 씬으로 갈때는, 로드 후 연출 출력후 BGM 출력
        if (MenuMain.instance != null)
        {
            CSoundManager.Instance.PlayBGM((int)MenuMain.instance.CurPage);
        }
    }

    /// <summary>
    /// True when nothing is stored for the key (GetInt returns 0 by default), meaning the story has
    /// not been marked as played.
    /// </summary>
    public bool IsValidKeyValue(int MatchBaseID , int eventTime)
    {
        return PlayerPrefs.GetInt(string.Format(c_strStoryEventKey, eventTime, MatchBaseID)) == 0;
    }

    public void SaveKeyValue(int MatchBaseID, int eventTime)
    {
        // Stores 1, which makes IsValidKeyValue return false for this pair from then on.
        PlayerPrefs.SetInt(string.Format(c_strStoryEventKey, eventTime, MatchBaseID), 1);
    }

    /// <summary>
    /// The popup is created once; later clicks only reactivate the existing instance.
    /// </summary>
    public void LogBtnClick()
    {
        if (m_CaptionListPopupObject == null)
        {
            m_CaptionListPopupObject = AddPrefabObject(Resources.Load("Prefab/StoryEvent/CaptionListPopup") as GameObject);
            m_CaptionListPopupObject.transform.localPosition = Vector3.back * 20;
        }
        else
            m_CaptionListPopupObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the natural end in GAME mode, skipping always saves the key. The end action runs,
    /// REVIEW clears everything, atlases unload, and the object detaches unless the loading scene
    /// is MAIN.
    /// </summary>
    public void SkipBtnClick()
    {
        if (m_ScenarioMatchData != null)
            SaveKeyValue(m_ScenarioMatchData.ID, m_ScenarioMatchData.EventTime);

        if (m_EndActionStoryEventProc != null)
            m_EndActionStoryEventProc();

        if (m_eStateUse == eSTATEUSE.REVIEW)
            AllClearCurrentStoryEvent();

        UnloadAdditionAtlas();

        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.MAIN)
        {
            DetachNGUIAnchor();
        }
    }

    public void AppBackButtonClick()
    {
        return;
    }

    #region 아틀라스
    /// <summary>
    /// 추가 연출용 아틀라스 StoryEventAddition1, 2 에서 Custom/Combine RGB and Alpha 사용하는 녀석들 로딩
    /// </summary>
    private void LoadAdditionAtlas()
    {
        // Unloads any previous additions before starting a new load.
        UnloadAdditionAtlas();
        StartCoroutine(LoadAtlasCoroutine());
    }

    /// <summary>
    /// Clears each atlas's alpha map and material texture references. Each bundle is then unloaded
    /// with true, which also unloads the assets loaded from it.
    /// </summary>
    public void UnloadAdditionAtlas()
    {
        // 아틀라스 메모리 해제 StoryEventAddition1, 2에 있는 아틀라스들 Unload 시키기
        if(AdditionAtlasList != null)
        {
            for (int i = 0; i < AdditionAtlasList.Count; i++)
            {
                UIAtlas atlas = AdditionAtlasList[i];
                atlas.alphaMap = null;
                atlas.spriteMaterial.mainTexture = null;
                atlas.spriteMaterial = null;
            }
            AdditionAtlasList.Clear();
        }

        if (AdditionAssetBundleList != null)
        {
            for (int i = 0; i < AdditionAssetBundleList.Count; i++)
            {
                AdditionAssetBundleList[i].Unload(true);
            }
            AdditionAssetBundleList.Clear();
        }
    }

    IEnumerator LoadAtlasCoroutine()
    {
        // Tries StoryEventAddition1, 2, 3 and so on. Cached bundles are loaded one after another.
        // Missing ones that are in the patch list get a download queued and the loop moves on. The
        // loop stops at the first name that is neither cached nor patchable. Example: 1 and 2
        // cached and 3 unknown loads 1 and 2 and stops.
        int nIndex = 1;
        while (true)
        {
            string FileName = string.Format("StoryEventAddition{0}", nIndex);
                        
            if (SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(FileName) == false)
            {
                if (Singleton<ResourceDownLoadManager>.Instance.IsPatchFile(FileName) == true)
                {
                    GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}" , FileName));
                    // The download holder survives scene loads; EndStoryAtlasDownLoad loads the
                    // bundle when the download completes.
                    UnityEngine.Object.DontDestroyOnLoad(DownLoadObject);

                    // 패치 목록에 포함되어 있으면서 등록된 오브젝트 등록
                    Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(
                        DownLoadObject, FileName, EndStoryAtlasDownLoad, true);
                    
                    nIndex++;
                    continue;
                }
            }
            else
            {
                yield return StartCoroutine(LoadAddition(FileName));
                nIndex++;
                continue;
            }

            break;
        }
    }

    private void EndStoryAtlasDownLoad(string filename)
    {
        StartCoroutine(LoadAddition(filename));
    }

    IEnumerator LoadAddition(string filename)
    {
        // Loads the bundle from cached bytes and polls each frame until creation is done. A null
        // bundle ends the coroutine without adding anything.
        byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
        AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
        while (assetReq.isDone == false)
        {
            yield return null;
        }

        if (assetReq.assetBundle == null)
        {
            yield break;
        }

        // When an expected hash is known and differs from the MD5 of the bytes, the bundle is
        // unloaded and downloaded again, and EndLoadAtlas loads it afterwards.
        string strHashValue = Util.GetMD5Value(bytes);
        string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
        if (string.IsNullOrEmpty(strResourceHash) == false && strResourceHash != strHashValue)
        {
            assetReq.assetBundle.Unload(true);
            assetReq = null;
            GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
            UnityEngine.Object.DontDestroyOnLoad(DownLoadObject);

            Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(
                DownLoadObject, filename, EndLoadAtlas, true);
            yield break;
        }

        // The bundle is tracked even when it has no main asset, so unloading still frees it.
        AdditionAssetBundleList.Add( assetReq.assetBundle );

        UnityEngine.Object assetObj = assetReq.assetBundle.mainAsset;
        if (assetObj != null)
        {
            // The main asset is expected to be a GameObject holding a UIAtlas; its material gets
            // the "Custom/Combine RGB and Alpha" shader.
            UIAtlas atlas = ((GameObject)assetObj).GetComponent<UIAtlas>();
            atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
            AdditionAtlasList.Add(atlas);
        }

        yield return null;
    }

    private void EndLoadAtlas(string filename)
    {
        StartCoroutine(LoadAddition(filename));
    }

    /// <summary>
    /// Returns the first loaded addition atlas that contains the sprite name, or null.
    /// </summary>
    public UIAtlas GetAtlas(string SprName)
    {
        for (int i = 0; i < AdditionAtlasList.Count; i++)
        {
            UIAtlas atlas = AdditionAtlasList[i];
            if (atlas.GetSprite(SprName) != null)
                return atlas;
        }

        return null;
    }



    #endregion
}
