/*
 * Shows one mail as a row in a scroll list. The scroll list supplies a MailData through
 * UpdateScrollItem, and assigning Mail redraws the whole row through RefreshInfo: read state,
 * reward preview, remaining time and the lock chain. The reward preview picks a child object named
 * after the reward type and fills it through a helper for each type. Clicks on the row or its
 * receive button go to the mail panel, which passes them to the read tab.
 */
using UnityEngine;


public class MailListItem : UIScrollListItemBase {
	public UISprite m_Bg;
    public GameObject m_NewIconObj;
    public UILabel m_SubjectLabel;
    public UILabel m_NicknameLabel;
    public GameObject m_ReceiveBtnObj;
    public GameObject m_RewardObj;
    public UISprite m_ExpireTimeIcon;
    public UILabel m_ExpireTimeLabel;
	public UISprite m_SprChainErasable;	 

    MailData m_Mail;
    /// <summary>
    /// Setting this always redraws the row, so any change to the data needs another assignment or a
    /// RefreshInfo call to show up.
    /// </summary>
    public MailData Mail
    {
        get { return m_Mail; }
        set
        {
            m_Mail = value;
            RefreshInfo();
        }
    }
    public override void UpdateScrollItem()
    {
        MailData data = dataObject as MailData;
        Mail = data;
    }

    public void RefreshInfo()
    {
		m_NewIconObj.SetActive(Mail.SealState == eMailSealState.NEW);
        m_SubjectLabel.text = Mail.Subject;
        m_NicknameLabel.text = Mail.Nickname;
        // The receive button shows only for NEW or READ mail that carries a reward; READ_AND_GET
        // and NONE-reward mail hide it.
        m_ReceiveBtnObj.SetActive(
			(Mail.SealState == eMailSealState.NEW || Mail.SealState == eMailSealState.READ) &&
            Mail.RewardType != eRewardType.NONE);
        // Only NEW mail is drawn at full opacity; every other seal state dims the text, icon and
        // background to 0.3.
        float alpha = (Mail.SealState == eMailSealState.NEW) ? 1.0f : 0.3f;
        m_Bg.alpha = alpha;
        m_SubjectLabel.alpha = alpha;
        m_NicknameLabel.alpha = alpha;
        m_ExpireTimeIcon.alpha = alpha;
        m_ExpireTimeLabel.alpha = alpha;

        // A null ExpireTime means the server sent no time limit, so the unlimited text is shown
        // instead of a countdown.
        m_ExpireTimeLabel.text = Mail.ExpireTime == null ?
            DBManager.Instance.GetText("ui_mail_remain_time_unlimited") :
            UIUtil.ConvertToRemainTimeForMail(Mail.ExpireTime.Value);
        // The reward child is found by the enum name of the reward type. If it returns null, none
        // of the reward display below runs.
        Transform rewardItem = m_RewardObj.transform.ActivateChildWithName(Mail.RewardType.ToString());
        if (rewardItem != null)
        {
            // The count label is filled first; the box, selection and some other branches below
            // then overwrite it with a name. For CARD, CASH, ITEM and VSTONE a count of 5 shows as
            // "*5".
            string rewardCount = Mail.RewardCount.ToString();
            if (Mail.RewardType == eRewardType.CARD ||
                Mail.RewardType == eRewardType.CASH ||
                Mail.RewardType == eRewardType.ITEM ||
                Mail.RewardType == eRewardType.VSTONE)
                rewardCount = "*" + rewardCount;
            rewardItem.GetComponentInChildren<UILabel>().text = rewardCount;
            if (Mail.RewardType == eRewardType.CARD)
            {
                ResourceManager.Instance.SetCharThumbnailImgSpr(rewardItem.GetComponentInChildren<UISprite>(),
                    DBManager.Instance.GetCharacter(Mail.RewardCardID), 0, true);
            }
            else if (Mail.RewardType == eRewardType.SKIN)
            {
                SetSkinMailItem(rewardItem, Mail);
            }
            else if (Mail.RewardType == eRewardType.ITEM)
            {
                // For ITEM rewards RewardCardID holds the stone id, wrapped in a SpiritStone with
                // a count of 1 for the icon.
                rewardItem.GetComponentInChildren<SpiritStoneBehaviour>().StoneInfo = new SpiritStone(0, Mail.RewardCardID, 1, false);
            }
            else if (Mail.RewardType == eRewardType.ITEMBOX)
            {
                Boxitem item = DBManager.Instance.GetBoxItem(Mail.RewardCardID);
                if (item != null)
                {
                    rewardItem.GetComponentInChildren<UILabel>().text = DBManager.Instance.GetText(string.Format("box_name_item_{0}", item.Box_id));
                }
            }
            else if (Mail.RewardType == eRewardType.CARDBOX)
            {
                Box box = DBManager.Instance.GetBox(Mail.RewardCardID);
                if (box != null)
                {
                    rewardItem.GetComponentInChildren<UILabel>().text = DBManager.Instance.GetText(string.Format("box_name_character_{0}", box.Box_id));
                }
            }
			else if (Mail.RewardType == eRewardType.BUFF)
			{
				SetBuffMailItem(rewardItem, Mail);
			}
            else if (Mail.RewardType == eRewardType.EVENTBOX)
            {
                SetEventBoxMailItem(rewardItem, Mail);
            }
            else if (Mail.RewardType == eRewardType.CARDSEL)
            {
                rewardItem.GetComponentInChildren<UILabel>().text = DBManager.Instance.GetText(string.Format("sl_ct_na_{0}", Mail.RewardCardID));
            }
            else if (Mail.RewardType == eRewardType.ITEMSEL)
			{
				rewardItem.GetComponentInChildren<UILabel>().text = DBManager.Instance.GetText(string.Format("sl_ct_na_{0}", Mail.RewardCardID));
            }
            //읽으면 어둡게 표현
            UIWidget[] widgets = rewardItem.GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                // Only READ_AND_GET mail dims the reward; NEW and READ keep it at full opacity.
                widget.alpha = Mail.SealState == eMailSealState.READ_AND_GET ? 0.3f : 1.0f;
            }
        }
		
