/*
 * Registers with AppBackButtonManager while enabled, so the back button hides this panel.
 */
using UnityEngine;

public class SortOptionPanel : MonoBehaviour
{	
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject( this );
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject( this );
	}

	public void AppBackButtonClick()
	{
		gameObject.SetActive( false );
	}
}
