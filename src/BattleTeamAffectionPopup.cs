/*
 * Runs a post-battle popup where a card and the player's character trade lines.
 * SetTeamAffectionPopup loads the event and card, fills three answer buttons and hides them until
 * the card's slide-in tween ends. SendTeamAffectionResult, given the chosen button, locks all
 * buttons and swaps the speech bubbles. OnRecv_SC_LoveResult either closes with an error notice or
 * adds the earned points locally and plays a success or fail effect. That effect calls
 * NumPointCallBack to fly the point label and EndFunc to draw the heart gauges and show any
 * reward, and the popup is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class BattleTeamAffectionPopup : MonoBehaviour
{
    /// <summary>
    /// Cap shown as the denominator of the heart count, and the love level at which the max reward
    /// appears.
    /// </summary>
    const int c_MaxLove = 30;

    public Transform ParentTeamAffectionCard;
    public UILabel LabelCardSpeech;
    public UITexture TexCard;
    public UISprite SprCardBg;

    public Transform ParentTeamAffectionUser;
    public UILabel LabelUserSpeech;
    public UITexture TexCardMain;

    public GameObject SpeechBubbleCard;
    public GameObject SpeechBubbleUser;

    public TeamAffectionEffect m_TaEffect;
    //		Start,	Yes,	Soso,	No
    // Zero		0,		1,		2,		4
    // One		1,		1,		2,		4
    // Two		2,		1,		2,		4
    // Three	3,		1,		2,		4

    const int Select0 = 1;
    /// <summary>
    /// With Select0, these give the 1, 2 and 4 values passed to the three buttons, matching the
    /// Yes, Soso and No columns of the table above.
    /// </summary>
    const int Select1 = 2;
    const int Select2 = 4;

    public Transform ParentResult;
    public UILabel LabelResultEffect;
    public UILabel LabelResultPoint;

    /// <summary>
    /// Points from the latest result; NumPointCallBack reads it to pick the success or fail label.
    /// </summary>
    private int m_nTeamAffectionPoint = 0;

    /// <summary>
    /// Ch_Number of the event card, used to find the card and as the key of its affection record.
    /// </summary>
    private int TeamAffectionCardId = 0;

    private int TeamAffectionId = 0; // 팀내 애정도 아이디

    public CBattleTeamAffectionBtn[] arBtns = new CBattleTeamAffectionBtn[3];
    //					0		1		2
    float[] arPosY = { -95f, -40f, 30f };

    public UILabel LabelSuccess;
    public UILabel LabelFail;
    /// <summary>
    /// Set by NumPointCallBack to whichever of the success or fail labels is used, and moved again
    /// by EndMoveOut.
    /// </summary>
    private UILabel LabelPoint = null;

    public Transform ParentMaxLoveReward;

    private Card TaEventCardInfo = null;
    private TaEvent TaEventData = null;

    /// <summary>
    /// Stored server reply; EndFunc reads its earn_point after the effect finishes.
    /// </summary>
    private SC_LoveResult m_LoveResult = null;

    void OnEnable()
    {
        // Registering with the back-button manager routes the back key to AppBackButtonClick,
        // which does nothing, so back cannot close the popup.
        AppBackButtonManager.Instance.AddObject(this);
        LabelSuccess.gameObject.SetActive(false);
        LabelFail.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);

        // On close, the team affection data is reset and the clear popup's shown items are reset,
        // with PVP league getting its own reset call.
        PlayerAssetManager.Instance.InitTeamAffection();

        AppBackButtonManager.Instance.Waiting = false;

        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.LEAGUE)
            PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>().SetPVPLeagueShowedItem();
        else
            PopupPanelManager.Instance.TransformClear.GetComponent<BattleClearPopup>().InitShowedItem();
    }

    void Start()
    {
        // The slide-in tweens are enabled through a coroutine one frame after Start, not in Start
        // itself.
        StartCoroutine(EnableTweenPosition());

        ParentMaxLoveReward.gameObject.SetActive(false);
    }

    IEnumerator EnableTweenPosition()
    {
        yield return null;
        ParentTeamAffectionCard.GetComponent<TweenPosition>().enabled = true;
        ParentTeamAffectionUser.GetComponent<TweenPosition>().enabled = true;
    }


    public void SetTeamAffectionPopup(int CardId, int _TeamAffectionId)
    {
        TeamAffectionCardId = CardId;
        TeamAffectionId = _TeamAffectionId;
        TaEventData = SingletonBehaviour<DBManager>.Instance.GetTaEvent(TeamAffectionId);
        // If either the event data or the card cannot be found, the popup deactivates and returns
        // before any UI is filled.
        if (TaEventData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        TaEventCardInfo = GetTeamEventCardInfo(CardId);
        if (TaEventCardInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }

        SetTeamAffectionCard();
        SetTeamAffectionUser();

        // Each button gets the character id, its Select value, its index, answer text formatted
        // with the gender number as the first argument, and this popup twice.
        arBtns[0].SetTeamAffectionBtn(TaEventCardInfo.data.CharInfo.Ch_ID, Select0, 0, string.Format(TaEventData.Ta_A1_TextId, (int)TaEventCardInfo.data.CharInfo.Ch_Gender), this, this);
        arBtns[1].SetTeamAffectionBtn(TaEventCardInfo.data.CharInfo.Ch_ID, Select1, 1, string.Format(TaEventData.Ta_A2_TextId, (int)TaEventCardInfo.data.CharInfo.Ch_Gender), this, this);
        arBtns[2].SetTeamAffectionBtn(TaEventCardInfo.data.CharInfo.Ch_ID, Select2, 2, string.Format(TaEventData.Ta_A3_TextId, (int)TaEventCardInfo.data.CharInfo.Ch_Gender), this, this);

        // Buttons stay hidden until EnableBtns shows them after the card's tween.
        for (int i = 0; i < arBtns.Length; i++)
            arBtns[i].gameObject.SetActive(false);
    }

    void SetTeamAffectionCard()
    {
        string CsName = Singleton<ResourceManager>.Instance.GetCardImageCSName(TaEventCardInfo.data);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCard.gameObject, CsName, typeof(UITexture), eASSETSHADER.NONE);
        SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(TaEventCardInfo.data.CharInfo.Ch_Element, TaEventCardInfo.data.CharInfo.Ch_Value);

        // TA_Q_TextId = 카드의 팀내 애정도 도발 메세지(미션타이틀과 뉴잉글랜드만 남가있는 상태)
        LabelCardSpeech.text = SingletonBehaviour<DBManager>.Instance.GetText(GetCardSpeech());

        ParentTeamAffectionCard.Find("PanelTexCard").Find("SprCardBlack").gameObject.SetActive(false);

        // When the card's slide-in ends, EndTwPosCard shows the card bubble and starts revealing
        // the buttons.
        ParentTeamAffectionCard.GetComponent<TweenPosition>().onFinished = EndTwPosCard;
    }

    string GetCardSpeech()
    {
        // %1 : 팀내 애정도 도발은 카드 특성별로 나뉘어 지기 떄문에 배틀카드정보 쿼리를 도발문자열 툴(사람들)에서 정보 가공을 해줌(%1)
        // %2 : 성별
        return string.Format(TaEventData.Ta_Q_TextId, TaEventCardInfo.data.CharInfo.Ch_Taq, (int)TaEventCardInfo.data.CharInfo.Ch_Gender);
    }

    void SetTeamAffectionUser()
    {
        // A DefaultCard of 1 picks one face texture; any other value picks the other.
        string CsName = PlayerAssetManager.Instance.AssetInfo.DefaultCard == 1 ? "mc2_illust_face1" : "mc3_illust_face1";
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCardMain.gameObject, CsName, typeof(UITexture), eASSETSHADER.NONE);

        // The user portrait starts darkened while the card, undarkened above, speaks first.
        ParentTeamAffectionUser.Find("PanelTexCard").Find("SprCardBlack").gameObject.SetActive(true);
    }

    void EndTwPosCard(UITweener tween)
    {
        SpeechBubbleCard.SetActive(true);
        StartCoroutine(EnableBtns());
    }

    IEnumerator EnableBtns()
    {
        // Buttons appear 0.5 s after the bubble, then 0.2 s apart, so at 0.5, 0.7 and 0.9 s.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < arBtns.Length; i++)
        {
            arBtns[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void SendTeamAffectionResult(CBattleTeamAffectionBtn SelectBtn, int SelectIndex)
    {
        // Every button's UIButtonMessage is disabled so no second pick is possible; only the
        // chosen button gets the blinking switch, whose end calls EndPanelSwitch.
        foreach (CBattleTeamAffectionBtn CurBtn in arBtns)
        {
            CurBtn.GetComponent<UIButtonMessage>().enabled = false;
            if (SelectBtn == CurBtn)
            {
                CPanelSwitchOnOffAlpha aPanelSwitch =
                    CurBtn.gameObject.AddComponent<CPanelSwitchOnOffAlpha>();
                aPanelSwitch.SetSwitchOnOff(0f, 6, 5f, 0.08f, EndPanelSwitch);
            }
        }
        LabelUserSpeech.text = SelectBtn.LabelTalk.text;

        // The card bubble shrinks to zero over 0.2 s, and its end opens the user bubble in
        // EndTwScaleZero.
        TweenScale TwScale = TweenScale.Begin(SpeechBubbleCard, 0.2f, Vector3.zero);
        TwScale.onFinished = EndTwScaleZero;

        // 카드 100%, 90%, 80% 의 공통 액션
        // 공통 = (미니 좌측 이동, 조각 회색처리, 유저 메시지 오픈, 카드 메시지 클로즈)
        Vector3 TargetposCard = ParentTeamAffectionCard.localPosition + (Vector3.left * 10f);
        // The card panel is nudged 10 units left and darkened, handing the turn to the user.
        TweenPosition TwPosCard = TweenPosition.Begin(ParentTeamAffectionCard.gameObject, 0.1f, TargetposCard);
        ParentTeamAffectionCard.Find("PanelTexCard").Find("SprCardBlack").gameObject.SetActive(true);
    }

    void EndPanelSwitch()
    {
        for (int i = 0; i < arBtns.Length; i++)
        {
            // Buttons tween back out by playing their tweens in reverse, staggered by index:
            // delays of 0, 0.1 and 0.2 s.
            TweenPosition TwPos = arBtns[i].GetComponent<TweenPosition>();
            TwPos.delay = i * 0.1f;
            TwPos.Play(false);

            TweenAlphaGroup TwAlphGrp = arBtns[i].GetComponent<TweenAlphaGroup>();
            TwAlphGrp.delay = i * 0.1f;
            TwAlphGrp.Play(false);
        }
    }

    void EndTwScaleZero(UITweener tween)
    {
        SpeechBubbleUser.SetActive(true);

        // Mirrors the card's step: the user panel is nudged 10 units left and undarkened as the
        // user speaks.
        Vector3 TargetposUser = ParentTeamAffectionUser.localPosition + (Vector3.left * 10f);
        TweenPosition TwPosUser = TweenPosition.Begin(ParentTeamAffectionUser.gameObject, 0.1f, TargetposUser);

        ParentTeamAffectionUser.Find("PanelTexCard").Find("SprCardBlack").gameObject.SetActive(false);
    }

    void OnRecv_SC_LoveResult(SC_LoveResult msg)
    {
        m_LoveResult = msg;

        // An error_code of 1 closes the popup with a notice; any other code is handled as a
        // result.
        if (m_LoveResult.error_code == 1)
        {
            this.gameObject.SetActive(false);
            PopupPanelManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_battleresult_love_error");
        }
        else
        {
            UpdateTeamAffectionInfo();
            ShowTeamAffectionEffect();
        }
    }

    void UpdateTeamAffectionInfo()
    {
        Debug.Log("UpdateTeamAffectionInfo");

        BasicTeamAffection TeamAffection = PlayerAssetManager.Instance.GetBasicTeamAffection(TeamAffectionCardId);
        if (TeamAffection != null)
        {
            // Earned points are added to the existing record, or a new record keyed by card_tid is
            // made with them.
            TeamAffection.love += m_LoveResult.earn_point;
        }
        else
        {
            TeamAffection = new BasicTeamAffection(TeamAffectionCardId, (int)m_LoveResult.earn_point);
            PlayerAssetManager.Instance.m_TeamAffectionList.Add(TeamAffection.card_tid, TeamAffection);
        }
    }

    void ShowTeamAffectionEffect()
    {
        SetTeamAffectionPoint(m_LoveResult.earn_point);

        if (m_LoveResult.earn_point > 0)
        {
            // earn_point above 1 plays the triple success effect, exactly 1 the single one, and 0
            // or less the fail effect; for example 2 plays the triple success effect.
            if (m_LoveResult.earn_point > 1)
                m_TaEffect.StartSuccess3Effect(NumPointCallBack, EndFunc);
            else
                m_TaEffect.StartSuccessEffect(NumPointCallBack, EndFunc);
        }
        else
            m_TaEffect.StartFailEffect(NumPointCallBack, EndFunc); 
    }

    /// <summary>
    /// Returns the first of the user's cards with the matching Ch_Number that is not a help card,
    /// or null if there is none.
    /// </summary>
    Card GetTeamEventCardInfo(int nNumberCardId)
    {
        foreach (Card CurCard in Singleton<BattleInfo>.Instance.UserPlayer.m_CardList)
        {
            if (CurCard.data.CharInfo.Ch_Number == nNumberCardId)
            {
                if (CurCard.eHelpCard == eHELPCARD.NOTHING)
                    return CurCard;
            }
        }
        return null;
    }

    void EndFunc()
    {
        ParentResult.gameObject.SetActive(true);

        Transform ResultHeart = ParentResult.Find("Heart");
        BasicTeamAffection TeamAffection = PlayerAssetManager.Instance.GetBasicTeamAffection(TeamAffectionCardId);
        if (TeamAffection != null)
        {
            Skill TeamEnableSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(961);
            // Love is cut to an int for the text and the gauges.
            int NowHeartCount = (int)TeamAffection.love;
            LabelResultEffect.text = TeamEnableSkill.GetDescStr(1, NowHeartCount);

            // 카드 팀내 애정도 하트갯수 / 스킬정보에서의 애정도 최대갯수 30 으로 애정도 최대 갯수는 될수 있으면 쿼리를 거친 방법을 사용
            LabelResultPoint.text = string.Format("[FF3482]{0}[-] / {1}", NowHeartCount, c_MaxLove);

            float TotalHeart = NowHeartCount;
            // Three gauges of 10 hearts each, gauge i getting (love − 10i) × 0.1; love 23 gives
            // 2.3, 1.3 and 0.3, and love 8 keeps only the first gauge active, at 0.8.
            for (int i = 0; i < 3; i++)
            {
                UISprite SprCurGauge = ResultHeart.Find("Enable" + i).GetComponent<UISprite>();
                float fAmount = TotalHeart - (i * 10f);

                if (fAmount > 0f)
                {
                    SprCurGauge.gameObject.SetActive(true);
                    float fCurRatio = (fAmount * 0.1f);
                    SprCurGauge.fillAmount = fCurRatio;
                }
                else
                    SprCurGauge.gameObject.SetActive(false);
            }
        }

        if (m_LoveResult.earn_point > 0)
        {
            CSoundManager.Instance.PlaySound("snd_love_success_part3", true);
        }

        // The reward panel shows once love is at 30 or more.
        if (TeamAffection.love >= c_MaxLove)
        {
            // 보상 표시, Txtcrowed_CardClearPopup_1 프로필 해금이 보상으로 나감
            ShowMaxLoveReward();
        }

        // The popup destroys itself 2 seconds after the results appear.
        StartCoroutine(CloseCoroutine());
    }

    void ShowMaxLoveReward()
    {
        ParentMaxLoveReward.gameObject.SetActive(true);
    }

    IEnumerator CloseCoroutine()
    {
        yield return new WaitForSeconds(2f);

        Destroy(this.gameObject);
    }

    // 앱 백버튼으로 종료하지 못하도록 처리 한다.
    public void AppBackButtonClick()
    { }

    public void SetTeamAffectionPoint(int nPoint)
    {
        if (nPoint > 0)
        {
            // Positive points show as "+n" on the success label; zero or negative go to the fail
            // label as the plain number.
            LabelSuccess.text = "+" + nPoint;
        }
        else
        {
            LabelFail.text = nPoint.ToString();
        }

        m_nTeamAffectionPoint = nPoint;
    }

    void NumPointCallBack()
    {
        if (m_nTeamAffectionPoint > 0)
        {
            LabelPoint = LabelSuccess;
            CSoundManager.Instance.PlaySound("snd_love_success_part2", true);
        }
        else
            LabelPoint = LabelFail;

        LabelPoint.gameObject.SetActive(true);

        // The label moves to the middle height (-40) over 0.4 s; EndMoveCenter then waits 0.5 s
        // and sends it to 30 while fading out.
        TweenPosition TwPos = TweenPosition.Begin(LabelPoint.gameObject, 0.4f, new Vector3(0f, arPosY[1], -2f));
        TwPos.method = UITweener.Method.EaseInOut;
        TwPos.onFinished = EndMoveCenter;

        LabelPoint.GetComponent<TweenAlpha>().Play(true);
        LabelPoint.GetComponent<TweenAlpha>().Reset();
    }

    void EndMoveCenter(UITweener tween)
    {
        StartCoroutine(EndMoveOut());
    }

    IEnumerator EndMoveOut()
    {
        yield return new WaitForSeconds(0.5f);

        TweenPosition TwPos = TweenPosition.Begin(LabelPoint.gameObject, 0.4f, new Vector3(0f, arPosY[2], -2f));
        TwPos.method = UITweener.Method.EaseInOut;
        // The name binds to the empty EndMoveOut overload that takes a UITweener, so the sequence
        // stops here.
        TwPos.onFinished = EndMoveOut;

        LabelPoint.GetComponent<TweenAlpha>().Play(false);
        LabelPoint.GetComponent<TweenAlpha>().Reset();
    }

    void EndMoveOut(UITweener tween)
    { }

}
