/// <summary>
/// Runs the tutorial's starting-team picker. Two main characters, each with three support members,
/// get their labels from DBManager on wake, and the player opens one side's info panel, plays voice
/// lines and confirms with a select button. m_nCurIndex holds the open side (0 none, 1 left, 2
/// right), and m_nEnableSelect blocks the open and back handlers while panel tweens run. Tween
/// finish callbacks re-enable input and swap each main button's UIButtonMessage target between its
/// open handler and BackBtnClick. Confirming sends CS_DefaultCard once and records the choice with
/// PlayerAssetManager and TutorialManager.
/// </summary>
public class TP_CharacterSelect : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Distance the main panels slide when a side opens; e.g. opening the left side moves the right
    /// main panel +600 on x.
    /// </summary>
    private const float c_fMoveCharPosX = 600.0f;
    /// <summary>
    /// Distance the right info panel slides left when the right side opens.
    /// </summary>
    private const float c_fMoveCharInfoPosX = 580.0f;
    /// <summary>
    /// Absolute x positions that BackBtnClick and EndMoveLeftInfo return panels to: the right info
    /// panel at 680, the left main panel at -40, and the right main panel at 40.
    /// </summary>
    private const float c_fRightInfoPosX = 680.0f;
    private const float c_fLeftPosX = -40.0f;
    private const float c_fRightPosX = 40.0f;

    // 카드 1번 캐릭터
    private const int c_nLeftCharId = 10101;
    /// <summary>
    /// Left team supports: the first two play battle sounds, and the third fills the Sub2 slot and
    /// plays a ready sound.
    /// </summary>
    private const int c_nLeftSub0Id = 10121;
    private const int c_nLeftSub1Id = 10122;
    private const int c_nLeftSub2Id = 40181;

    // 카드 2번 캐릭터
    private const int c_nRightCharId = 10201;
    /// <summary>
    /// Right team supports, used the same way as the left ones.
    /// </summary>
    private const int c_nRightSub0Id = 10202;
    private const int c_nRightSub1Id = 10226;
    private const int c_nRightSub2Id = 40282;

    /// <summary>
    /// Voice lines cycle through indices 0 to 2 and are played as 1 to 3.
    /// </summary>
    private const int c_nMaxSoundCount = 3;

    private UnityEngine.Transform m_transform;

    public UnityEngine.Transform m_ParentLeft;
    public UnityEngine.Transform m_ParentLeftInfo;
    public UnityEngine.Transform m_ParentRight;
    public UnityEngine.Transform m_ParentRightInfo;
    
    // 선택 index 0: 대기 1: 왼쪽 2: 오른쪽
    private int m_nCurIndex = 0;

    /// <summary>
    /// False while a panel tween runs; the open and back handlers return early while it is false,
    /// but sound and select buttons do not check it.
    /// </summary>
    private bool m_nEnableSelect = true;

    /// <summary>
    /// Set once the choice has been sent, so any later select click is ignored.
    /// </summary>
    private bool m_bSendDefaultCardMsg = false;

    private int m_nCurSoundIndex = 0;
    public int CurSoundIndex { 
        get { return m_nCurSoundIndex; }
        // Wraps at c_nMaxSoundCount: incrementing from 2 gives 3, which is stored as 0.
        set 
        { 
            m_nCurSoundIndex = value; 
            
            if(m_nCurSoundIndex >= c_nMaxSoundCount)
            {
                m_nCurSoundIndex = 0;
            }
        } 
    }

    #region Init
    /// <summary>
    /// Shows all four panels and fills every static label. Each named child must exist, because a
    /// missing one makes Find return null and the following access throw.
    /// </summary>
    void Awake()
    {
        m_transform = transform;

        m_ParentLeft.gameObject.SetActive(true);
        m_ParentRight.gameObject.SetActive(true);
        m_ParentLeftInfo.gameObject.SetActive(true);
        m_ParentRightInfo.gameObject.SetActive(true);

        UILabel LabelTitle = m_transform.Find("LabelName").GetComponent<UILabel>();
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_select_title");

        UILabel LabelInfo = m_ParentLeftInfo.Find("LabelInfo").GetComponent<UILabel>();
        LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_starting_member");

        LabelInfo = m_ParentRightInfo.Find("LabelInfo").GetComponent<UILabel>();
        LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_starting_member");
        
        SetStaticChildText();
        // The last argument picks the text-key group: 2 for the left supports and 3 for the right,
        // e.g. mc2_position_support1 and mc3_position_support1.
        SetStaticSubCharacterText(m_ParentLeftInfo, c_nLeftSub0Id, c_nLeftSub1Id, c_nLeftSub2Id, 2); 
        SetStaticSubCharacterText(m_ParentRightInfo, c_nRightSub0Id, c_nRightSub1Id, c_nRightSub2Id, 3); 
    }

    void SetStaticChildText()
    {
        UILabel LabelChild;

        Character LeftMainCh = SingletonBehaviour<DBManager>.Instance.GetCharacter(c_nLeftCharId);
        Character RightMainCh = SingletonBehaviour<DBManager>.Instance.GetCharacter(c_nRightCharId);

        UnityEngine.Transform MainLeft = m_ParentLeft.Find("BtnMainLeft");

        LabelChild = MainLeft.Find("LabelName").GetComponent<UILabel>();
        LabelChild.text = SingletonBehaviour<DBManager>.Instance.GetText(LeftMainCh.Ch_Name_ID_Symbol);

        LabelChild = MainLeft.Find("LabelPosition").GetComponent<UILabel>();
        LabelChild.text = SingletonBehaviour<DBManager>.Instance.GetText("mc2_position_main");

        UnityEngine.Transform BtnLeftSelect = m_ParentLeftInfo.Find("BtnLeftSelect");

        LabelChild = BtnLeftSelect.Find("LabelStart").GetComponent<UILabel>();
        LabelChild.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_start");

        UnityEngine.Transform MainRight = m_ParentRight.Find("BtnMainRight");

        LabelChild = MainRight.Find("LabelName").GetComponent<UILabel>();
        LabelChild.text = SingletonBehaviour<DBManager>.Instance.GetText(RightMainCh.Ch_Name_ID_Symbol);

        LabelChild = MainRight.Find("LabelPosition").GetComponent<UILabel>();
        LabelChild.text = SingletonBehaviour<DBManager>.Instance.GetText("mc3_position_main");

        UnityEngine.Transform BtnRightSelect = m_ParentRightInfo.Find("BtnRightSelect");

        LabelChild = BtnRightSelect.Find("LabelStart").GetComponent<UILabel>();
        LabelChild.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_start");
    }

    /// <summary>
    /// Fills the Sub0, Sub1 and Sub2 slots in order with a name, a position label and a thumbnail.
    /// </summary>
    void SetStaticSubCharacterText(UnityEngine.Transform Parent, int Sub0Id, int Sub1Id, int Sub2Id, int TextIdx)
    {
        Character Sub0Ch;
        
        UnityEngine.Transform Sub0 = Parent.Find("Sub0");
        Sub0Ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Sub0Id);
        Sub0.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(Sub0Ch.Ch_Name_ID_Symbol);
        Sub0.Find("LabelPos").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("mc{0}_position_support1", TextIdx));
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(Sub0.Find("Texture").GetComponent<UISprite>(), Sub0Ch);

        UnityEngine.Transform Sub1 = Parent.Find("Sub1");
        Sub0Ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Sub1Id);
        Sub1.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(Sub0Ch.Ch_Name_ID_Symbol);
        Sub1.Find("LabelPos").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("mc{0}_position_support2", TextIdx));
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(Sub1.Find("Texture").GetComponent<UISprite>(), Sub0Ch);

        UnityEngine.Transform Sub2 = Parent.Find("Sub2");
        Sub0Ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(Sub2Id);
        Sub2.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(Sub0Ch.Ch_Name_ID_Symbol);
        Sub2.Find("LabelPos").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("mc{0}_position_support3", TextIdx));
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(Sub2.Find("Texture").GetComponent<UISprite>(), Sub0Ch);

        // Sub0Ch is reused for each slot, so by this point it holds the Sub2 character, and the
        // skill name and description come from that character's main skill.
        Skill SubSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(Sub0Ch.Skill_Main_ID);

        UILabel LabelInfo = Sub2.Find("LabelInfo").GetComponent<UILabel>();
        LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText(SubSkill.Sk_na_id_Symbol);

        UILabel LabelEffect = Sub2.Find("LabelEff").GetComponent<UILabel>();
        LabelEffect.text = SubSkill.GetDescStr();
    }
    #endregion
    
    /// <summary>
    /// Opens the left side: only the right main panel slides 600 to the right, and EndRightMove
    /// then brings in the left info panel. Play followed by Reset restarts the tween from its
    /// beginning with the from and to values set just above.
    /// </summary>
    void MainLeftBtnClick(UnityEngine.GameObject BtnObject)
    {
        if(false == m_nEnableSelect)
        {
            return;
        }

        // Set before the tween ends so the finish callback knows which side was opened.
        m_nCurIndex = 1;
        
        // 오른쪽으로 움직임
        TweenPosition RightPosTw = m_ParentRight.GetComponent<TweenPosition>();
        
        RightPosTw.from = RightPosTw.transform.localPosition;
        RightPosTw.to = RightPosTw.transform.localPosition + UnityEngine.Vector3.right * c_fMoveCharPosX;

        RightPosTw.Play(true);
        RightPosTw.Reset();

        RightPosTw.onFinished = EndRightMove;
        m_nEnableSelect = false;
    }
    
    /// <summary>
    /// Opens the right side: both main panels slide 600 left and the right info panel slides 580
    /// left. Only the info tween's finish callback re-enables input.
    /// </summary>
    void MainRightBtnClick()
    {
        if (false == m_nEnableSelect)
        {
            return;
        }

        m_nCurIndex = 2;  

        // 왼쪽으로 움직임
        TweenPosition LeftPosTw = m_ParentLeft.GetComponent<TweenPosition>();

        LeftPosTw.from = LeftPosTw.transform.localPosition;
        LeftPosTw.to = LeftPosTw.transform.localPosition + UnityEngine.Vector3.left * c_fMoveCharPosX;

        LeftPosTw.Play(true);
        LeftPosTw.Reset();

        TweenPosition RightPosTw = m_ParentRight.GetComponent<TweenPosition>();

        RightPosTw.from = RightPosTw.transform.localPosition;
        RightPosTw.to = RightPosTw.transform.localPosition + UnityEngine.Vector3.left * c_fMoveCharPosX;

        RightPosTw.Play(true);
        RightPosTw.Reset();

        TweenPosition RightInfoPosTw = m_ParentRightInfo.GetComponent<TweenPosition>();

        RightInfoPosTw.from = RightInfoPosTw.transform.localPosition;
        RightInfoPosTw.to = RightInfoPosTw.transform.localPosition + UnityEngine.Vector3.left * c_fMoveCharInfoPosX;

        RightInfoPosTw.Play(true);
        RightInfoPosTw.Reset();
        RightInfoPosTw.onFinished = EndMoveRightInfo;
        m_nEnableSelect = false;
    }

    /// <summary>
    /// Runs when the right info tween ends; a factor of 1 or more means it ran forward to
    /// completion. With index 0, after a back, the right button goes back to opening the side with
    /// a check icon. Otherwise it becomes a back button with its arrow icon rotated 270 degrees.
    /// </summary>
    void EndMoveRightInfo(UITweener tween)
    {
        if(tween.tweenFactor >= 1.0f)
        {
            m_nEnableSelect = true;

            UnityEngine.Transform BtnMainRight = m_ParentRight.Find("BtnMainRight");

            if (0 == m_nCurIndex)
            {
                m_ParentRight.Find("BtnMainRight").GetComponent<UIButtonMessage>().functionName = "MainRightBtnClick";
                BtnMainRight.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_check_white";
                BtnMainRight.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            }
            else
            {
                m_ParentRight.Find("BtnMainRight").GetComponent<UIButtonMessage>().functionName = "BackBtnClick";
                BtnMainRight.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_down_white";
                BtnMainRight.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 270.0f);
            }
        }
    }

    /// <summary>
    /// Closes whichever side is open. For the left side the info tween plays in reverse; for the
    /// right side the three right-open panels tween back to their rest positions. The index then
    /// resets to 0, and input stays off until a finish callback turns it back on.
    /// </summary>
    void BackBtnClick()
    {
        if (false == m_nEnableSelect)
        {
            return;
        }

        if (1 == m_nCurIndex)
        {
            MoveLeftInfo(false);
        }
        else if (2 == m_nCurIndex)
        {
            TweenPosition LeftPosTw = m_ParentLeft.GetComponent<TweenPosition>();

            LeftPosTw.from = LeftPosTw.transform.localPosition;
            // The targets are absolute, so the left main panel returns to x = -40 wherever it
            // currently is.
            LeftPosTw.to = UnityEngine.Vector3.right * c_fLeftPosX;

            LeftPosTw.Play(true);
            LeftPosTw.Reset();

            TweenPosition RightPosTw = m_ParentRight.GetComponent<TweenPosition>();

            RightPosTw.from = RightPosTw.transform.localPosition;
            RightPosTw.to = UnityEngine.Vector3.right * c_fRightPosX;

            RightPosTw.Play(true);
            RightPosTw.Reset();

            TweenPosition RightInfoPosTw = m_ParentRightInfo.GetComponent<TweenPosition>();

            RightInfoPosTw.from = RightInfoPosTw.transform.localPosition;
            RightInfoPosTw.to = UnityEngine.Vector3.right * c_fRightInfoPosX;

            RightInfoPosTw.Play(true);
            RightInfoPosTw.Reset();
            RightInfoPosTw.onFinished = EndMoveRightInfo;
        }

        m_nCurIndex = 0;
        m_nEnableSelect = false;
    }

    /// <summary>
    /// Runs when the right main panel's tween ends. After a left open (index 1) it slides in the
    /// left info panel and turns the left main button into a back button. When the panel returns
    /// after a left close, the index is 0 and only input is re-enabled.
    /// </summary>
    void EndRightMove(UITweener tween)
    {
        if(tween.tweenFactor >= 1.0f)
        {
            m_nEnableSelect = true;

            if (1 == m_nCurIndex)
            {
                MoveLeftInfo(true);
                
                m_ParentLeft.Find("BtnMainLeft").GetComponent<UIButtonMessage>().functionName = "BackBtnClick";

                UnityEngine.Transform BtnMainLeft = m_ParentLeft.Find("BtnMainLeft");
                BtnMainLeft.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_down_white";
                BtnMainLeft.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 270.0f);
            }
        }
    }

    /// <summary>
    /// Plays the left info panel's preset tween forward to open or backward to close, with
    /// EndMoveLeftInfo as its finish callback.
    /// </summary>
    void MoveLeftInfo(bool bForward)
    {
        TweenPosition LeftInfoPosTw = m_ParentLeftInfo.GetComponent<TweenPosition>();

        LeftInfoPosTw.Play(bForward);
        LeftInfoPosTw.Reset();

        LeftInfoPosTw.onFinished = EndMoveLeftInfo;
    }

    /// <summary>
    /// Acts only when the reverse play reaches factor 0. It drops the callback, restores the left
    /// button's open handler and check icon, and sends the right main panel back to x = 40.
    /// </summary>
    void EndMoveLeftInfo(UITweener tween)
    {
        if(tween.tweenFactor <= 0.0f)
        {
            tween.onFinished = null;

            m_ParentLeft.Find("BtnMainLeft").GetComponent<UIButtonMessage>().functionName = "MainLeftBtnClick";

            UnityEngine.Transform BtnMainLeft = m_ParentLeft.Find("BtnMainLeft");
            BtnMainLeft.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_check_white";
            BtnMainLeft.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            
            TweenPosition RightPosTw = m_ParentRight.GetComponent<TweenPosition>();

            RightPosTw.from = RightPosTw.transform.localPosition;
            RightPosTw.to = UnityEngine.Vector3.right * c_fRightPosX;
            // Enabling the tween and calling Reset restart it from the current position. Its
            // onFinished is still EndRightMove from the left open, which re-enables input once the
            // panel arrives.
            RightPosTw.enabled = true;

            RightPosTw.Reset();
        }
    }

    /// <summary>
    /// Sends m_nCurIndex as the choice: 1 for the left team, 2 for the right; with no team picked
    /// (0) nothing is sent. The same value is stored as DefaultCard before TutorialManager and the
    /// server are told.
    /// </summary>
    void RightSelectBtnClick()
    {
        if(m_bSendDefaultCardMsg || 0 == m_nCurIndex)
        {
            return;
        }

        UnityEngine.Debug.Log(m_nCurIndex);

        CS_DefaultCard DefaultCardMsg = new CS_DefaultCard();
        DefaultCardMsg.index = m_nCurIndex;
        // The index fits in a byte as 1 or 2; TutorialAtlasList reads 2 as the right team.
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)DefaultCardMsg.index;
        SingletonBehaviour<TutorialManager>.Instance.SetDefaultCard();

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(DefaultCardMsg);
        // Set only after the message is queued, so a second click on either select button does
        // nothing.
        m_bSendDefaultCardMsg = true;
    }

    /// <summary>
    /// Works the same way as RightSelectBtnClick: the side sent comes from m_nCurIndex, not from
    /// which select button was pressed.
    /// </summary>
    void LeftSelectBtnClick()
    {
        if (m_bSendDefaultCardMsg || 0 == m_nCurIndex)
        {
            return;
        }

        UnityEngine.Debug.Log(m_nCurIndex);

        CS_DefaultCard DefaultCardMsg = new CS_DefaultCard();
        DefaultCardMsg.index = m_nCurIndex;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)DefaultCardMsg.index;
        SingletonBehaviour<TutorialManager>.Instance.SetDefaultCard();

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(DefaultCardMsg);
        m_bSendDefaultCardMsg = true;
    }

    #region 캐릭터 음성
    void LeftSndBtnClick()
    {
        CSoundManager.Instance.PlayCharBattleSound(c_nLeftCharId, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void RightSndBtnClick()
    {
        CSoundManager.Instance.PlayCharBattleSound(c_nRightCharId, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void LeftSound0BtnClick()
    {
        CSoundManager.Instance.PlayCharBattleSound(c_nLeftSub0Id, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void LeftSound1BtnClick()
    {
        CSoundManager.Instance.PlayCharBattleSound(c_nLeftSub1Id, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void LeftSound2BtnClick()
    {
        // The third support of each team plays a ready sound instead of a battle sound.
        CSoundManager.Instance.PlayCharReadySound(c_nLeftSub2Id, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void RightSound0BtnClick()
    {
        CSoundManager.Instance.PlayCharBattleSound(c_nRightSub0Id, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void RightSound1BtnClick()
    {
        CSoundManager.Instance.PlayCharBattleSound(c_nRightSub1Id, CurSoundIndex + 1);
        CurSoundIndex++;
    }

    void RightSound2BtnClick()
    {
        CSoundManager.Instance.PlayCharReadySound(c_nRightSub2Id, CurSoundIndex + 1);
        CurSoundIndex++;
    }
    #endregion
}
