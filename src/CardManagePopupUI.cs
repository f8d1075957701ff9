/*
 * A popup for one card that slides and fades in. It shows the card cell at the LV category, four
 * stat displays, the name, a favourite toggle, a specialize point notice and a main button whose
 * label and action come from the caller. Close either animates out or hides at once, and can
 * invoke the caller's close callback. The favourite toggle is a request and reply: it registers
 * for SC_CARD_LOCK and sends CS_CardLock, and on success flips the flag and refreshes this popup,
 * the bound list cell and CardManageMain. While enabled, the popup is registered with the back
 * button manager.
 */
using UnityEngine;
using System;

public class CardManagePopupUI : MonoBehaviour
{
    public GameObject m_ScreenCoverObj;
    public GameObject m_BgObj;
    public GameObject m_BoxObj;
    public UIButton m_MainBtn;
    public CardListUIContent m_CardContent;
    public BasicStatDisplayBehaviour m_POWDisplayer;
    public BasicStatDisplayBehaviour m_TECDisplayer;
    public BasicStatDisplayBehaviour m_PHYDisplayer;
    public BasicStatDisplayBehaviour m_SPDDisplayer;
    public UILabel m_NameLabel;
    public UILabel m_MainBtnLabel;
    public UISprite m_FavoriteBtnSpr;
    public GameObject m_NoticeSpecializePointObj;
    public CardListUI m_CardListUI;
    public UILabel m_InformBtnLabel;
    public UILabel m_CancelBtnLabel;

    /// <summary>
    /// Positions that ResetPos(true) uses for the background and the box; ResetPos(false) uses the
    /// origin.
    /// </summary>
    public Vector3 m_BgPosAtCoverCardList = new Vector3(0, 0, 0);
    public Vector3 m_BoxPosAtCoverCardList = new Vector3(0, 0, 0);

