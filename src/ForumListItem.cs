/*
 * Draws one row of a forum list bound to a BBSData. Setting BBSData redraws the row through
 * RefreshInfo. That shows either a short more/no-more footer or a full post with the author's
 * thumbnail, nickname, rank, message, vote counts and date, and resizes the background and
 * collider to fit. The button handlers forward the row's data to the ForumPanel that is the target
 * of the row's UIButtonMessage.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ForumListItem : MonoBehaviour
{
    public GameObject m_ContentP;
    public GameObject m_EndContentP;
    public UISprite m_Bg;
    public GameObject m_BestIconObj;
    public UISprite m_CharIcon;
    public GameObject m_DelBtnObj;
    public UILabel m_NicknameLabel;
    public UILabel m_RankLabel;
    public UILabel m_DescLabel;
    public GameObject m_BlindedObj;
    public UILabel m_ReccLabel;
    public UILabel m_NonReccLabel;
    public UILabel m_MoreLabel;
    public UILabel m_DateLabel;
    public UIButtonMessage m_DelBtn;
    public UIButtonMessage m_ReccomendBtn;
    public UIButtonMessage m_NonReccomendBtn;

    protected ForumPanel m_PanelTarget;

    /// <summary>
    /// Vote counts above this are shown as "9999+".
    /// </summary>
    const ushort MAX_RECCOMEND_CNT = 9999;

    public BBSData BBSData
    {
        get
        {
            return m_BBS;
        }
        set
        {
            m_BBS = value;
            RefreshInfo();
        }
    }
    private BBSData m_BBS;

    public virtual void RefreshInfo()
    {
        float fHeight = 0.0f;

        if (m_Bg != null)
        {
            // Rows in the best list get a faint background; all other rows get a transparent one.
            m_Bg.alpha = ( BBSData.ListType == eBBSListType.BEST ) ? 0.4f : 0f;
        }

        if( BBSData.DataType == eBBSDataType.MORE ||
            BBSData.DataType == eBBSDataType.NOMORE )
        {
            m_ContentP.SetActive( false );
            m_EndContentP.SetActive( true );

            m_MoreLabel.text = BBSData.Message;
            // Footer rows use a fixed height of 50.
            fHeight = 50.0f;
        }
        else
        {
            m_ContentP.SetActive( true );

            if (m_EndContentP != null)
                m_EndContentP.SetActive( false );

            if ( m_BestIconObj != null )
                m_BestIconObj.SetActive(BBSData.DataType == eBBSDataType.BEST);

            if (m_BlindedObj != null)
                m_BlindedObj.SetActive(BBSData.Blinded);

            // A throwaway card is built only so the author's ace card and skin indexes can be
            // drawn as a thumbnail.
            InvenCard Card = new InvenCard( 0, BBSData.AceCardID, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0, false );
            Card.CardOwner = eINVENCARD_OWN.NONE;
            Card.EquipBasicSkinIdx = BBSData.BasicSkin;
            Card.EquipSpecialSkinIdx = BBSData.SpecialSkin;

            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr( m_CharIcon, Card );

            if (m_DelBtnObj != null)
                m_DelBtnObj.SetActive( BBSData.AccountSID == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle );

            m_NicknameLabel.text = BBSData.Nickname;
            m_RankLabel.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_friend_rank" ), BBSData.Rank );
            // A blinded post's text becomes a single space, but only when the blinded overlay
            // exists.
            m_DescLabel.text = ( BBSData.Blinded && m_BlindedObj != null ) ? " " : BBSData.Message;

            if (m_ReccLabel != null)
                m_ReccLabel.text = ( BBSData.ReccomendCnt > MAX_RECCOMEND_CNT ) ? MAX_RECCOMEND_CNT + "+" : BBSData.ReccomendCnt.ToString();

            if (m_NonReccLabel != null)
                m_NonReccLabel.text = ( BBSData.NonReccomendCnt > MAX_RECCOMEND_CNT ) ? MAX_RECCOMEND_CNT + "+" : BBSData.NonReccomendCnt.ToString();

            DateTime ConvertedDate = DateTime.MinValue;
            // RegistDate is read as a +09:00 time and converted to local time. If parsing fails,
            // the label shows 0001-01-01 00:00.
            DateTime.TryParseExact( BBSData.RegistDate + " +09:00", "yyyy-MM-dd HH:mm:ss zzz", new CultureInfo( "en-US" ), DateTimeStyles.None, out ConvertedDate );
            m_DateLabel.text = ConvertedDate.ToString( "yyyy-MM-dd HH:mm" );

            // The height grows by 13 per rounded unit of the label's relative height. For example,
            // a value of 3 gives 65 + 39 = 104.
            fHeight = 65.0f + ( Mathf.Round( m_DescLabel.relativeSize.y ) * 13.0f );

            if( m_BestIconObj != null )
            {
                Vector3 BestObjPos = m_BestIconObj.transform.localPosition;
                // The best icon sits at the top edge and the date at the bottom edge, half the
                // height from the centre.
                BestObjPos.y = fHeight * 0.5f;
                m_BestIconObj.transform.localPosition = BestObjPos;
            }

            Vector3 DateLabelPos = m_DateLabel.transform.localPosition;
            DateLabelPos.y = fHeight * -0.5f;

            m_DateLabel.transform.localPosition = DateLabelPos;
        }

        if (m_Bg != null)
        {
            Vector3 BgScale = m_Bg.transform.localScale;
            BgScale.y = fHeight;
            m_Bg.transform.localScale = BgScale;
            // The collider keeps a fixed width of 995 and takes the new height.
            base.gameObject.GetComponent<BoxCollider>().size = new Vector3(995.0f, fHeight, 0.0f);

            // The target panel is resolved only when m_Bg exists, and every click handler relies
            // on it.
            m_PanelTarget = base.gameObject.GetComponent<UIButtonMessage>().target.GetComponent<ForumPanel>();
        }
    }

    void OnClickDelBtn( GameObject obj )
    {
        m_PanelTarget.OnClickDelBtn( BBSData );
    }

    void OnClickNonReccomendBtn( GameObject obj )
    {
        m_PanelTarget.OnClickNonReccomendBtn( BBSData );
    }

    void OnClickReccomendBtn( GameObject obj )
    {
        m_PanelTarget.OnClickReccomendBtn( BBSData );
    }

    void OnClickBlindedBtn(GameObject obj)
    {
        m_PanelTarget.OnClickBlindedBtn( BBSData );
    }
}
