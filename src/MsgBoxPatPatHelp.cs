/*
 * Registers with the back-button manager while enabled and hides itself when the back button is
 * pressed.
 */
using UnityEngine;

public class MsgBoxPatPatHelp : MonoBehaviour {

	void OnEnable() {

		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable() {

		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void AppBackButtonClick() {
		
		gameObject.SetActive(false);
	}
}
