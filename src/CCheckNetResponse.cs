/*
 * Tracks how long the client has waited on server replies and steps in once the wait passes
 * ServerDelayTime seconds. FixedUpdate adds each fixed time step while the component is enabled,
 * and both enabling and disabling reset the count. If only a ping is still pending, the retry box
 * opens. Any other pending wait disables this component and opens an error box whose confirm
 * clears pending waits, reinitializes the network manager and loads the login scene.
 */
using UnityEngine;

public class CCheckNetResponse : MonoBehaviour
{
	float fLocalTime;

	public MsgBoxYNBehaviour	m_NetExceptionMsgBox;
	public MsgBoxNetworkRetry	m_NetRetryMsgBox;

	private static float m_ServerDelayTime = 10f;

	public static float	ServerDelayTime		{
		get	{ return m_ServerDelayTime; } 
		set { m_ServerDelayTime = value; }
	}

	bool OpenMsgBox		{
		get { return m_NetExceptionMsgBox.gameObject.activeSelf || m_NetRetryMsgBox.gameObject.activeSelf; }
	}

	void OnEnable()
	{
		fLocalTime = 0;
	}

	void OnDisable()
	{
		fLocalTime = 0;
	}

	void FixedUpdate()
	{
		fLocalTime += Time.fixedDeltaTime;

		// While either box is showing, no new box opens, though the timer keeps counting.
		if (fLocalTime > ServerDelayTime && !OpenMsgBox)
		{
			if(SingletonBehaviour<NetworkManager>.Instance.GetWaitResponseMsgListCount() == 0)
			{
				return;
			}

			// 타임아웃이긴 한데 PING만 오래 기다리는 경우엔 사용자한테 재시도 물어보기.
			if (SingletonBehaviour<NetworkManager>.Instance.HasOnlySpecificWaitResponse(MSG_COMMAND.CS_PING))
			{
				m_NetRetryMsgBox.Open();
				return;
			}

			Debug.Log(string.Format("Server Not Response  during {0} secs for Waiting {1}", 
				                    ServerDelayTime, SingletonBehaviour<NetworkManager>.Instance.GetFirstWaitResponse()));

			gameObject.SetActive(false);

            m_NetExceptionMsgBox.Open(OkClickNotResponse, "network_error_title", "error_network_3");
			if(m_NetExceptionMsgBox.m_CloseBtn != null)
				m_NetExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
		}
	}
	
	void OkClickNotResponse()
	{
		SingletonBehaviour<NetworkManager>.Instance.ClearWaitResponseMsgList(true);
		SingletonBehaviour<NetworkManager>.Instance.Initialize();

		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
	}
}
