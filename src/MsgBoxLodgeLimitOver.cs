/*
 * Shows the card storage limit warning on top of the multi-button message box base. Open first
 * runs Init once, which records the top object's position and sets a static Instance. It then
 * closes and returns false when the inventory is not over its card limit. Otherwise it opens with
 * expansion, upgrade and sell buttons and returns true. Upgrade and sell queue a mode message and
 * move to card management, while expansion opens a purchase dialog or a max-reached notice. The
 * close callback puts the top object back at its recorded position.
 */
using UnityEngine;

/// <summary>
/// 보관함 소유 한도 초과 팝업
/// </summary>
public class MsgBoxLodgeLimitOver : MsgBoxMultiBtnBahviour
{
    #region 변수 선언
    /// <summary>
    /// 현재 개수
    /// </summary>
    public UILabel m_CurLimitLabel;

    public GameObject m_TopObj;
    public GameObject m_CloseBtnObj;

    #endregion // 변수 선언

    #region 속성

    /// <summary>
    /// Assigned in the scene; the expansion button uses MsgBoxNotice and MsgBoxYN_Shop.
    /// </summary>
    public MsgBoxYNBehaviour MsgBoxNotice;
    public MsgBoxYNBehaviour MsgBoxYN;
    public MsgBoxYN_ShopBehaviour MsgBoxYN_Shop;

    /// <summary>
    /// 한도 초과
    /// </summary>
    static readonly Color LimitOverColor = new Color(254f / 255f, 122f / 255f, 42f / 255f);

    /// <summary>
    /// 한도 미초과
    /// </summary>
    static readonly Color LimitNotOverColor = new Color(197f / 255f, 254f / 255f, 0f / 255f);
    
    /// <summary>
    /// 인스턴스
    /// </summary>
    public static MsgBoxLodgeLimitOver Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Captured once in Init and restored by OnClose after Open has shifted the top object.
    /// </summary>
    private Vector3 m_TopObjOriginPos = Vector3.zero;
    private UIRoot m_Root;
    private bool m_IsInit = false;

    #endregion // 속성

    #region 안드로이드 백버튼 처리 관련 함수
    private void OnDestory()
    {
        Instance = null;
    }

