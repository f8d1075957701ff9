using System;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
    /// <summary>
    /// Cooldown in seconds between main-page message requests; m_NextTmReqMainPageMsgs holds the
    /// earliest time the next request may go out.
    /// </summary>
    private const int c_nReqMainPageMsgsCoolTm = 60;
    private const int c_nPort = 16230;
    private const int c_nPort_review = 16231;

    /// <summary>
    /// Null means no request has been made yet, so the first one is not delayed.
    /// </summary>
    private DateTime? m_NextTmReqMainPageMsgs = null;
	private int m_nReconnectCount = 0;
	private JSONObject m_jsonMyInfo = null;

    private string m_XigncodeCookieSeed = null;

	/// <summary>
	/// Stream and client belong to the same connection.
	/// </summary>
	private TcpClient m_TcpClient = null;
	private NetworkStream m_NetworkStream = null;
	private MsgBoxYNBehaviour m_ExceptionMsgBox = null;
	private MsgBoxNetworkRetry m_RetryMsgBox = null;

	// 리시브버퍼 남아있는것 체크하기위한 오프셋
	private int m_CurRecvBufOffset = 0;

	private GameObject m_WaitUIObj = null;

    private string guestUid;
    private JSONObject m_jsonBind;
    private bool saveUseGuest;

    private static Action s_CallbackA;
    private static Action s_CallbackB;
    private static Action s_CallbackC;
}
