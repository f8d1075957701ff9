/*
 * Exit confirmation popup. Each time it is enabled it refills the title, message and three button
 * labels from DBManager text keys. Its handlers quit the application, open a more-games dialog
 * through the hub manager, or hide the popup (both cancel and close do this).
 */
using UnityEngine;

public class MsgBoxExit : MonoBehaviour
{
	public UIButtonMessage BtnExit = null;
	public UIButtonMessage BtnCancel = null;
	public UIButtonMessage BtnMore = null;
	public UILabel LabelTitle = null;
	public UILabel LabelDesc = null;

	void OnEnable()
	{
		LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("game_end_title");
		LabelDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("game_end_confirm");
		BtnExit.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("game_end_exit");
		BtnCancel.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel");
		BtnMore.transform.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("game_end_other_game");
	}

	void ExitBtnClick()
	{
		Application.Quit();
	}

	void MoreBtnClick()
	{
		SingletonBehaviour<DRATADEXHubManager>.Instance.OpenDialogMoreGame();
	}

	void CancelBtnClick()
	{
		gameObject.SetActive(false);
	}

	void CloseBtnClick()
	{
		gameObject.SetActive(false);
	}
}
