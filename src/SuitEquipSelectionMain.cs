/*
 * Lets the player pick a card to wear a club war suit. Open stores the suit id, loads or reloads
 * the card list, sets the click and long-press callbacks and the filters, shows the suit, and
 * leaves the equip button disabled. Clicking a usable card selects it, shows it full size and
 * enables the button. The equip button sends CS_Suit_Equip with the card's handle, its current
 * suit and the new suit. Closing plays the close animation and then unloads the sub scene.
 */
using UnityEngine;

public class SuitEquipSelectionMain : SimpleComeOutBehaviour
{
    public CardListUI m_CardListUI;
    public GameObject m_CardObj;
    public FullSizeCard m_FullSizeCard;
    public ClubWarSuitBehaviour m_Suit;
    public UIButton m_EquipBtn;
    public UISprite m_EquipBtnIcon;

    public int SuitID { get; private set; }

    public InvenCard SelectedCard { get; private set; }

    public void Open( int suitID )
    {
        SuitID = suitID;
        SelectedCard = null;
        gameObject.SetActive( true );
        setOpen();

        // The first opening starts the list itself; later openings only reload it from the
        // inventory.
        if (!m_CardListUI.IsStarted)
            m_CardListUI.Start();
        else m_CardListUI.LoadFromInven( true );

        m_CardListUI.OnClickContentFunc = OnClickListContent;
        m_CardListUI.OnLongPressContentFunc = OnLongPressContent;
        m_CardListUI.OnSortFunc = null;
        m_CardListUI.IsExcludeManager = true;
        m_CardListUI.IsExcludeSpecial = true;
        m_CardListUI.CheckEquipSuit();
        m_CardListUI.InitFilter( true );
        m_CardObj.SetActive( false );
        m_Suit.SetData(SingletonBehaviour<DBManager>.Instance.GetClubWarSuit( suitID ));
        m_EquipBtnIcon.spriteName = m_Suit.m_MainIcon.spriteName;

        // The equip button stays disabled until OnClickListContent selects a card.
        m_EquipBtn.SetEnableWithOtherWidgets( false, true );
    }

    private void OnClickListContent( CardListUIContent listContent )
    {
        // Used cards, empty entries and the card already selected are ignored, so selecting the
        // same card again does nothing.
        if ( listContent.IsUsed || listContent.CardInfo == null || object.ReferenceEquals( listContent.CardInfo, SelectedCard ) )
            return;

        SelectedCard = listContent.CardInfo;
        m_CardObj.SetActive( true );
        m_FullSizeCard.CardInfo = SelectedCard;
        m_EquipBtn.SetEnableWithOtherWidgets( true, false );
    }

    private void OnClickEquipBtn()
    {
        if ( IsOpen && SuitID != 0 && SelectedCard != null )
        {
            CS_Suit_Equip p = new CS_Suit_Equip();
            p.inven_sid = SelectedCard.Handle;
            // suit_id is the suit the card currently wears and new_suit_id is the suit this screen
            // was opened for.
            p.suit_id = SelectedCard.SuitID;
            p.new_suit_id = SuitID;

            SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( p, false );
        }
    }

    
    private void OnLongPressContent( CardListUIContent content )
    {
        // A long press only opens the card info popup and does not change the selection.
        MsgBoxManager.Instance.CardInfoPopup.Open( content.CardInfo, false, true, m_CardListUI, false, false, true, false, true, true, null );
    }

    public void OnClickCloseBtn()
    {
        if ( IsOpen )
        {
            // The callback is set before setClose so the sub scene is unloaded once closing
            // finishes.
            OnEndCloseFunc = Unload;
            setClose();
        }
    }

    public void Unload()
    {
        SubSceneManager.Instance.UnloadSubScene( eSUBSCENE.SUIT_EQUIP_SELECTION, false );
    }

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject( this );
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject( this );
    }

    private void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }
}
