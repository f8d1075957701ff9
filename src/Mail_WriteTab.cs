/*
 * Shows the friend list in write-mail mode while this tab is active. Enabling the tab requests the
 * list and opens the panel in the request's callback, and disabling it closes the panel.
 */
using UnityEngine;
public class Mail_WriteTab : MonoBehaviour
{
	private void OnEnable()
	{
		Singleton<FriendListManager>.Instance.ReqFriendList(false, delegate
		{
			MenuMain.instance.FriendListPanel.OpenSafe(true, FriendListPanel.FriendListState.WRITE_MAIL, FriendListPanel.FriendListSubState.NONE);
		}, false);
	}
	private void OnDisable()
	{
		MenuMain.instance.FriendListPanel.OpenSafe(false, FriendListPanel.FriendListState.WRITE_MAIL, FriendListPanel.FriendListSubState.NONE);
	}
}