    void OnEnable()
    {
        // The guard keeps the popup from being registered twice, and Waiting is cleared only on a
        // fresh registration.
        if (!AppBackButtonManager.Instance.IsHaveObject(this))
        {
            AppBackButtonManager.Instance.AddObject(this);

            AppBackButtonManager.Instance.Waiting = false;
        }
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #endregion
    
    #region 메서드
    private void Init()
    {
        if (!m_IsInit)
        {
            // Only the first initialised instance becomes Instance; a later one leaves it
            // unchanged.
            if (Instance == null)
            {
                Instance = this;
            }
            if (m_TopObj != null)
            {
                m_TopObjOriginPos = m_TopObj.transform.position;
                // m_Root is looked up only when m_TopObj is set, which matches the only place Open
                // reads it.
                m_Root = NGUITools.FindInParents<UIRoot>(gameObject);
            }

            m_IsInit = true;
        }
    }

    /// <summary>
    /// 오픈
    /// </summary>
    public bool Open()
    {
        Init();

        // 제한개수 초과 아니면 창을 열지 않음
        if (!Singleton<Inventory>.Instance.IsCardCntOver)
        {
            // Below the limit, the popup is hidden if it is already showing. Calling Open again
            // after the count drops therefore dismisses it.
            if (gameObject.activeSelf)
            {
                Close();
            }
            return false;
        }

        MenuMain.instance.SetPopupMenuUnShow();
        if (m_TopObj != null)
        {
            // Keeps the recorded x and y but sets z to this popup's z minus twice the root's z
            // scale. For example, a popup z of 0 and a root scale of 0.002 give z = -0.004.
            m_TopObj.transform.position = new Vector3(m_TopObjOriginPos.x, m_TopObjOriginPos.y, gameObject.transform.position.z - m_Root.transform.localScale.z * 2.0f);
        }

        // The expansion button passes false for closing, so the box stays up behind the notice or
        // purchase dialog. Upgrade and sell close it and run OnClose.
        Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_title"),
            SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_warning"),
            OnClose,
            new BtnInfo(SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_expansion"), OnClickExpansionBtn, false),
            new BtnInfo(SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_upgrade"), OnClickEnchantBtn, true),
            new BtnInfo(SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_sell"), OnClickSellBtn, true));

        // Re-reads IsCardCntOver to choose between the orange and green colours.
        m_CurLimitLabel.color = Singleton<Inventory>.Instance.IsCardCntOver ? LimitOverColor : LimitNotOverColor;
        // Shows the label text followed by current/max in their own colour tags, e.g. 105/100.
        m_CurLimitLabel.text = string.Format("[FEF2A2]{0}[-] {1}[C5FE00]/{2}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ui_error_limitover_now"), Singleton<Inventory>.Instance.CurCardCnt, Singleton<Inventory>.Instance.MaxCardCnt);

        // The close button shows outside the main scene. Inside the main scene, it shows only on
        // the main page or while the transfer market panel is active.
        bool bCloseBtnActive = (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.CurPage == eMAINPAGE.MAIN) ||
                                (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.TransferMarketPanel != null && MenuMain.instance.TransferMarketPanel.gameObject.activeSelf) ||
                                SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.MAIN;

        m_CloseBtnObj.SetActive(bCloseBtnActive);

        return true;
    }

    /// <summary>
    /// 닫기
    /// </summary>
    private void OnClose()
    {
        if (m_TopObj != null)
        {
            m_TopObj.transform.position = m_TopObjOriginPos;
        }
    }
    #endregion // 메서드

    #region UI이벤트
    /// <summary>
    /// 강화 버튼 클릭 이벤트
    /// </summary>
    private void OnClickEnchantBtn()
    {
        // 카드 메시지 관리 데이터에 현재 모드 설정(메시지 박스 오픈)
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectEnchant", null);

        // 카드 관리 창 이동
        MoveToCardManage();
    }

    /// <summary>
    /// 위탁판매 버튼 클릭 이벤트
    /// </summary>
    private void OnClickSellBtn()
    {
        // 카드 메시지 관리 데이터에 현재 모드 설정
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectSell", null);

        // 카드 관리 창 이동
        MoveToCardManage();
    }

    /// <summary>
    /// 보관함 확장 버튼 클릭 이벤트
    /// </summary>
    private void OnClickExpansionBtn()
    {
        // 최대수치 보유 중인지?
        if (Singleton<Inventory>.Instance.IsExpansionEnd)
        {
            MsgBoxNotice.Open(null, "ui_error_limitover_expansion", "ui_error_limitover_max");
        }
        else
        {
            // 구입 메시지 창 오픈
            MsgBoxYN_Shop.OpenBuyOther(eShopCategory.INVENTORY, 1);
        }
    }

    /// <summary>
    /// 카드 관리 이동
    /// </summary>
    void MoveToCardManage()
    {
        // 가챠 씬 돌리기 카드 관리가 넘어감
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN_GACHA && GachaScenePanel.Instance != null)
        {
            // Leaves the gacha scene first, when that scene and its panel are present, before the
            // card management sub scene is loaded.
            GachaScenePanel.Instance.OnClickPrevSceneBtn();
        }

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);
    }

    void CloseBtnClick()
    {
        Close();
    }

    public void AppBackButtonClick()
    {
        // Back follows the close button: when the button is hidden, back does not dismiss the
        // popup.
        if (m_CloseBtnObj.activeSelf)
        {
            CloseBtnClick();
        }
        else
        {
            // 스카웃 페이지일 경우 메인으로 페이지 이동
            if (MenuMain.instance != null
                && MenuMain.instance.CurPage == eMAINPAGE.BATTLE && MenuMain.instance.rightArrow.activeSelf)
            {
                // On the battle page with the right arrow showing, back moves to another page.
                // Otherwise Waiting is cleared and the popup stays.
                MenuMain.instance.RightArrowClick();
            }
            else
            {
                AppBackButtonManager.Instance.Waiting = false;
            }
        }
    }
    #endregion // UI이벤트
}
