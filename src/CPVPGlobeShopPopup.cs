/*
 * Confirmation popup for a globe purchase: OK sends the purchase request and closes, while Cancel
 * only closes.
 */
using UnityEngine;

public class CPVPGlobeShopPopup : MonoBehaviour
{
	public UILabel LabelDesc;
	public Object NetworkReceiver = null;

	void Awake()
	{
		LabelDesc.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_battleball_charge_cash" ) ,  10, 4 );
	}

	private void CancelBtnClick()
	{
		gameObject.SetActive( false );
		Destroy( gameObject );		
	}

	private void OkBtnClick()
	{
		// The optional receiver is registered before sending, so the SC_SHOP_GLOBE reply is routed
		// to it.
		if( NetworkReceiver != null )
		{
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_SHOP_GLOBE, NetworkReceiver );
		}
		
		CS_ShopGlobe packet = new CS_ShopGlobe();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( packet, false );
		
		gameObject.SetActive( false );
		Destroy( gameObject );
	}
}
