/*
 * Shows the sponsor mission popup, with a daily sponsor logo, a season sponsor logo and a fixed
 * challenge entry, and the mission list of whichever one is selected. Enabling the object runs
 * Show(true), which plays the tweens in, fills the logos and the season timer, and selects the
 * sponsor at SMissionList[0]. Selecting a sponsor highlights its logo and rebuilds the scroll
 * grid. Challenge id 101 uses CMissionItemList and a fixed card character, and other ids use
 * SMissionItemList and the mission's manager character. The int returned by CreateMissionList
 * picks an idle or ready voice line. Server updates go first into the panel's data objects through
 * UpdateMissionItemData, then UpdateScrollMissionItem redraws them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SponsorMissionPopup : SponsorPopup
{
    /******************
        - define -
    ******************/
    // 도전과제 미리보기 캐릭으로 쓰일 빅볼스 ID
    public const int c_nBigballCardId = 40182;

    /**************
        - UI -
    **************/
    public UITexture m_TexCard;                   // 스폰서 정보 보여줄 카드 이미지
    public Transform m_ScrollParent;              // 도전과제 리스트 부모
    public TweenPosition PopupTwPos;              // 팝업 트윈
    public TweenPosition TitleTwPos;              // 타이틀 트윈
    public TweenPosition CardTwPos;               // 카드 트윈
    /// <summary>
    /// Indexed by the base class slot constants (0 daily, 1 season, 2 challenge);
    /// UpdateSponsorLogoBtn reads the first three entries, so the list needs at least three logos.
    /// </summary>
    public List<SponsorLogo> m_LogoList = new List<SponsorLogo>();

    public UISlider   m_SliderTime;               // 종료시간 슬라이더
    public UILabel    m_SliderTimeLabel;          // 종료시간 슬라이더 텍스트
    public GameObject m_BtnFreeCry;
    /// <summary>
    /// 0 means nothing selected; Show(true) resets it to 0 so the same-id early return in
    /// UpdateSponsorLogoBtn cannot block the first rebuild.
    /// </summary>
    public int  SelectSponsorId = 0;              // 선택 된 스폰서 id.

    //===============================================================================================
    //
    //      로직
    //
    //===============================================================================================
    //-----------------------------------------------------------------------------------------------
    private void Awake()
    {
        m_trasform = transform;
        // The popup hides itself on waking, so it only appears when something activates it, which
        // then triggers OnEnable and Show(true).
        this.gameObject.SetActive( false );
    }

    //-----------------------------------------------------------------------------------------------
    public void OnEnable()
    {
        Show( true );
    }

    //-----------------------------------------------------------------------------------------------
    private void OnDisable()
    {
        // Returns the list to its start position so the next opening does not keep the old scroll
        // offset.
        m_ScrollParent.GetComponent<UIDraggablePanel>().SetDragAmount( 0f, 0f, false );
    }

    //-----------------------------------------------------------------------------------------------
    public void Show( bool bShow )
    {
        IsShow = bShow;

        PopupTwPos.enabled = bShow;
        // The callback is cleared before playing so the previous EndShow or EndUnshow cannot fire
        // for this tween; it is assigned again below according to direction.
        PopupTwPos.onFinished = null;
        PopupTwPos.Play( bShow );
        PopupTwPos.Reset();

        TitleTwPos.enabled = bShow;
        TitleTwPos.Play( bShow );
        TitleTwPos.Reset();

        CardTwPos.enabled = bShow;
        CardTwPos.Play( bShow );
        CardTwPos.Reset();

        if ( bShow == true )
        {
            // Must come before UpdateSponsorLogoBtn, otherwise reopening on the same sponsor would
            // be treated as a duplicate and the grid would not be rebuilt.
            SelectSponsorId = 0;
            SetSponsorLogo();
            UpdateEndTime();
            // Selects the first entry of SMissionList, so that list must not be empty when the
            // popup opens.
            UpdateSponsorLogoBtn( Singleton<SponsorManager>.Instance.SMissionList[0].sponsor_id );
            // When the show tween ends, EndShow clears the back button manager's Waiting flag.
            PopupTwPos.onFinished = new UITweener.OnFinished( EndShow );
        }
        else
        {
            // When the hide tween ends, EndUnshow asks the main menu's sponsor mission object UI
            // to show its popup.
            PopupTwPos.onFinished = new UITweener.OnFinished( EndUnshow );
        }
    }

    //-----------------------------------------------------------------------------------------------
    void UpdateEndTime()
    {
        if ( m_SliderTime != null && m_SliderTimeLabel != null )
        {
            // The slider is driven by the season end time and the season length in seconds, and
            // the label shows the time left until that end time.
            UIUtil.SetRemainTime( m_SliderTime, Singleton<SponsorManager>.Instance.SeasonEndTime, Singleton<SponsorManager>.Instance.SeasonTermSec );
            m_SliderTimeLabel.text = UIUtil.ConvertToRemainTimeForReset( Singleton<SponsorManager>.Instance.SeasonEndTime );
        }
    }

    //-----------------------------------------------------------------------------------------------
    private void EndShow( UITweener tween )
    {
        AppBackButtonManager.Instance.Waiting = false;
    }

    //-----------------------------------------------------------------------------------------------
    private void EndUnshow( UITweener tween )
    {
        MenuMain.instance.SponsorMissionObjectUI.ChangePopupShow( true );
    }

    //-----------------------------------------------------------------------------------------------
    private void SetSponsorLogo()
    {
        // 일일 스폰서
        BasicSponsorMission bSObjDay = Singleton<SponsorManager>.Instance.SMissionList[c_nSMissionDayIdx];
        SponsorLogo sl = m_LogoList[c_nSMissionDayIdx];
        // Only the daily logo is forced active here; the season logo's active state is left as it
        // already is.
        sl.gameObject.SetActive( true );
        sl.SetSMissionSponsor( this, bSObjDay, c_nSMissionDayIdx );

        // 시즌 스폰서
        BasicSponsorMission bSObjSeason = Singleton<SponsorManager>.Instance.SMissionList[c_nSMissionSeasonIdx];
        sl = m_LogoList[c_nSMissionSeasonIdx];
        sl.SetSMissionSponsor( this, bSObjSeason, c_nSMissionSeasonIdx );

        // 챌린지 세팅
        SponsorLogo slChallenge = m_LogoList[c_nCMissionIdx];
        // The challenge slot gets the fixed id 101, the same value IsCMissionSponsor checks, with
        // the name built from it as "ma_na_101".
        slChallenge.SetCMissionSponsor( this, 101, string.Format( "ma_na_{0}", 101 ) );
    }

    //-----------------------------------------------------------------------------------------------
    public override void UpdateSponsorLogoBtn( int SelectId )
    {
        // Id 0 is ignored, so the current selection and list stay as they are.
        if ( 0 == SelectId )
        {
            return;
        }

        if ( SelectSponsorId == SelectId )
        {
            // 같은 후원사는 버튼 업데이트 하지 않음.
            return;
        }

        // The logo whose id matches is highlighted and becomes the selection, and the rest are
        // dimmed; if none matches, SelectSponsorId keeps its old value but the list below is still
        // rebuilt for it.
        for ( int i=0 ; i<3; ++i )
        {
            SponsorLogo sl = m_LogoList[i];
            int sponsorId = sl.GetSponsorId();

            if ( SelectId == sponsorId )
            {
                SelectSponsorId = sponsorId;
                sl.EnableSponsorLogo( true );
            }
            else
            {
                sl.EnableSponsorLogo( false );
            }
        }

        // The grid is cleared before SetSponsorMission so that entries of the previously selected
        // sponsor do not remain.
        ClearGridItemListDirect( m_ScrollParent.Find( "Grid" ) );
        SetSponsorMission();
    }

    //-----------------------------------------------------------------------------------------------
    private void SetSponsorMission()
    {
        if ( IsCMissionSponsor( SelectSponsorId ) )
        {
            // The returned value only picks the voice line below: 0 plays the idle sound, 1 plays
            // the ready sound, and any other value plays none.
            int mission       = m_ScrollParent.GetComponent<CMissionItemList>().CreateMissionList( SelectSponsorId );
            // The challenge always shows the character with card id c_nBigballCardId rather than a
            // mission manager.
            Character charObj = SingletonBehaviour<DBManager>.Instance.GetCharacter( c_nBigballCardId );
            string strTex     = Singleton<ResourceManager>.Instance.GetCardImageCSName( charObj );

            // The card texture is hidden while the new card image is requested through the asset
            // bundle manager.
            m_TexCard.enabled = false;

            SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad( m_TexCard.gameObject,
                                                                                              strTex,
                                                                                              typeof( UITexture ),
                                                                                              eASSETSHADER.NONE );
            if ( 0 == mission )
            {
                CSoundManager.Instance.PlayCharIdleSound( charObj.Ch_ID );
            }
            else if ( 1 == mission )
            {
                CSoundManager.Instance.PlayCharReadySound( charObj.Ch_ID );
            }
        }
        else
        {
            int mission = m_ScrollParent.GetComponent<SMissionItemList>().CreateMissionList( SelectSponsorId );
            SMission SObj = SingletonBehaviour<DBManager>.Instance.GetSMission( SelectSponsorId );

            // With no SMission record the list is still built, but the card image and voice line
            // stay unchanged.
            if ( null != SObj )
            {
                Character charObj = SingletonBehaviour<DBManager>.Instance.GetCharacter( SObj.mission_manager );
                string strTex     = Singleton<ResourceManager>.Instance.GetCardImageCSName( charObj );

                m_TexCard.enabled = false;

                SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad( m_TexCard.gameObject,
                                                                                             strTex,
                                                                                             typeof( UITexture ),
                                                                                             eASSETSHADER.NONE );

                if ( 0 == mission )
                {
                    CSoundManager.Instance.PlayCharIdleSound( charObj.Ch_ID );

                }
                else if ( 1 == mission )
                {
                    CSoundManager.Instance.PlayCharReadySound( charObj.Ch_ID );
                }
            }
        }
    }

    private bool IsCMissionSponsor( int SponsorId )
    {
        // Id 101 is the only challenge sponsor, matching the id given to the challenge logo in
        // SetSponsorLogo.
        return ( 101 == SponsorId );
    }

    //-----------------------------------------------------------------------------------------------
    void AllReceiveBtnClick()
    {
        // 챌린지는 모두받기 버튼으로 전체 수령이 불가능하다.
        if ( IsCMissionSponsor( SelectSponsorId ) )
        {
            return;
        }

        // No mission data for the selected sponsor means no request is sent.
        BasicSponsorMission? smOptObj = Singleton<SponsorManager>.Instance.GetSMission( SelectSponsorId );

        if ( false == smOptObj.HasValue )
        {
            return;
        }

        BasicSponsorMission smObj = smOptObj.Value;
        bool bCheckStatus = false;

        // The request is sent only if at least one entry in status equals 1; for example, statuses
        // {0, 2, 1} pass the check and {0, 2, 2} do not.
        for ( int i = 0; i < smObj.status.Length; ++i )
        {
            if ( 1 == smObj.status[i] )
            {
                bCheckStatus = true;
            }
        }

        if ( false == bCheckStatus )
        {
            return;
        }

        CS_SponsorMissionRewardAll csSMA = new CS_SponsorMissionRewardAll();
        csSMA.sponsor_id = SelectSponsorId;

        // Only the sponsor id is sent; the reward handling is left to the server reply.
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( csSMA, false );
    }

    //-----------------------------------------------------------------------------------------------
    void BackBtnClick()
    {
        // Deactivating the object runs OnDisable, which resets the list scroll.
        this.gameObject.SetActive( false );
    }

    //-----------------------------------------------------------------------------------------------
    void ChangeBtnClick()
    {
        // The popup moves away; EndUnshow then shows the sponsor list to choose from.
        Show( false );
    }

    //-----------------------------------------------------------------------------------------------
    void CloseBtnClick()
    {
        // Closing goes through the main menu rather than deactivating the object directly.
        MenuMain.instance.ShowSponsorMissionPopup( false );
    }

    private void FreeCrystalBtnClick()
    {
        JSONObject options = new JSONObject( JSONObject.Type.OBJECT );
        // The "server" field is 2 when the global server option is set and 1 otherwise.
        options.AddField( "server", Singleton<OptionManager>.Instance.IsGlobalServer ? 2 : 1 );
        SingletonBehaviour<DRATADEXOfferwallManager>.Instance.OfferwallPlugin.showEx( options.ToString() );
    }

    //-----------------------------------------------------------------------------------------------
    public void UpdateMissionPopup()
    {
        // Rebuilds the list for the current selection without changing which logo is highlighted.
        ClearGridItemListDirect( m_ScrollParent.Find( "Grid" ) );
        SetSponsorMission();
    }

    //-----------------------------------------------------------------------------------------------
    public void UpdateMissionItemData( int mission_id, byte mission_status, int mission_value, int mission_index = 0 )
    {
        // Only the panel's data objects change here; each entry whose mission_id and index both
        // match is updated, and UpdateScrollMissionItem must be called to redraw the visible rows.
        UIDraggablePanel2 drag = m_ScrollParent.GetComponent<UIDraggablePanel2>();
        if ( drag != null )
        {
            for ( int i = 0; i < drag.DataObjectList.Count; ++i )
            {
                SMissionItemListData item = drag.DataObjectList[i] as SMissionItemListData;
                if ( item.mission_id == mission_id && item.index == mission_index )
                {
                    item.status = mission_status;
                    item.value = mission_value;
                }
            }
        }
    }

    //-----------------------------------------------------------------------------------------------
    public void UpdateScrollMissionItem()
    {
        UIDraggablePanel2 drag = m_ScrollParent.GetComponent<UIDraggablePanel2>();
        if ( drag != null )
        {
            // Redraws every scroll row from its current data object, including values set by
            // UpdateMissionItemData.
            drag.AllUpdateScrollItem();
        }
    }
}
