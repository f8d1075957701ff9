/*
 * Registers with the back-button manager while enabled, and a back press asks the linked enchant
 * popup to close it.
 */
using UnityEngine;

public class DefinitePopup : MonoBehaviour
{
	public SSEnchantPopupUI m_SSEnchantPopupUI;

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
		m_SSEnchantPopupUI.CloseDefPopup();
	}
}
