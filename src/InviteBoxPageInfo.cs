/*
 * FriendInviteContent is one row of a friend invite list: it fills its name and picture from a
 * JSON friend object and requests an app invitation for its uid when clicked. InvitePageBehaviour
 * drives the invite page. It builds the reward rows once from DBManager.VeventList, asks the
 * server for the invite count and ticks each reward that has been reached, pages a Facebook friend
 * list across a fixed set of row objects, and shows a notice after a successful Facebook invite
 * dialog. Both reward passes walk VeventList in the same order and skip the same entries, so a
 * given row index means the same reward in both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendInviteContent : MonoBehaviour
{
	public UILabel m_NameLabel;
	public UITexture m_Picture;
	private string UID { get; set; }
	private string Name { get { return m_NameLabel.text; } set { m_NameLabel.text = value; } }
	private string PicUrl { get; set; }

	private void OnClickInviteBtn()
	{
		SingletonBehaviour<DRATADEXHubManager>.Instance.RequestFBAppInvitation(UID);
	}

	/// <summary>
	/// The picture stays hidden until its download finishes. A friend with no picture URL keeps it
	/// hidden.
	/// </summary>
	public void SetData(JSONObject jsonFriendObj)
	{
		UID = jsonFriendObj.GetField("uid").str;
		Name = jsonFriendObj.GetField("name").str;
		PicUrl = jsonFriendObj.GetField("picture").str;
		m_Picture.gameObject.SetActive(false);
		if (!string.IsNullOrEmpty(PicUrl))
		{
			Debug.Log(string.Format("Facebook PicUrl - {0}", PicUrl));
			StartCoroutine(LoadFriendPictureRoutine(PicUrl));
		}
	}

	/// <summary>
	/// Waits for the request to complete, then shows the picture object with the downloaded
	/// texture.
	/// </summary>
	private IEnumerator LoadFriendPictureRoutine(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		m_Picture.gameObject.SetActive(true);
		m_Picture.mainTexture = www.texture;
	}
}

public class InvitePageBehaviour : MonoBehaviour
{
	private enum eINVITE_APP_TYPE
	{
		FACEBOOK,
		KAKAO,
	}
	
	/// <summary>
	/// Channel values on a 0–255 scale are divided by 255 to fit Unity's 0–1 color range.
	/// </summary>
	private static Color KakaoTitleColor = new Color(254/255.0f, 251/255.0f, 111/255.0f);
	private static Color FacebookTitleColor = new Color(106/255.0f, 163/255.0f, 212/255.0f);

	public GameObject m_RewardBox;
	public GameObject m_FriendBox;
	public UILabel m_RewardSubTitleLabel;
	public UILabel m_InviteCountLabel;
	public List<GameObject> m_RewardContentList;
	public UILocalizeSprite m_FacebookRadioBtnBg;
	public UISprite m_KakaoRadioBtnBg;
	public GameObject m_FacebookObj;
	public GameObject m_KakaoObj;
	public UILabel m_FriendBoxTitleLabel;
	public UIGrid m_FacebookFriendGrid;
	public GameObject m_FriendInviteContentPrefab;
	public List<FriendInviteContent> m_FacebookFriendContentList;
	public UIButton m_FacebookFriendPrevBtn;
	public UIButton m_FacebookFriendNextBtn;
	public UILabel m_FacebookFriendPageLabel;

	private bool m_IsInit = false;
	private eINVITE_APP_TYPE m_CurAppType = eINVITE_APP_TYPE.KAKAO;
	/// <summary>
	/// Page numbers are 1-based. RefreshFacebookPage clamps the current page into the range 1 to
	/// m_FacebookMaxPage.
	/// </summary>
	private int m_FacebookCurPage = 1;
	private int m_FacebookMaxPage = 1;

	private List<JSONObject> m_FacebookFriendInfoList = new List<JSONObject>();

	/// <summary>
	/// Runs its body only once per component. Entries with a negative count are skipped, a count of
	/// 0 sets the subtitle from its Value, and each positive count fills the next reward row in
	/// list order. m_RewardContentList therefore needs at least as many rows as there are
	/// positive-count entries.
	/// </summary>
	private void Init()
	{
		if(m_IsInit == false)
		{
			List<Vevent> list = SingletonBehaviour<DBManager>.Instance.VeventList;
			int contentIndex = 0;
			foreach (var info in list)
			{
				if (info.count < 0)
				{
					continue;
				}
				else if (info.count == 0)
				{
					m_RewardSubTitleLabel.text = 
						string.Format(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_chronostone"), info.Value);
				}
				else
				{
					SetContentInfo(info, m_RewardContentList[contentIndex++]);
				}
			}

			m_IsInit = true;
		}
	}

	/// <summary>
	/// Finds the row's parts by child name and shows the icon or box that matches the reward type.
	/// The count label shows Value only for crystals; every other type shows 1, so crystals with
	/// Value 50 give "x 50" and a card gives "x 1".
	/// </summary>
	private void SetContentInfo(Vevent info, GameObject targetObj)
	{
		UILabel inviteLabel = targetObj.transform.Find("InviteLabel").GetComponent<UILabel>();
		Transform rewardInfo = targetObj.transform.Find("RewardInfo");
		GameObject cashIcon = rewardInfo.Find("CashIcon").gameObject;
		UISprite cardImg = rewardInfo.Find("CardImg").GetComponent<UISprite>();
		UILabel cntLabel = rewardInfo.Find("CntLabel").GetComponent<UILabel>();
		GameObject cardBox = rewardInfo.Find("CARDBOX").gameObject;
		GameObject itemBox = rewardInfo.Find("ITEMBOX").gameObject;

		inviteLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_result"), info.count);
		int cntValue = 1;
		if (info.Content == eMissionRewardType.CRY)
		{
			cashIcon.SetActive(true);
			cntValue = info.Value;
		}
		else if (info.Content == eMissionRewardType.CARD)
		{
			cardImg.gameObject.SetActive(true);
			Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(info.Value);
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(cardImg, charInfo);
		}
		else if (info.Content == eMissionRewardType.CARDBOX)
		{
			cardBox.SetActive(true);
			cardBox.transform.Find("Label").GetComponent<UILabel>().text = 
				SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_character_{0}", info.Value));
		}
		else if (info.Content == eMissionRewardType.ITEMBOX)
		{
			itemBox.SetActive(true);
			itemBox.transform.Find("Label").GetComponent<UILabel>().text =
				SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_item_{0}", info.Value));
		}

		cntLabel.text = string.Format("x {0}", cntValue);
	}

	/// <summary>
	/// Hides the friend box and moves the reward box to x = 0. The receiver for SC_RECOMMEND_COUNT
	/// is registered before the request is sent, so the reply reaches OnRecv_SC_RecommendCount.
	/// </summary>
	public void Open()
	{
		Init();

		m_FriendBox.SetActive(false);
		Vector3 pos = m_RewardBox.transform.localPosition;
		pos.x = 0.0f;
		m_RewardBox.transform.localPosition = pos;
		SelectAppType(eINVITE_APP_TYPE.FACEBOOK);
		m_KakaoRadioBtnBg.gameObject.transform.parent.gameObject.SetActive(false); //Withdraw Kakao app.

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_RECOMMEND_COUNT, this);
		CS_RecommendCount msg = new CS_RecommendCount();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
	}

	private void OnRecv_SC_RecommendCount(SC_RecommendCount msg)
	{
		// Deregisters so that each Open handles exactly one count reply.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_RECOMMEND_COUNT, this);
		OnResponseInviteCount(msg.count);
	}

	/// <summary>
	/// Ticks GetCheck on each positive-count reward row the player has reached. With cnt 3 and
	/// reward counts 1 and 5, only the first row is checked.
	/// </summary>
	private void OnResponseInviteCount(int cnt)
	{
		gameObject.SetActive(true);
		m_InviteCountLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("friend_invitation_success"), cnt);

		List<Vevent> list = SingletonBehaviour<DBManager>.Instance.VeventList;
		int contentIndex = 0;
		foreach (var info in list)
		{
			if (info.count <= 0)
			{
				continue;
			}
			else
			{
				GameObject targetObj = m_RewardContentList[contentIndex++];
				targetObj.transform.Find("GetCheck").gameObject.SetActive(cnt >= info.count);
			}
		}
	}

	private void OnClickKakaoInviteBtn()
	{
		if (!Util.SendKakaoAppLink())
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null,
				"friend_invitation_main", "friend_invitation_kakaotalk_error");
		}
	}

	private void OnClickFacebookInviteBtn()
	{
		SingletonBehaviour<DRATADEXHubManager>.Instance.RequestFBInviteDialog(OnResponseFBInviteDialog);
	}

	private void OnClickFacebookRadioBtn()
	{
		SelectAppType(eINVITE_APP_TYPE.FACEBOOK);
	}

	private void OnClickKakaoRadioBtn()
	{
		SelectAppType(eINVITE_APP_TYPE.KAKAO);
	}

	private void SelectAppType(eINVITE_APP_TYPE appType)
	{
	}

	/// <summary>
	/// Forces at least one page and keeps the current page inside 1 to max. Prev and next are
	/// enabled only where a page exists in that direction, and the label reads like "2 / 4".
	/// </summary>
	private void RefreshFacebookPage(bool isInit, bool bPrintPage = true)
	{
		m_FacebookMaxPage = Mathf.Max(m_FacebookMaxPage, 1);
		if (m_FacebookCurPage < 1)
			m_FacebookCurPage = 1;
		else if (m_FacebookCurPage > m_FacebookMaxPage)
			m_FacebookCurPage = m_FacebookMaxPage;
		m_FacebookFriendPrevBtn.SetEnableWithOtherWidgets(m_FacebookCurPage > 1, isInit);
		m_FacebookFriendNextBtn.SetEnableWithOtherWidgets(m_FacebookCurPage < m_FacebookMaxPage, isInit);
		m_FacebookFriendPageLabel.text = string.Format("{0} / {1}", m_FacebookCurPage, m_FacebookMaxPage);

		if (bPrintPage == true)
			PrintCurPage();
	}

	private void OnClickNextBtn()
	{
		m_FacebookCurPage++;
		RefreshFacebookPage(false);
	}
	
	private void OnClickPrevBtn()
	{
		m_FacebookCurPage--;
		RefreshFacebookPage(false);
	}

	/// <summary>
	/// Row i on page p shows friend number rows × (p − 1) + i. With 5 rows, page 2 shows friends 5
	/// to 9. Rows past the end of the list are hidden.
	/// </summary>
	private void PrintCurPage()
	{
		int itemBoxCnt = m_FacebookFriendContentList.Count;

		for (int i = 0; i < itemBoxCnt; i++)
		{
			FriendInviteContent itemObj = m_FacebookFriendContentList[i];
			int curIdx = (itemBoxCnt * (m_FacebookCurPage - 1)) + i;

			if (m_FacebookFriendInfoList.Count > curIdx)
			{
				itemObj.gameObject.SetActive(true);
				itemObj.SetData(m_FacebookFriendInfoList[curIdx]);
			}
			else
			{
				itemObj.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Replaces the friend list with the entries of the "users" array. The page count rounds up: 12
	/// friends over 5 rows gives 12 / 5 = 2 pages, plus one for the remainder of 2, so 3 pages. The
	/// view then returns to page 1.
	/// </summary>
	private void OnRecvFBInvitationList(JSONObject jsonObject)
	{
		var users = jsonObject.GetField("users");
		m_FacebookFriendInfoList.Clear();
		foreach (object user in users.list)
		{
			m_FacebookFriendInfoList.Add(user as JSONObject);
		}

		int friendCnt = m_FacebookFriendInfoList.Count;
		int facebookFriendContentCnt = m_FacebookFriendContentList.Count;
		m_FacebookMaxPage = friendCnt / facebookFriendContentCnt;
		if (m_FacebookFriendInfoList.Count % facebookFriendContentCnt > 0)
			m_FacebookMaxPage++;
		m_FacebookCurPage = 1;
		RefreshFacebookPage(false);
	}
	
	/// <summary>
	/// The sent notice appears only when the response reports success, the main menu exists, and
	/// the first receiver is not the text "null".
	/// </summary>
	private void OnResponseFBInviteDialog(JSONObject jsonObject)
	{
		Debug.Log(jsonObject.ToString());

		if (jsonObject.IsErrorCodeSuccess() == true)
		{
			if (MenuMain.instance != null)
			{
				ArrayList receiversList = jsonObject.GetField("receivers").list;
				if (receiversList.Count > 0 && receiversList[0].ToString() != "null")
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "friend_invitation_main", "friend_invitation_invite_send");
			}
		}
	}
}
