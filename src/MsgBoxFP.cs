/*
 * Shows the pending JoinFP from FriendListManager once, then clears it. Closing the popup, or
 * opening it with nothing pending, advances the direct-show popup queue and asks MenuMain to open
 * the following notice popups in a fixed order.
 */
using UnityEngine;

public class MsgBoxFP : MonoBehaviour
{
	public UILabel m_DescLabel = null;
	public FPRewardBehaviour m_FP = null;
	public UILabel m_PrevLabel = null;
	public UILabel m_NextLabel = null;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void AppBackButtonClick()
	{
		OnClickCloseBtn();
	}
	
	void OnClickCloseBtn()
	{
		// Reports this popup to the queue before deactivating it.
		SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(gameObject);
		gameObject.SetActive(false);

		if (MenuMain.instance != null)
		{
			MenuMain.instance.OpenQuietDailyEventPopup();
			// 팝업 출력 큐잉
			MenuMain.instance.OpenDailyEventPopup();
			MenuMain.instance.OpenNewuserRewardNoticePopup();
			// 등급 변화 보상
			MenuMain.instance.OpenRankRewardNoticePopup(false);
		}
	}

	public void Open()
	{
		var fp = Singleton<FriendListManager>.Instance.JoinFP;
		if (fp > 0)
		{
			m_DescLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_party_matching_number"), Singleton<FriendListManager>.Instance.JoinCount);
			m_FP.SetData(fp);
			var currFP = PlayerAssetManager.Instance.FP;
			// The previous value is derived: current FP 150 with 30 gained shows 120 then 150.
			m_PrevLabel.text = (currFP - fp).ToString();
			m_NextLabel.text = currFP.ToString();

			// Cleared here so a later Open with nothing pending goes straight to OnClickCloseBtn.
			Singleton<FriendListManager>.Instance.JoinFP = 0;
			Singleton<FriendListManager>.Instance.JoinCount = 0;

			gameObject.SetActive(true);

			SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(gameObject, 2);
			SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
		}
		else
		{
			OnClickCloseBtn();
		}
	}
}
