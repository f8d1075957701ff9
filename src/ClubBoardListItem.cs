/*
 * Draws one club board row from a ClubBoardData: either a post with the author's thumbnail, rank,
 * message and date, or a single more/no-more message row. Assigning BBSData redraws the row at
 * once and sizes the background and collider to the content height. The delete button appears for
 * the post's author or the club leader. It forwards to the panel that the row's UIButtonMessage
 * targets.
 */
using UnityEngine;
using System;

public class ClubBoardListItem : MonoBehaviour {	
	public GameObject m_ContentP;
	public GameObject m_EndContentP;

	public UISprite m_Bg;
	public UISprite m_CharIcon;
    public GameObject m_DelBtnObj;
	public UILabel m_NicknameLabel;
	public UILabel m_RankLabel;
	public UILabel m_DescLabel;
	public UILabel m_MoreLabel;
	public UILabel m_DateLabel;
	
	public UIButtonMessage m_DelBtn;
	
	private ClubBoardPanel m_PanelTarget;
	
	private ClubBoardData m_BBS;
	public ClubBoardData BBSData
	{
		get { return m_BBS; }
		set { 
				m_BBS = value;
				RefreshInfo();
			}
	}
	public void RefreshInfo()
	{
		float height = 0;
		
		// Rows of list type 0 get a faint 0.4-alpha background and others are transparent, which
		// gives alternating tints.
		m_Bg.alpha = (int)BBSData.ListType == 0 ? 0.4f : 0.0f;
		
		if (BBSData.DataType == eBBSDataType.MORE || BBSData.DataType == eBBSDataType.NOMORE)
		{
			// display message
			m_ContentP.SetActive(false);
			m_EndContentP.SetActive(true);
			
			m_MoreLabel.text = BBSData.Message;
			
			height = 50;
		}
		else
		{
			// display club board content
			m_ContentP.SetActive(true);
			m_EndContentP.SetActive(false);
			
			// This card is built from the ace card ID and the equipped skins and is used only for
			// the thumbnail lookup.
			InvenCard card = new InvenCard(0,BBSData.AceCardID,1,0,0,0,0,0,0,0,null,null,0,0,0,0,0,false);
		    card.CardOwner = eINVENCARD_OWN.NONE;
			card.EquipBasicSkinIdx = BBSData.BasicSkin;
			card.EquipSpecialSkinIdx = BBSData.SpecialSkin;
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharIcon, card, false);
			
            m_DelBtnObj.SetActive(BBSData.AccountSID == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle
                || Singleton<ClubManager>.Instance.IsClubLeader(BBSData.Club));
			
			m_NicknameLabel.text = BBSData.Nickname;
			
			m_RankLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_rank"), BBSData.Rank);
			m_DescLabel.text = BBSData.Message;
			
			var hDateTime = DateTime.MinValue;
			// The stored date is read as UTC+9 and converted to local time. If parsing fails, the
			// label shows DateTime.MinValue.
			DateTime.TryParseExact(BBSData.RegistDate + " +09:00", "yyyy-MM-dd HH:mm:ss zzz", new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out hDateTime);
			m_DateLabel.text = hDateTime.ToString("yyyy-MM-dd HH:mm");
			
			// Height starts at 65 and grows by 13 per unit of the message label's relative height.
			// A value of 3 gives 104, and the date is then placed at y = -52.
			height = 65 + Mathf.Round(m_DescLabel.relativeSize.y) * 13;
			
			var pos = m_DateLabel.transform.localPosition;
			pos.y = height * -0.5f;
			m_DateLabel.transform.localPosition = pos;
		}
		
		var sca = m_Bg.transform.localScale;
		sca.y = height;
		m_Bg.transform.localScale = sca;
		
		((BoxCollider)this.gameObject.GetComponent<BoxCollider>()).size = new Vector3(895, height, 0);
		
		// The panel reference is re-read on every redraw from the target that the panel set when
		// it created the row.
		m_PanelTarget = this.gameObject.GetComponent<UIButtonMessage>().target.GetComponent<ClubBoardPanel>();
	}
	
	void OnClickDelBtn(GameObject obj)
	{
		m_PanelTarget.OnClickDelBtn(BBSData);
	}
}
