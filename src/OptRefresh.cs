/*
 * Registered with the back-button manager while enabled, and a back press deactivates this object.
 */
using UnityEngine;

public class OptRefresh : MonoBehaviour 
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