    public bool CoverCardListMode { get; private set; }
    public bool IsOpened { get; private set; }

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
        // Deregistering here means a favourite reply that arrives after the popup is disabled is
        // not handled.
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
    }

    void Start()
    {
        m_InformBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_info");
        m_CancelBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel");
    }

    private bool m_IsInit = false;
    private Vector3 m_CardContentOriginPos;
    private InvenCard m_CardInfo = null;
    private Action m_OnCloseFunc = null;

    /// <summary>
    /// Also copies the box position into the slide tween's "to", so the open animation ends where
    /// the chosen mode places it.
    /// </summary>
    public void ResetPos(bool bCoverCardListMode = false)
    {
        m_BgObj.transform.localPosition = (bCoverCardListMode ? m_BgPosAtCoverCardList : new Vector3(0, 0, 0));
        m_BoxObj.transform.localPosition = (bCoverCardListMode ? m_BoxPosAtCoverCardList : new Vector3(0, 0, 0));

        m_BoxObj.GetComponent<TweenPosition>().to = m_BoxObj.transform.localPosition;

        this.CoverCardListMode = bCoverCardListMode;
    }

    /// <summary>
    /// Runs its body only on the first Open, so the button labels are set even when Open comes
    /// before Start. It also records the card cell's original position before Open moves it for
    /// managers.
    /// </summary>
    void Init()
    {
        if (!m_IsInit)
        {
            m_InformBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_info");
            m_CancelBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel");
            m_CardContentOriginPos = m_CardContent.transform.localPosition;
            m_IsInit = true;
        }
    }

    public void Open(InvenCard card, string mainBtnStr, Action onClickMainBtnFunc, bool isMainBtnEnable = true, Action onCloseFunc = null)
    {
        Init();

        // A null card opens nothing; Init has still run.
        if (card == null)
            return;

        IsOpened = true;
        // The cover blocks input until the slide tween finishes, and the onFinished handler then
        // hides it.
        m_ScreenCoverObj.SetActive(true);

        TweenAlpha tweenAlpha = m_BgObj.GetComponent<TweenAlpha>();
        tweenAlpha.alpha = tweenAlpha.from;
        tweenAlpha.Play(true);
        tweenAlpha.Reset();

        TweenPosition tweenPos = m_BoxObj.GetComponent<TweenPosition>();
        tweenPos.onFinished = delegate (UITweener tw) {
            m_ScreenCoverObj.SetActive(false);
        };

        // The slide starts at the target's y, so the box moves only along x and z from the tween's
        // from value.
        tweenPos.from.y = tweenPos.to.y;
        tweenPos.position = tweenPos.from;
        tweenPos.Play(true);
        tweenPos.Reset();

        CSoundManager.Instance.PlaySound("snd_info_open", true);

        m_CardInfo = card;

        m_CardContent.CardInfo = card;
        m_CardContent.PrintCategory(CardListUI.eSortCategory.LV);

        m_POWDisplayer.Display(card.POW, card.POWPlusCnt, card, NumValCalculator.CalcPOW, card.IncPOWByOutside);
        m_TECDisplayer.Display(card.TEC, card.TECPlusCnt, card, NumValCalculator.CalcTEC, card.IncTECByOutside);
        m_PHYDisplayer.Display(card.PHY, card.PHYPlusCnt, card, NumValCalculator.CalcPHY, card.IncPHYByOutside);
        m_SPDDisplayer.Display(card.SPD, card.SPDPlusCnt, card, NumValCalculator.CalcSPD, card.IncSPDByOutside);

        // Stat rows are hidden for a manager position, and the card cell is centred on x = 0 in
        // their place.
        m_POWDisplayer.transform.parent.gameObject.SetActive(!card.CharInfo.Ch_Position.IsManager());

        m_CardContent.transform.localPosition = card.CharInfo.Ch_Position.IsManager()
           ? new Vector3(0, m_CardContentOriginPos.y, m_CardContentOriginPos.z)
           : m_CardContentOriginPos;

        RefreshFavoriteBtnSpr();

        m_NameLabel.text = card.CharName;
        m_MainBtnLabel.text = mainBtnStr;

        m_OnClickMainBtnFunc = onClickMainBtnFunc;
        m_OnCloseFunc = onCloseFunc;
        this.gameObject.SetActive(true);

        m_MainBtn.SetEnableWithLabel(isMainBtnEnable);
        PrintRemainSpecializePoint();
    }

    private void RefreshFavoriteBtnSpr()
    {
        m_FavoriteBtnSpr.spriteName = (m_CardInfo.Favorite != 0 ? "icon_like_on" : "icon_like_off");
    }

    private void PrintRemainSpecializePoint()
    {
        if (m_NoticeSpecializePointObj != null)
        {
            if (m_CardInfo == null || m_CardInfo.Handle == 0 || m_CardInfo.CharInfo.Ch_Position.IsManager())
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(false);
                return;
            }

            int remainPoint = m_CardInfo.CurRemainSpecializePoint;
            if (remainPoint > 0)
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(true);
                m_NoticeSpecializePointObj.GetComponentInChildren<UILabel>().text = remainPoint.ToString();
            }
            else
            {
                m_NoticeSpecializePointObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// IsOpened turns false at once. The animated path hides the popup when the slide back ends,
    /// and the close callback runs right away, before that animation finishes.
    /// </summary>
    public void Close(bool bCallOnCloseFunc = true, bool bImmediately = false)
    {
        IsOpened = false;

        if (bImmediately)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            m_ScreenCoverObj.SetActive(true);

            TweenAlpha tweenAlpha = m_BgObj.GetComponent<TweenAlpha>();
            tweenAlpha.Play(false);

            TweenPosition tweenPos = m_BoxObj.GetComponent<TweenPosition>();
            tweenPos.onFinished = delegate (UITweener tw) {
                this.gameObject.SetActive(false);
                m_ScreenCoverObj.SetActive(false);
            };
            tweenPos.Play(false);

            CSoundManager.Instance.PlaySound("snd_info_close", true);
        }

        if (m_OnCloseFunc != null && bCallOnCloseFunc)
            m_OnCloseFunc();
    }

    private void OnClickCloseBtn()
    {
        Close();
    }

    private Action m_OnClickMainBtnFunc = null;
    /// <summary>
    /// Closes without the close callback and then runs the main action.
    /// </summary>
    private void OnClickMainBtn()
    {
        Close(false);
        if (m_OnClickMainBtnFunc != null)
            m_OnClickMainBtnFunc();
    }

    private void OnClickFavoriteBtn()
    {
        SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
        CS_CardLock msg = new CS_CardLock();
        msg.card_sid = m_CardInfo.Handle;
        // Asks for favourite on unless Favorite is currently 1.
        msg.iFavorite = (m_CardInfo.Favorite == 1 ? false : true);
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
    }

    private void OnRecv_SC_CardLock(SC_CardLock msg)
    {
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);

        if (msg.result != 0)
            return;

        // XOR flips the stored flag between 0 and 1 (for example 1 becomes 0), and only after the
        // server reports result 0.
        m_CardInfo.Favorite ^= 1;
        RefreshFavoriteBtnSpr();

        // The list cell is refreshed only when a card list is attached and the card is currently
        // bound to a cell.
        if (m_CardListUI != null && m_CardInfo.CardListRenderData.TargetContent != null)
        {
            m_CardInfo.CardListRenderData.TargetContent.RefreshFavoriteIcon();
        }
        if (CardManageMain.Instance != null)
        {
            CardManageMain.Instance.OnRefreshFavorite();
        }
    }

    private void OnClickInformBtn()
    {
        // Closes with the close callback and then opens the full card info popup for the same
        // card.
        Close();
        MsgBoxManager.Instance.CardInfoPopup.Open(m_CardInfo, false, true, m_CardListUI, false, false, true, false, true, false, null);
    }

    public void AppBackButtonClick()
    {
        Close();
    }
}
