/*
 * Shows another player's card and the friendship points gained, and either offers to send a friend
 * request or only confirms. Open picks the yes callback and text ids from the target's state and
 * then calls Render. Render first runs the base rendering, then fills the name, card, stats and
 * point labels.
 */
using System;

public class MsgBoxYN_ReqFriendBehaviour : MsgBoxYNBehaviour
{
	public CardListUIContent m_CardContent;

	public CardStatCtrls m_CardStatCtrls;

	public UILabel m_GetFpLabel;

	public UILabel m_CurFpLabel;

	private FriendInfo m_ReqTarget;

	private bool m_IsAlreadyFriend;

	private Action m_OnCloseWndFunc;

	public void Open(FriendInfo target, Action onCloseWndFunc = null, bool bForceDontRequest = false)
	{
		base.gameObject.SetActive(value: true);
		m_OnCloseWndFunc = onCloseWndFunc;
		m_ReqTarget = target;
		m_IsAlreadyFriend = target.State == FriendInfo.FriendState.ALREADY_FRIEND;
		// For an existing friend, or when a request is forced off, yes only runs the close
		// callback.
		if (m_IsAlreadyFriend || bForceDontRequest)
		{
			m_OnClickYesBtnFunc = onCloseWndFunc;
			m_YesTextID = "ui_ch_button_confirm";
			m_DescID = string.Empty;
		}
		else
		{
			m_OnClickYesBtnFunc = OnReqFriend;
			// The combined delegate runs OnReqFriend first, then the close callback.
			m_OnClickYesBtnFunc += onCloseWndFunc;
			m_YesTextID = "ui_friend_yes";
			m_NoTextID = "ui_friend_no";
			m_DescID = "ui_friend_apply";
		}
		Render();
	}

	protected override void OnClickCloseBtn()
	{
		// The close callback runs before the base close handling.
		if (m_OnCloseWndFunc != null)
		{
			m_OnCloseWndFunc();
		}
		base.OnClickCloseBtn();
	}

	protected override void Render()
	{
		base.Render();
		m_TitleLabel.text = m_ReqTarget.NickName;
		m_CardContent.CardInfo = m_ReqTarget.CardInfo;
		m_CardContent.PrintCategory(CardListUI.eSortCategory.LV);
		m_CardStatCtrls.Print(m_ReqTarget.CardInfo);
		int fpGain = (m_IsAlreadyFriend ? 10 : 5);
		m_GetFpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_friendship_gain"), fpGain);
		// The format gets the current FP and the constant 10000 as its two arguments.
		m_CurFpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_friendship_now"), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.FP, 10000);
	}

	private void OnReqFriend()
	{
		CS_FriendRequest cS_FriendRequest = new CS_FriendRequest();
		cS_FriendRequest.target_account_sid = m_ReqTarget.SID;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cS_FriendRequest);
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}
}
