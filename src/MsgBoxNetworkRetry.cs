using UnityEngine;

/// <summary>
/// The box asking whether to try again when the server has not answered a ping for a while. Retry
/// drops the link and logs in again; the requests still waiting are sent again after the login. A
/// ping answered while the box is open means the link works again, and the box closes.
/// </summary>
public class MsgBoxNetworkRetry : MonoBehaviour
{
	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void OnRecvPing(long timestamp)
	{
		gameObject.SetActive(false);
	}

	private void OnClickRetryBtn()
	{
		gameObject.SetActive(false);
		SingletonBehaviour<NetworkManager>.Instance.Disconnect(true);
		SingletonBehaviour<NetworkManager>.Instance.Reconnect();
	}
}