		bool isErasable = IsErasable();	// 우편삭제가 불가할 경우만 표시
		m_SprChainErasable.gameObject.SetActive(!isErasable);
    }
	
	/// <summary>
	/// Fills the buff reward slot. The buff row is looked up by RewardCount (server param1), not by
	/// RewardCardID. Nothing changes if that row is missing.
	/// </summary>
	void SetBuffMailItem(Transform Parent, MailData MainInfo)
	{
		BuffItem info = DBManager.Instance.GetBuffItem(MainInfo.RewardCount);
		
		if(info != null)
		{
			UILabel buffDay = Parent.Find("LabelDay").GetComponent<UILabel>();
			// buff_time is divided by 24 for the day label, so 72 becomes 3.
			buffDay.text = string.Format(DBManager.Instance.GetText("ui_buffevent_day_title"), info.buff_time/24);
			
			UILabel buffValue = Parent.Find("LabelDouble").GetComponent<UILabel>();
			buffValue.text = string.Format("x{0}", info.buff_multiple);
			
			// All type children are hidden first, then only the one named after buff_type is
			// shown.
			foreach(Transform type in Parent.Find("Type"))
			{
				type.gameObject.SetActive(false);
			}
			
			Parent.Find("Type").Find(info.buff_type.ToString()).gameObject.SetActive(true);
		}
	}
	
    void SetEventBoxMailItem(Transform Parent, MailData MainInfo)
    {
        EventBox eb = DBManager.Instance.GetEventBoxInfo(MainInfo.RewardCardID);

        if (eb != null)
        {
            UILabel label = Parent.Find("Label").GetComponent<UILabel>();
            label.text = DBManager.Instance.GetText(eb.Eb_Name);

            UISprite sprite = Parent.Find("Img").GetComponent<UISprite>();
            sprite.atlas = ThumbnailAtlasManager.Instance.GetEventBoxIconAtlas();
            sprite.spriteName = eb.Eb_Icon;
            sprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Shows the skin name and the base character's thumbnail, drawn with the skin index that the
    /// base character gives for this skin key.
    /// </summary>
    void SetSkinMailItem(Transform Parent, MailData MainInfo)
    {
		CharacterSkin info = DBManager.Instance.GetCharacterSkin(MainInfo.RewardCardID);
		
		if(info != null)
		{
			Parent.GetComponentInChildren<UILabel>().text = DBManager.Instance.GetText(info.skinName_id_Symbol);
			
			Character baseInfo = DBManager.Instance.GetCharacter(info.base_id);
			byte skinIdx = (byte)baseInfo.GetSkinIdx(info.Key);
			ResourceManager.Instance.SetCharThumbnailImgSpr(Parent.GetComponentInChildren<UISprite>(), baseInfo, 0, false, null, 0, skinIdx);
		}
    }

    void OnClickReceiveBtn()
    {
        MenuMain.instance.MailPanel.OnClickMailListItemReceiveBtn(this);
    }
    void OnClickBody()
    {
        MenuMain.instance.MailPanel.OnClickMailListItemBody(this);
    }
	
	/// <summary>
	/// A mail with no reward can always be erased. A cash mail stays locked until its reward is
	/// taken (READ_AND_GET); a mail with a reward that is not cash can always be erased.
	/// </summary>
	public bool IsErasable()
	{
		if(Mail.RewardType == eRewardType.NONE)
			return true;
		
		if(Mail.SealState != eMailSealState.READ_AND_GET && Mail.IsCash)
			return false;

        return true;
	}
}
