/*
 * Shows a reusable yes/no confirmation popup whose labels are text ids resolved through DBManager,
 * and runs a stored callback when the player confirms. Every Open variant ends in Open, which
 * stores the callback and ids, activates the object and calls Render. The yes button, and
 * optionally the close button, hide the box before running the callback. The shop-prompt variants
 * chain boxes together and route confirmation to the buy-cash or buy-gold page. When the main menu
 * is not present, that request is queued across a scene load instead.
 */
using UnityEngine;
using System;

public class MsgBoxYNBehaviour : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UILabel m_DescLabel;
    public UILabel m_YBtnLabel;
    public UILabel m_NBtnLabel;
    public UIButtonMessage m_CloseBtn;

    /// <summary>
    /// Text ids; Open fills them, replacing null with empty or with the default button ids, before
    /// Render reads them.
    /// </summary>
    protected string m_TitleID = string.Empty;
    protected string m_DescID = string.Empty;
    protected string m_YesTextID = string.Empty;
    protected string m_NoTextID = string.Empty;
    protected System.Action m_OnClickYesBtnFunc;

    /// <summary>
    /// When true, closing the box also runs the yes callback, once; Open sets it, and both button
    /// handlers clear it.
    /// </summary>
    protected bool m_IsCallFuncWhenClose = false;

    /// <summary>
    /// Registration with AppBackButtonManager lasts exactly while the object is enabled, since
    /// OnDisable undoes it.
    /// </summary>
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);

        CSoundManager.Instance.PlaySound("snd_button_open1");
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    protected virtual void OnClickCloseBtn()
    {
        gameObject.SetActive(false);

        // The flag is cleared before the callback runs, so a reentrant close cannot fire the
        // callback a second time for the same Open.
        if(m_IsCallFuncWhenClose == true && m_OnClickYesBtnFunc != null)
        {
            m_IsCallFuncWhenClose = false;
            m_OnClickYesBtnFunc();
        }
    }

    void OnClickYesBtn()
    {
        CSoundManager.Instance.PlaySound("snd_button_confirm");
        m_IsCallFuncWhenClose = false;

        // Hiding happens before the callback so that a callback which reopens this same instance,
        // as the shortage-notice chain can, is not hidden again afterwards.
        gameObject.SetActive(false);

        if(m_OnClickYesBtnFunc != null)
            m_OnClickYesBtnFunc();
    }

    public void Open(System.Action onClickYesBtnFunc,
                        string title_id = null,
                        string desc_id = null,
                        string y_text_id = null,
                        string n_text_id = null,
                        bool isCallFuncWhenClose = false)
    {
        if (MenuMain.instance != null)
            MenuMain.instance.SetPopupMenuUnShow();

        gameObject.SetActive(true);

        m_OnClickYesBtnFunc = onClickYesBtnFunc;
        // Null title or description becomes an empty id, while null button ids fall back to the
        // default confirm and cancel ids.
        m_TitleID = (title_id != null) ? ( title_id ) : (string.Empty);
        m_DescID = (desc_id != null) ? ( desc_id ) : (string.Empty);
        m_YesTextID = (y_text_id != null) ? (y_text_id) : ("ui_ch_button_confirm");
        m_NoTextID = (n_text_id != null) ? (n_text_id) : ("ui_ch_button_cancel");

        m_IsCallFuncWhenClose = isCallFuncWhenClose;

        Render();
    }

    public void OpenByFullStrDesc(  System.Action onClickYesBtnFunc,
                                    string title_id = null,
                                    string descStr = null,
                                    string y_text_id = null,
                                    string n_text_id = null,
                                    bool isCallFuncWhenClose = false)
    {
        // A null description id lets Render run with an empty id; the raw string is written
        // afterwards so Render does not overwrite it.
        Open(onClickYesBtnFunc, title_id, null, y_text_id, n_text_id, isCallFuncWhenClose);

        if (m_DescLabel != null)
        {
            m_DescLabel.text = descStr;
        }       
    }

    protected virtual void Render()
    {
        // The title and yes labels are used without null checks, while the description label, no
        // label and close button are optional.
        m_TitleLabel.text = DBManager.Instance.GetText(m_TitleID);
        if (m_DescLabel != null)
        {
            m_DescLabel.text = DBManager.Instance.GetText(m_DescID);
        }
        m_YBtnLabel.text = DBManager.Instance.GetText(m_YesTextID);
        if (m_NBtnLabel != null)
        {
            m_NBtnLabel.text = DBManager.Instance.GetText(m_NoTextID);
        }

        // The close button is reactivated on every render; AppBackButtonClick ignores the back
        // button while it is hidden.
        if (m_CloseBtn != null)
            m_CloseBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a two-stage prompt: confirming this notice opens the cash-shop prompt on
    /// nextMsgBoxYN, which may be this same instance.
    /// </summary>
    public void OpenShortageCashNotice(MsgBoxYNBehaviour nextMsgBoxYN, string title_id = null, string desc_id = null)
    {
        System.Action onClickYesBtnFunc = () => { nextMsgBoxYN.OpenGotoShopForBuyCash(); };
        Open(onClickYesBtnFunc, title_id, desc_id);
    }

    public void OpenShortageGoldNotice(MsgBoxYNBehaviour nextMsgBoxYN, string title_id = null, string desc_id = null)
    {
        System.Action onClickYesBtnFunc = () => { nextMsgBoxYN.OpenGotoShopForBuyGold(); };
        Open(onClickYesBtnFunc, title_id, desc_id);
    }

    /// <summary>
    /// Null ids are replaced by fixed default title and description ids before opening, with
    /// OnConfirmGotoShopForBuyCash as the yes action.
    /// </summary>
    public void OpenGotoShopForBuyCash(string title_id = null, string desc_id = null)
    {        
        if (title_id == null)
        {
            title_id = "ui_ch_specialization_reset_buy_title";
        }
        if (desc_id == null)
        {
            desc_id = "ui_ch_specialization_reset_buy";
        }

        Open(OnConfirmGotoShopForBuyCash, title_id, desc_id);
    }

    public void OpenGotoShopForBuyGold(string title_id = null, string desc_id = null)
    {
        if (title_id == null)
        {
            title_id = "ui_transfer_chronostone_shortage_gold_title";
        }
        if (desc_id == null)
        {
            desc_id = "ui_transfer_chronostone_shortage_gold";
        }

        Open(OnConfirmGotoShopForBuyGold, title_id, desc_id);
    }

    void OnConfirmGotoShopForBuyCash()
    {
        // 카드 상세보기 UI열려있으면 닫기.
        if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf == true)
            CardInfoPopup.Instance.gameObject.SetActive(false);

        // When the main menu exists, overlapping popups and the card-manage or gacha scene are
        // closed before the buy-cash page opens on top.
        if (MenuMain.instance != null)
        {
            MenuMain.instance.SkinStore.CloseSafe();

            if (MsgBoxLodgeLimitOver.Instance != null && MsgBoxLodgeLimitOver.Instance.gameObject.activeSelf == true)
                MsgBoxLodgeLimitOver.Instance.Close(true);

            if (MsgBoxSpiritStoneLimitOver.Instance != null && MsgBoxSpiritStoneLimitOver.Instance.gameObject.activeSelf == true)
                MsgBoxSpiritStoneLimitOver.Instance.Close(true);

            if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN_CARDMANAGE && CardManageMain.Instance != null)
            {
                CardManageMain.Instance.OnClickPrevSceneBtn();
            }
            else if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN_GACHA && GachaScenePanel.Instance != null)
            {
                GachaScenePanel.Instance.OnClickPrevSceneBtn();
            }
            
            MenuMain.instance.OpenBuyCashPage();
        }
        else
        {
            // Without the main menu, the request is queued as a message through
            // MsgOverScenesManager and the MAIN scene is loaded to act on it.
            MsgOverScenesManager.Instance.PutMsg("OpenBuyCashPage");
            LoadSceneManager.Instance.LoadScene(eSCENE.MAIN);
        }
    }

    /// <summary>
    /// This differs from the cash path by calling Close on the card info popup and by also closing
    /// the suit equip selection subscene and the spirit stone screens.
    /// </summary>
    void OnConfirmGotoShopForBuyGold()
    {
        // 카드 상세보기 UI열려있으면 닫기.
        if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf == true)
            CardInfoPopup.Instance.Close();

        if (MenuMain.instance != null)
        {
            if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN_CARDMANAGE && CardManageMain.Instance != null)
            {
                CardManageMain.Instance.OnClickPrevSceneBtn();
            }
            else if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN_GACHA && GachaScenePanel.Instance != null)
            {
                GachaScenePanel.Instance.OnClickPrevSceneBtn();
            }

            SubScene SuitEquipSelectionSubScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.SUIT_EQUIP_SELECTION);
            if (SuitEquipSelectionSubScene != null)
            {
                (SuitEquipSelectionSubScene as SubScene_SuitEquipSelection).m_SuitEquipSelection.OnClickCloseBtn();
            }
        
            if (SpiritStoneManageMain.Instance != null && SpiritStoneManageMain.Instance.gameObject.activeSelf == true )
            {
                if(SSEnchantPopupUI.Instance != null)
                    SSEnchantPopupUI.Instance.Close();
                SpiritStoneManageMain.Instance.OnClickPrevBtn();
            }

            MenuMain.instance.OpenBuyGoldPage();
        }
        else
        {
            MsgOverScenesManager.Instance.PutMsg("OpenBuyGoldPage");
            LoadSceneManager.Instance.LoadScene(eSCENE.MAIN);
        }
    }

    public void OpenPurchaseFail(string title = "login_guest_purchase_fail_tiltle", string desc = "login_guest_purchase_fail")
    {
		// Defaults to this box, but uses the notice box of the first active package popup, checked
		// in order bonus, daily, monthly, one-year.
		MsgBoxYNBehaviour mb = this;

		if (MenuMain.instance != null)
		{
			if (MenuMain.instance.MsgBoxBonusPackage != null && MenuMain.instance.MsgBoxBonusPackage.gameObject.activeSelf == true)
				mb = MenuMain.instance.MsgBoxBonusPackage.m_MsgboxNotice;
			else if (MenuMain.instance.MsgBoxDailyPackage != null && MenuMain.instance.MsgBoxDailyPackage.gameObject.activeSelf == true)
				mb = MenuMain.instance.MsgBoxDailyPackage.m_MsgboxNotice;
			else if (MenuMain.instance.MsgBoxMonthlyPackage != null && MenuMain.instance.MsgBoxMonthlyPackage.gameObject.activeSelf == true)
				mb = MenuMain.instance.MsgBoxMonthlyPackage.m_MsgboxNotice;
			else if (MenuMain.instance.MsgBox1YearPackage != null && MenuMain.instance.MsgBox1YearPackage.gameObject.activeSelf == true)
				mb = MenuMain.instance.MsgBox1YearPackage.m_MsgboxNotice;
		}

		// A null callback means confirming only closes the box.
		mb.Open(null, title, desc);
    }

    public void OpenPlayPromoMovie()
    {
        Open(Util.PlayPromoMovie, "ui_opening_movie_title", "ui_opening_movie");
    }

    /// <summary>
    /// Behaves like the close button, including the optional yes callback, unless a close button
    /// exists and is currently hidden.
    /// </summary>
    public void AppBackButtonClick()
    {
        if (m_CloseBtn != null && m_CloseBtn.gameObject.activeSelf == false)
            return;

        OnClickCloseBtn();        
    }
}
