/*
 * Lets the device back button close the cash shop page: the page registers with
 * AppBackButtonManager while enabled, and a back press is passed to the shop submenu.
 */
using UnityEngine;

public class BuyCashPage : MonoBehaviour
{
	public ShopSubMenu m_ShopSubMenu;

	private void OnEnable() { AppBackButtonManager.Instance.AddObject(this); }
	private void OnDisable() { AppBackButtonManager.Instance.RemoveObject(this); }

	public void AppBackButtonClick()
	{
		m_ShopSubMenu.OnClickBackBtn();
	}
}
