/*
 * Popup that registers for the back key while enabled and hides itself on back.
 */
using UnityEngine;

public class MsgBoxRecallNotice : MonoBehaviour
{
	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void AppBackButtonClick()
	{
		gameObject.SetActive(false);
	}
}
