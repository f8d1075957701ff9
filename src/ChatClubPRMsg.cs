/*
 * Registers with the back-button manager while enabled. A back press asks the parent ChatPanel to
 * close the PR message and then hides this object.
 */
using UnityEngine;

public class ChatClubPRMsg : MonoBehaviour 
{ 
    void OnEnable() { AppBackButtonManager.Instance.AddObject(this); }
    void OnDisable() { AppBackButtonManager.Instance.RemoveObject(this); }

	public void AppBackButtonClick()
	{
		transform.parent.GetComponent<ChatPanel>().OnClickClosePrMsg(); 
	    gameObject.SetActive(false);
	}
}
