/*
 * Drives the login screen: it chooses how the player signs in through the hub manager (as a guest
 * or through hub authentication), then sends the network login, or loads the main scene directly
 * when offline. Awake and Start reset shared managers and read two PlayerPrefs flags. Update polls
 * for hub errors, runs one automatic check once HubLoadDone is set, and shows the touch-screen
 * button after three idle seconds. OnClickGuest and OnClickScreen are re-entered from their own
 * hub callbacks until the hub reports logged in, and IsSendLoginMsg keeps either path from sending
 * twice. A nickname dialog checks the entered name before CS_SetNickName is sent.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Passed to NetworkManager.InitByName by both login paths; it stays empty unless
    /// InputIdForPcTest copies a typed ID into it.
    /// </summary>
    [HideInInspector]
    private string m_IdForPcTest = string.Empty;
    /// <summary>
    /// PlayerPrefs key. A value of 0 or no value makes IsFirstLogin true, and both online login
    /// paths write 1 once a login message is sent.
    /// </summary>
    public const string c_SaveFirstLogin = "FirstLogin";
    /// <summary>
    /// PlayerPrefs key. A value of 0 or no value makes IsGuestLogin true; the guest path writes 0
    /// and the screen path writes 1, so it records which path last sent an online login.
    /// </summary>
    public const string c_SaveGuestLogin = "GuestLogin";

    /// <summary>
    /// PlayerPrefs key that Start sets to 1 after its first pass, so the trailer is offered only
    /// once per saved profile.
    /// </summary>
    private const string c_playVideo = "PlayVideo";

    public GameObject m_ScreenBtnObj;
    public MsgBoxYNBehaviour m_InputBox;
    public UIInput m_NickNameInput;
    public UIInput m_RecommendInput;
    public MsgBoxYNBehaviour m_ErrorBox;
    public MsgBox2BtnBehaviour m_2BtnBox;
    public MsgBox2BtnBehaviour m_hubBtnBox;

    public bool m_IsOnline;
    public GameObject m_LoginBtns;
    public Transform ParentSeason1;
    public Transform ParentSeason2;
    public GameObject ParentCheatObject;

    // 임시다...
    string m_strNickName;
    string m_strRecommendName;

    /// <summary>
    /// True while the touch-screen button is up; with the two active flags it keeps Update's idle
    /// timer from running.
    /// </summary>
    bool m_bShowTouchScreen;
    /// <summary>
    /// Set by the second button of the guest confirmation box so OnClickScreen runs HubAuth even
    /// when the hub already reports logged in; it is cleared on use.
    /// </summary>
    bool forceLoginF = false;

    /// <summary>
    /// Set once a login path commits. After that, both click handlers only load the main scene, and
    /// only when IsMercuryClosed is true.
    /// </summary>
    public bool IsSendLoginMsg { get; private set; }
    public static LoginManager Instance;
    public bool IsMercuryOpened { get; set; }
    public bool IsMercuryClosed { get; set; }
    public bool IsGuestLoginConfirm { get; set; }
    public bool IsFirstLogin { get; set; }
    public bool IsGuestLogin { get; set; }
    public static bool IsRelogin { get; set; }

    public GameObject m_MovieNoticeObj;
    string playVideoFile;

    /// <summary>
    /// Makes Update call CheckGuestLogin just once after HubLoadDone becomes true.
    /// </summary>
    bool autoLoginTryF = false;

    void Awake()
    {
        Instance = this;
        Debug.Log("LoginManager");

        SingletonBehaviour<NetworkManager>.Instance.IsActivated = m_IsOnline;

        // Both fields share one validator, and it measures against the nickname field's maxChars
        // even for the recommend field.
        m_NickNameInput.validator = OnValidateName;
        m_RecommendInput.validator = OnValidateName;

        CSoundManager.Instance.Initialize();

        m_strNickName = string.Empty;
        m_strRecommendName = string.Empty;

        // 로그인 화면을 다시 올 수 있게 될 경우 HubLoadDone을 false로 하기 위해
        HubLoadDone = false;
        // On a relogin the hub counts as already loaded, so Update's automatic check can run at
        // once; the static flag is cleared so the next load starts fresh.
        if (IsRelogin)
        {
            HubLoadDone = true;
            IsRelogin = false;
        }

        // 로그인에 대한 개념은 다른 화면을 들어갈때 확실히 정의되야함.
        IsFirstLogin = PlayerPrefs.GetInt(c_SaveFirstLogin, 0) == 0;
        IsGuestLogin = PlayerPrefs.GetInt(c_SaveGuestLogin, 0) == 0;

        IsGuestLoginConfirm = false;

        playVideoFile = Application.persistentDataPath + "/SC_Trailer_JP_90.mp4";

        ParentCheatObject.SetActive(false);
    }

    /// <summary>
    /// Returns c to accept the typed character, or (char)0 to refuse it. Once the byte count
    /// reaches maxChars, it estimates the width as the character count plus half the extra bytes.
    /// With maxChars 8 and 6 chars: 10 bytes gives (10-6)/2+6 = 8, so the character is refused; 9
    /// bytes gives 3/2 = 1 by integer division, so 7, and one more character is allowed.
    /// </summary>
    char OnValidateName(string currentText, char c)
    {
        var bytes = Util.GetBytes(currentText);

        if (bytes.Length >= m_NickNameInput.maxChars)
        {
            if (((bytes.Length - currentText.Length) / 2 + currentText.Length) >= m_NickNameInput.maxChars)
                return (char)0;
        }

        return c;
    }


    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Coroutine. On the first run per profile it plays the trailer if the file exists, then shows
    /// the movie notice. The PlayVideo flag is set even when the file is missing, so the trailer is
    /// never retried. After one more frame it fills the input hints, shows the season's title
    /// branch and resets the tutorial, match and PVP managers.
    /// </summary>
    IEnumerator Start()
    {
        if (PlayerPrefs.GetInt(c_playVideo, 0) == 0)
        {
            if (File.Exists(playVideoFile))
            {
                yield return Handheld.PlayFullScreenMovie(playVideoFile, Color.black,
                    FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
                m_MovieNoticeObj.SetActive(true);
            }
            PlayerPrefs.SetInt(c_playVideo, 1);
        }
        yield return null;

        m_NickNameInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_nickname_input");
        m_RecommendInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_recommender_input");

        Singleton<OptionManager>.Instance.InitializeSound();

        eSEASON eCurrentSeason = Singleton<ResourceManager>.Instance.GetSeason();
        // Only SEASON_1 and SEASON_2 are handled; any other season leaves both title parents as
        // the scene set them.
        if (eCurrentSeason == eSEASON.SEASON_1)
        {
            ParentSeason1.gameObject.SetActive(true);
            ParentSeason2.gameObject.SetActive(false);
        }
        else if (eCurrentSeason == eSEASON.SEASON_2)
        {
            CSoundManager.Instance.PlaySound("Season2Title_Eff_0", true);
            ParentSeason1.gameObject.SetActive(false);
            ParentSeason2.gameObject.SetActive(true);
        }

        //외부에서 GooglePlayServices Setting에서 연결을 끊었을수도있어서 
        if (!SingletonBehaviour<GooglePlayManager>.Instance.getGooglePlayServiceSigned())
        {
            //자동 로그인상태이나 로그인이 비정상적으로 끊어진게 아닐수있으므로 체그
            SingletonBehaviour<GooglePlayManager>.Instance.setGooglePlayServiceConnect();
        }

        SingletonBehaviour<DRATADEXHubManager>.Instance.Init();

        // A tutorial still in progress is fully cleared, so a new session starts without it.
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) ||
            SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
        {
            //새로 게임을 시작할때
            SingletonBehaviour<TutorialManager>.Instance.AllClearTutorialSystem();
        }

        SingletonBehaviour<TutorialManager>.Instance.ClearTriggerComponent();

        Singleton<MatchManager>.Instance.InitializePlayStart();
        Singleton<CashPriceManager>.Instance.PrevPlayedMatchType = 0;

        Singleton<PVPManager>.Instance.Initialize();
        Singleton<PVPLeagueManager>.Instance.Initialize();
        Singleton<PVPArenaManager>.Instance.Initialize();
    }

    void OnEnable()
    {
        // Hiding both buttons on each enable puts the screen into the idle state that Update
        // times.
        InitBtns();

        // 로그인에 대한 개념은 다른 화면을 들어갈때 확실히 정의되야함.
        IsFirstLogin = PlayerPrefs.GetInt(c_SaveFirstLogin, 0) == 0;
        IsGuestLogin = PlayerPrefs.GetInt(c_SaveGuestLogin, 0) == 0;

        Debug.Log(string.Format("OnEnable Login {0},{1}", IsFirstLogin, IsGuestLogin));
    }

    /// <summary>
    /// Hides the login buttons and the touch-screen button; while IsSendLoginMsg is false, this is
    /// the state in which Update counts idle time.
    /// </summary>
    void InitBtns()
    {
        m_ScreenBtnObj.SetActive(false);
        m_LoginBtns.SetActive(false);
        m_bShowTouchScreen = false;
    }

    public bool HubLoadDone { get; set; }

    float m_fChkTime = 0f;

    /// <summary>
    /// Runs in three stages, each returning early or falling through: hub error handling, a single
    /// automatic login check, then the idle fallback.
    /// </summary>
    void Update()
    {
        // Hub error codes 0 and 2001 are passed over. Any other code before the hub load completes
        // opens the quit box, and the code is reset to 0 first so the box opens once per error.
        if (!HubLoadDone && SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode != 0 && SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode != 2001)
        {
            var error = SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode;
            SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode = 0;

            SingletonBehaviour<NetworkManager>.Instance.TurnOnWaitUI(false, eWaitID.NONE);
            AppBackButtonManager.Instance.OpenQuitMsgBoxByFullStrDesc(string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hive_error"), error));
            return;
        }

        if (HubLoadDone && !autoLoginTryF)
        {
            CheckGuestLogin();
            return;
        }

        // Idle stage: it runs only while no login was sent and nothing is shown; any other state
        // resets the timer.
        if (!IsSendLoginMsg && !m_LoginBtns.activeSelf && !m_ScreenBtnObj.activeSelf && !m_bShowTouchScreen)
        {
            m_fChkTime += Time.deltaTime;

            // A nonzero UserHandle means the asset data already holds an account, so the matching
            // login path is taken without a tap. IsMercuryClosed is set first so that path can
            // later load the main scene.
            if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle != 0)
            {
                IsMercuryClosed = true;
                if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
                    OnClickGuest();
                else
                    OnClickScreen();
            }

            // Three idle seconds bring up the touch-screen button, and the timer restarts from
            // zero.
            if (m_fChkTime > 3f)
            {
                m_fChkTime = 0f;
                Debug.Log(string.Format("{0},{1},{2}", m_LoginBtns.activeSelf, m_ScreenBtnObj.activeSelf, m_bShowTouchScreen));
                DisableLoginBtn();
            }
        }
        else
        {
            m_fChkTime = 0f;
        }
    }

    /// <summary>
    /// Chooses the opening UI once. A first login goes to EnableLoginBtn. A returning guest first
    /// gets a hub guest login if needed, then goes to EnableLoginBtn. A returning non-guest gets
    /// the touch-screen button.
    /// </summary>
    public void CheckGuestLogin()
    {
        autoLoginTryF = true;

        Debug.Log(string.Format("CheckGuestLogin {0},{1}", SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, IsGuestLogin), gameObject);
        if (IsFirstLogin)
        {
            EnableLoginBtn();
            return;
        }

        if (SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest || IsGuestLogin)
        {
            if (!SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin)
                SingletonBehaviour<DRATADEXHubManager>.Instance.GuestLogin(EnableLoginBtn, false);
            else
                EnableLoginBtn();
        }
        else
            DisableLoginBtn();
    }

    void StartPlayBGM()
    {
        CSoundManager.Instance.PlayLoginBGM();
    }

    void StartPlayTitleLogoSound()
    {
        CSoundManager.Instance.PlayTitleLogo();
    }

    void OnDisable()
    {
        CSoundManager.Instance.StopBGM();
    }

    /// <summary>
    /// Guest path, re-entered after each asynchronous step until it commits the login.
    /// </summary>
    public void OnClickGuest()
    {
        Debug.Log(string.Format("OnClickGuest {0},{1},{2},{3},{4},{5}", IsSendLoginMsg, IsMercuryClosed, SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin, IsFirstLogin, IsGuestLoginConfirm), gameObject);
        if (IsSendLoginMsg)
        {
            if (IsMercuryClosed)
            {
                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
            }
            return;
        }

        // GuestLoginDone calls back into this method when the hub guest login succeeds.
        if (!SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin)
        {
            SingletonBehaviour<DRATADEXHubManager>.Instance.GuestLogin(GuestLoginDone, false);
            return;
        }

        // On a first login the player must choose: the first button records the confirmation and
        // re-enters this method; the second switches to hub authentication through forceLoginF.
        if (IsFirstLogin && IsGuestLoginConfirm == false)
        {
            m_hubBtnBox.Open(SingletonBehaviour<DBManager>.Instance.GetText("login_guest_title")
                , SingletonBehaviour<DBManager>.Instance.GetText("login_guest_info")
                , SingletonBehaviour<DBManager>.Instance.GetText("login_guest_title")
                , SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title")
                , () =>
                {
                    IsGuestLoginConfirm = true;
                    DisableLoginBtn();
                    OnClickGuest();
                }
                , () =>
                {
                    forceLoginF = true;
                    OnClickScreen();
                }
                , null
                );

            // The close button is hidden so one of the two choices has to be made.
            if (m_hubBtnBox.m_CloseBtn != null)
                m_hubBtnBox.m_CloseBtn.gameObject.SetActive(false);
            return;
        }

        SingletonBehaviour<DRATADEXMercuryManager>.Instance.Init();
        SingletonBehaviour<DRATADEXOfferwallManager>.Instance.Init();
        SingletonBehaviour<C2SInAppPurchaseManager>.Instance.Init();

        Singleton<OptionManager>.Instance.Initialize();

        if (IsSendLoginMsg == false)
        {
            SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = true;

            IsSendLoginMsg = true;
            // Online, the login goes through NetworkManager and both prefs are written, with
            // GuestLogin set to 0. Offline, the main scene loads and neither pref is written.
            if (m_IsOnline)
            {
                SingletonBehaviour<NetworkManager>.Instance.InitByName(m_IdForPcTest);
                PlayerPrefs.SetInt(c_SaveFirstLogin, 1);
                PlayerPrefs.SetInt(c_SaveGuestLogin, 0);
            }
            else
            {
                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
            }
        }
    }

    /// <summary>
    /// Callback for the hub guest login. On failure, error 1402 shows a message whose confirm moves
    /// to hub authentication, 0 and 2001 show nothing, and any other code is displayed. On success
    /// it resumes OnClickGuest.
    /// </summary>
    public void GuestLoginDone()
    {
        Debug.Log("GuestLoginDone  " + SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin, gameObject);

        if (!SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin)
        {
            var error = SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode;
            SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode = 0;
            if (error == 1402)
            {
                m_ErrorBox.Open(() =>
                {
                    DisableLoginBtn();
                    OnClickScreen();
                }, "G_ui_ios_hub_error_title_1", "login_guest_not_available", "ui_button_confirm");
            }
            else if (error != 0 && error != 2001)
            {
                m_ErrorBox.OpenByFullStrDesc(() => { }, "G_ui_ios_hub_error_title_1", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hive_error"), error), "ui_button_confirm");
            }
            return;
        }

        OnClickGuest();
    }

    /// <summary>
    /// Hub-account path. It mirrors OnClickGuest, but marks the player as non-guest and writes
    /// GuestLogin as 1.
    /// </summary>
    public void OnClickScreen()
    {
        Debug.Log(string.Format("OnClickScreen {0},{1},{2},{3}", IsSendLoginMsg, IsMercuryClosed, SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin), gameObject);
        if (IsSendLoginMsg)
        {
            if (IsMercuryClosed)
            {
                SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
            }
            return;
        }

        // HubAuth's first callback re-enters this method after authentication succeeds; the
        // second, EnableLoginBtn, handles failure.
        if (forceLoginF || !SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin)
        {
            forceLoginF = false;
            SingletonBehaviour<DRATADEXHubManager>.Instance.HubAuth(() =>
            {
                DisableLoginBtn();
                OnClickScreen();
            }, EnableLoginBtn);
        }
        else
        {
            SingletonBehaviour<DRATADEXMercuryManager>.Instance.Init();
            SingletonBehaviour<DRATADEXOfferwallManager>.Instance.Init();
            SingletonBehaviour<C2SInAppPurchaseManager>.Instance.Init();

            Singleton<OptionManager>.Instance.Initialize();

            if (IsSendLoginMsg == false)
            {
                SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = false;
                IsSendLoginMsg = true;
                if (m_IsOnline)
                {
                    SingletonBehaviour<NetworkManager>.Instance.InitByName(m_IdForPcTest);
                    PlayerPrefs.SetInt(c_SaveFirstLogin, 1);
                    PlayerPrefs.SetInt(c_SaveGuestLogin, 1);
                }
                else
                {
                    SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
                }
            }
        }
    }

    /// <summary>
    /// When the hub is logged in, this shows the touch-screen button and points it at OnClickGuest.
    /// The login buttons fade in only when the hub is not logged in and the error code is 0 or
    /// 2001.
    /// </summary>
    void EnableLoginBtn()
    {
        Debug.Log(string.Format("EnableLoginBtn {0}", SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin));

        if (SingletonBehaviour<DRATADEXHubManager>.Instance.IsLoggedin)
        {
            DisableLoginBtn();
            m_ScreenBtnObj.GetComponent<UIButtonMessage>().functionName = "OnClickGuest";
        }
        else
        {
            var error = SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode;
            // Error 1402 retries the guest login with its second argument true, and the result
            // comes back to this method.
            if (error == 1402)
            {
                SingletonBehaviour<DRATADEXHubManager>.Instance.GuestLogin(EnableLoginBtn, true);
                return;
            }
            else if (error != 0 && error != 2001)
            {
                // The code is cleared so later checks do not report the same error again.
                SingletonBehaviour<DRATADEXHubManager>.Instance.HubErrorCode = 0;
                m_ErrorBox.OpenByFullStrDesc(() => { }, "error_network_1_title", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hive_error"), error), "ui_button_confirm");
                return;
            }

            m_LoginBtns.SetActive(true);
            m_LoginBtns.GetComponent<TweenAlpha>().Play(true);
            m_ScreenBtnObj.SetActive(false);
            m_bShowTouchScreen = false;
        }
    }

    void DisableLoginBtn()
    {
        m_LoginBtns.SetActive(false);
        m_ScreenBtnObj.SetActive(true);
        m_bShowTouchScreen = true;
    }

    /// <summary>
    /// Reuses the nickname field to read an ID, hiding the recommend field and clearing both hints;
    /// InputIdForPcTest, the confirm callback, restores them.
    /// </summary>
    void OpenInputBoxForInputTestID()
    {
        m_ScreenBtnObj.SetActive(false);

        m_NickNameInput.defaultText = string.Empty;
        m_RecommendInput.defaultText = string.Empty;
        m_RecommendInput.gameObject.SetActive(false);

        m_InputBox.Open(InputIdForPcTest, "Input your ID(Number only).", null, "ui_button_confirm");
        AppBackButtonManager.Instance.Waiting = true;
    }

    void InputIdForPcTest()
    {
        m_NickNameInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_nickname_input");
        m_RecommendInput.defaultText = SingletonBehaviour<DBManager>.Instance.GetText("ui_nickname_recommender_input");
        m_RecommendInput.gameObject.SetActive(true);

        // The typed ID becomes m_IdForPcTest for InitByName, then the field is cleared so the
        // nickname dialog starts empty.
        m_IdForPcTest = m_NickNameInput.text;
        m_NickNameInput.text = string.Empty;

        OnClickScreen();
    }

    /// <summary>
    /// Opens the nickname dialog, whose confirm runs SendSetNickNameMsg. Names submitted earlier
    /// are written back into labels found by child path, so a rejected attempt can be edited.
    /// </summary>
    public void OpenInputBox()
    {
        m_LoginBtns.SetActive(false);
        m_ScreenBtnObj.SetActive(false);

        m_InputBox.Open(SendSetNickNameMsg, "ui_nickname_enter");
        if (!string.IsNullOrEmpty(m_strNickName))
        {
            m_InputBox.transform.Find("NicknameInput").GetComponent<UIInput>().label.text = m_strNickName;
        }
        if (!string.IsNullOrEmpty(m_strRecommendName))
        {
            m_InputBox.transform.Find("Recommend/Input").GetComponent<UIInput>().label.text = m_strRecommendName;
        }

        AppBackButtonManager.Instance.Waiting = true;
    }

    /// <summary>
    /// Checks run in order: every character is in range, the name is not blank, and it is not
    /// prohibited. Any failure opens an error box whose confirm reopens the dialog. An empty name
    /// passes the character loop and is caught by the blank check.
    /// </summary>
    void SendSetNickNameMsg()
    {
        char c;
        for( int i = 0; i < m_NickNameInput.text.Length; i++ )
        {
            c = m_NickNameInput.text[i];

            // A character passes if it is an ASCII letter or digit or falls in one of the listed
            // numeric ranges; the first one that does not opens error 1.
            if( (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') ||
                (c >= 44032 && c <= 55215) || (c >= 192 && c <= 687)            ||
                (c >= 19968 && c <= 40895) || (c >= 12352 && c <= 12447)        ||
                (c >= 12448 && c <= 12543) || (c >= 19968 && c <= 40960)        ||
                (c >= 13312 && c <= 19904) || (c >= 131072 && c <= 173792)      ||
                (c >= 173824 && c <= 177984) || (c >= 177984 && c <= 178208)    ||
                (c >= 63744 && c <= 64256) || (c >= 19968 && c <= 40960)        ||
                (c >= 194560 && c <= 195104) || (c >= 40870 && c <= 40908)
                )
                continue;

            OpenErrorBox(1);
            return;
        }

        if( Util.IsStrNullOrEmptyOrSpace(m_NickNameInput.text) )
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_nickname_input");
            AppBackButtonManager.Instance.Waiting = true;
            return;
        }

        if (SingletonBehaviour<DBManager>.Instance.IsProhibited(m_NickNameInput.text, true, false))
        {
            OpenErrorBox(1);
            return;
        }

        SendNickNameAndRecommendMsg();
    }

    /// <summary>
    /// Copies the byte forms of the nickname and recommend texts into the message buffers and sends
    /// it. The texts are saved so OpenInputBox can show them again.
    /// </summary>
    void SendNickNameAndRecommendMsg()
    {
        var msg = new CS_SetNickName();

        var nameBytes = Util.GetBytes(m_NickNameInput.text);
        CNetConverter.ByteCopy(nameBytes, msg.nickname, nameBytes.Length);

        var recommendNameBytes = Util.GetBytes(m_RecommendInput.text);
        CNetConverter.ByteCopy(recommendNameBytes, msg.recommend, recommendNameBytes.Length);

        // 만약 실패할 경우 이전 값으로 돌리면 된다.
        m_strNickName = m_NickNameInput.text;
        m_strRecommendName = m_RecommendInput.text;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
    }

    void Cancel2BtnBox()
    {
        m_2BtnBox.gameObject.SetActive(false);
        OpenInputBox();
    }

    /// <summary>
    /// Maps results 1 to 6 to their error text keys, each box reopening the dialog on confirm. Any
    /// other value opens no box but still sets Waiting.
    /// </summary>
    public void OpenErrorBox(int result)
    {
        if (result == 1)
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error1");
        }
        else if (result == 2)
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error2");
        }
        else if (result == 3)
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error3");
        }
        else if (result == 4)
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error4");
        }
        else if (result == 5)
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error5");
        }
        else if (result == 6)
        {
            m_ErrorBox.Open(OpenInputBox, "ui_nickname_error_title", "ui_nickname_error6");
        }

        AppBackButtonManager.Instance.Waiting = true;
    }

    /// <summary>
    /// Guest hub chain: requests a UID, binds it in OnGuestAcquiredUid, and OnGuestBinded continues
    /// in OnClickScreen.
    /// </summary>
    void OnGuestLoggedin()
    {
        SingletonBehaviour<DRATADEXHubManager>.Instance.GuestAcquireUid(OnGuestAcquiredUid);
    }

    void OnGuestAcquiredUid()
    {
        Debug.Log("OnGuestAcquiredUid", gameObject);

        SingletonBehaviour<DRATADEXHubManager>.Instance.GuestBind(OnGuestBinded);
    }

    void OnGuestBinded()
    {
        Debug.Log("OnGuestBinded" + SingletonBehaviour<DRATADEXHubManager>.Instance.IsGuest, gameObject);

        OnClickScreen();
    }

}
