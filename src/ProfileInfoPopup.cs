/*
 * Drives the profile popup. SetProfileInfo plays the opening tween, stores the profile and hands
 * each section its part: account info, history, play values with the collection count, and the
 * memo. The profile counts as the player's own when its account sid equals PlayerAssetManager's
 * UserHandle, and only then is the next-rank section shown. Closing runs the tween in reverse, and
 * its finish callback unloads the PROFILE subscene. The OpenSafe extension reuses an existing
 * popup, or loads the subscene and runs the same setup once a popup is handed to its callback.
 */
using UnityEngine;

public class ProfileInfoPopup : MonoBehaviour
{
    private const float c_fRevisionPosY = 40.0f;

    public GameObject m_ParentPopup;

    public UILabel LabelTitle;

    public MenuFriendListItem  ProfileItemInfo;
    public ProfileClub         m_CClub;
    public ProfileNextRankup   m_CNextRankup;
    public ProfileMemo         m_CMemo;
    public ProfileHistory      m_CHistory;
    public ProfilePlay         m_CPlay;

    public BasicProfile m_ProfileInfo;

    public UIDraggablePanel m_DragPanel;

    private Transform m_transform;
    /// <summary>
    /// The sid passed by the caller. It is compared with the local UserHandle to decide whether the
    /// memo can be edited.
    /// </summary>
    private long m_OrderSid;

    /// <summary>
    /// Public text that MemoUpdate copies into the memo label.
    /// </summary>
    public string m_TempMemo = string.Empty;

    public ProfileChainInfo m_ChainInfo;

    #region Button Message Staff

    void OnEnable()
    {
        // The popup stays registered with AppBackButtonManager for as long as it is enabled, and
        // OnDisable removes it. ShowProfile on the item follows the same span.
        AppBackButtonManager.Instance.AddObject(this);
        ProfileItemInfo.ShowProfile = true;
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
        ProfileItemInfo.ShowProfile = false;
    }

    public void SetProfileInfo(BasicProfile ProfileInfo, long OrderSid)
    {
        // The transform is cached only here, so CloseBtnClick depends on SetProfileInfo having run
        // first.
        m_transform = transform;

        m_OrderSid = OrderSid;

        m_transform.Find("Popup").Find("LabelTitle").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_main");

        // Play forward, then clear onFinished. A close leaves EndMoveProfilePopup attached, and
        // without clearing it, reopening would unload the subscene as soon as the opening tween
        // ends.
        m_transform.Find("Popup").GetComponent<TweenPosition>().Play(true);
        m_transform.Find("Popup").GetComponent<TweenPosition>().Reset();
        m_transform.Find("Popup").GetComponent<TweenPosition>().onFinished = null;

        m_ProfileInfo = ProfileInfo;

        ProfileItemInfo.InitTransferUserProfile(m_ProfileInfo.accountinfo);

        // Own profile: the viewed account's sid equals the local player's UserHandle.
        bool isMyProfile = (m_ProfileInfo.accountinfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);
        
        if(isMyProfile)
        {
            //자기 프로필인 경우만, 차기 Rank up 활성
            m_CNextRankup.gameObject.SetActive(true);
            m_CNextRankup.SetAccountInfo(m_ProfileInfo.accountinfo);
            
            m_ChainInfo.gameObject.SetActive(true);
            m_ChainInfo.SetChainInfo();
        }
        else
        {
            //타인이면 비활성
            m_CNextRankup.gameObject.SetActive(false);
            m_ChainInfo.gameObject.SetActive(false);
        }

        //우선 막고
        m_ChainInfo.gameObject.SetActive(false);

        // At this point the chain info object is inactive for every profile, because the line
        // above overrides both branches.
        m_CClub.SetAccountInfo(m_ProfileInfo.accountinfo);
        m_CHistory.SetHistory(m_ProfileInfo.history);
        m_CPlay.SetPlayInfo(m_ProfileInfo.value, m_ProfileInfo.accountinfo.collection);
        m_CMemo.SetMemo(m_ProfileInfo.memo);
        // Editing is tied to OrderSid rather than to the viewed account's sid, and
        // EditMemoBtnClick checks the same condition again.
        m_CMemo.EnableEditMemoBtnObject(m_OrderSid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);
    }

    void CloseBtnClick()
    {
        // Reverse the tween and attach the finish callback, so the subscene is unloaded only after
        // the closing animation completes.
        m_transform.Find("Popup").GetComponent<TweenPosition>().Play(false);
        m_transform.Find("Popup").GetComponent<TweenPosition>().Reset();
        m_transform.Find("Popup").GetComponent<TweenPosition>().onFinished = new UITweener.OnFinished(EndMoveProfilePopup);
    }

    void EditMemoBtnClick()
    {
        if(m_OrderSid != SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
            return;

        MsgBoxManager.Instance.MsgBoxWriteMemo.Open();
    }

    void EndMoveProfilePopup(UITweener tween)
    {
        SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PROFILE);
    }

    public void MemoUpdate()
    {
        m_CMemo.MemoUpdate(m_TempMemo);
    }

    void ChainGoBtnClick()
    {
        if (Singleton<CharChainManager>.Instance.CurChainMissionInfo != null)
        {
            // Opens card info for the current chain character, using a card built from that
            // character's base ID.
            MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(0, Singleton<CharChainManager>.Instance.CurChainCharBaseID, (ushort)1), false, true, null, false, false, true);

            if (CardInfoPopup.Instance != null)
            {
                CardInfoPopup.Instance.SetForceStoryTab();

                // CurChainPosition is one-based, so position 1 maps to m_ChainItems[0].
                ChainItem chainItem = CardInfoPopup.Instance.m_ChainItems[Singleton<CharChainManager>.Instance.CurChainPosition - 1];
                CardInfoPopup.Instance.m_CharChainPopup.Open(chainItem);
            }
        }
        else
        {
            // With no current chain mission, a notice is shown instead.
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_chain_profile_fail_title", "ui_chain_profile_fail");
        }
    }

    public void UpdateProfileChainInfo()
    {
        m_ChainInfo.SetChainInfo();
    }

    #region app back button staff

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
    #endregion app back button staff
    #endregion Button Message Staff
}

public static class ProfileInfoPopupExt
{
    /// <summary>
    /// When the popup already exists, its parent is activated and set up directly. Otherwise the
    /// setup is stored in SubScene_Profile.OpenFunc as a delegate that captures ProfileInfo and
    /// OrderSid, and the PROFILE subscene is loaded under the main scene root.
    /// </summary>
    public static void OpenSafe(this ProfileInfoPopup popup, BasicProfile ProfileInfo, long OrderSid)
    {
        if (popup != null)
        {
            popup.m_ParentPopup.SetActive(true);
            popup.SetProfileInfo(ProfileInfo, OrderSid);
        }
        else
        {
            SubScene_Profile.OpenFunc = delegate(ProfileInfoPopup p)
            {
                p.m_ParentPopup.SetActive(true);
                p.SetProfileInfo(ProfileInfo, OrderSid);
            };

            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PROFILE, MenuMain.instance.MainSceneRootTrans);
        }
    }
}
