/*
 * Connects the client to the game server over TCP and sends and receives its encrypted binary
 * messages. A connect attempt first checks that a web URL can be reached, then opens the socket,
 * starts the receive coroutine and waits for the cipher key before sending a login or ping.
 * Received bytes are decrypted and split into messages, and each message goes by reflection to
 * registered receivers and then to this manager. Sent messages are recorded in a wait list that
 * keeps a spinner visible until their responses arrive. Failures retry after one second until
 * m_nReconnectCount passes the allowed count, and then a retry box opens.
 */
using static Cipher;
using DRATADEXHub2Plugin;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public partial class NetworkManager : SingletonBehaviour<NetworkManager>
{
	#region 1. MEMBERS
	const int c_nPort = 16230;
	const int c_nPort_review = 16231;	// QA 형상 port

	public bool IsActivated { get; set; }

	/// <summary>
	/// Counts failed connect and reachability attempts in a row; ShowExceptionMsgBox and
	/// ReShowExceptionWWWMsgBox compare it with the allowed retry count, and a successful connect
	/// sets it back to 0.
	/// </summary>
	int m_nReconnectCount = 0;

	/// <summary>
	/// Account info parsed from the plugin's "user/me" reply; null until that reply succeeds, and
	/// ReqLogin asks for it again while it is null and the player is not a guest.
	/// </summary>
	private JSONObject m_jsonMyInfo = null;
	/// <summary>
	/// Seed for the login cookie; ReqLogin sends no login message while this is null.
	/// </summary>
	private string m_XigncodeCookieSeed = null;

	// system network
	private TcpClient m_TcpClient { get; set; }
	private NetworkStream m_NetworkStream { get; set; }
	public DateTime m_ServerTime { get; set; }
	public TimeSpan m_ServerTimeSpan { get; set; }

	// packet receive
	public byte[] RecvBuf { get { return m_RecvBuf; } }
	public bool IsStarted { get; private set; }
	public bool IsFormalLogined { get; private set; }
	public MsgBoxYNBehaviour ExceptionMsgBox { get { return m_ExceptionMsgBox; } }
	private MsgBoxYNBehaviour m_ExceptionMsgBox = null;
	private MsgBoxNetworkRetry m_RetryMsgBox = null;
	/// <summary>
	/// Number of bytes from an incomplete message kept at the start of m_RecvBuf; the next Read
	/// writes after them.
	/// </summary>
	private int m_CurRecvBufOffset;
	public string Country
	{
		// Falls back to "XX" when no account info is loaded or its "country" field is empty.
		get
		{
			if (m_jsonMyInfo == null)
			{
				return "XX";
			}
			else
			{
				string strCountry = m_jsonMyInfo.GetField("country").str;
				return (string.IsNullOrEmpty(strCountry)) ? "XX" : strCountry;
			}
		}
	}
	/// <summary>
	/// Spinner object shown while responses or wait IDs are pending; it is set in Start, so code
	/// that uses it must run after Start.
	/// </summary>
	private GameObject m_WaitUIObj = null;

	public static int MaxTimeout { get; set; }
	public static int RetryCnt { get; set; }
	#endregion

	#region 2. EVENT_HANDLERS
	/// <summary>
	/// Finishes the asynchronous connect started in CreateTcpClient; the Client check skips
	/// EndConnect when the socket is already gone, and exceptions are only logged because
	/// CreateTcpClient decides success by polling Connected.
	/// </summary>
	private void CreateTcpClientCallback(IAsyncResult asyncResult)
	{
		TcpClient tempTcpClient = asyncResult.AsyncState as TcpClient;
		try
		{
			if (null != tempTcpClient.Client)
				tempTcpClient.EndConnect(asyncResult);
		}
		catch (Exception e)
		{
			Debug.Log("CreateTcpClientCallback Exception " + e.Message);
		}
	}
	#endregion

	#region 3. ETC
	/// <summary>
	/// Uses the QA port only when the chosen server is qa_ja; every other server uses c_nPort.
	/// </summary>
	private int GetPort()
	{
		eServer server = GetServer();
		if (server == eServer.qa_ja)
			return c_nPort_review;
		else
			return c_nPort;
	}

	/// <summary>
	/// A SpecServer value of 0 or more overrides the server set in options; a negative value leaves
	/// the options server in place.
	/// </summary>
	private eServer GetServer()
	{
		eServer server = Singleton<OptionManager>.Instance.Server;
		if (Singleton<OptionManager>.Instance.SpecServer >= 0)
		{
			server = (eServer)Singleton<OptionManager>.Instance.SpecServer;
		}
		return server;
	}
    
	public string GetHost()
	{
		// Looks up the chosen server in m_ServiceIps, so each eServer value used must have an
		// entry there.
		return m_ServiceIps[GetServer()];
	}

	/// <summary>
	/// Returns a connected client, or null when the connect fails, times out or throws. The timeout
	/// is counted in one-second waits.
	/// </summary>
	public TcpClient CreateTcpClient(string host, int port, int timeout)
	{
		try
		{
			TcpClient tempTcpClient = new TcpClient();
			IAsyncResult asyncResult = tempTcpClient.BeginConnect(host, port, CreateTcpClientCallback, tempTcpClient);
			// Any timeout below 3 is raised to 3, so MaxTimeout 0 still waits up to three
			// one-second slices, and MaxTimeout 10 waits up to ten.
			timeout = Math.Max(timeout, 3);
			for (int nIndex = 0; nIndex < timeout; nIndex++)
			{
				asyncResult.AsyncWaitHandle.WaitOne(1000, false);
				// Stops waiting early once the async call completes, whether it succeeded or
				// failed; the Connected check below tells the two apart.
				if (true == asyncResult.IsCompleted || tempTcpClient.Connected)
					break;
			}
			if (tempTcpClient.Connected == false)
			{
				// Closes the client that did not connect so it does not stay open after the method
				// returns null.
				tempTcpClient.Close();
				return null;
			}
			return tempTcpClient;
		}
		catch (Exception e)
		{
			Debug.Log("CreateTcpClient Exception " + e.Message);
			return null;
		}
	}
	#endregion

	#region 4. PROCESS


	// Use this for initialization
	public void Initialize()
	{
		// Resets login state and drops the connection without scheduling a reconnect (argument
		// false), then empties every receiver table.
		IsFormalLogined = false;

		Disconnect(false);
		m_nReconnectCount = 0;
		m_RecvBuf.Initialize();
		m_MsgReciverDic.Clear();
		m_MsgReciverDeregDic.Clear();
		m_ObjDic.Clear();
	}

	private void Start()
	{
		// Start can also be called lazily from TurnOnWaitUI and IsTurnOnWaitUI, so this guard
		// makes sure the UI objects are created only once.
		if (IsStarted == false)
		{
			var prefab = Resources.Load("Prefab/Loading/NetworkWaitPanel") as GameObject;
			var go = Instantiate(prefab) as GameObject;

			m_WaitUIObj = go.GetComponent<NetworkWaitUI>().m_SpinObject;
			IsStarted = true;

			var prefabException = Resources.Load("Prefab/Loading/NetworkMsgBox");
			var goException = Instantiate(prefabException) as GameObject;
			// The message boxes are parented to this manager and kept across scene loads so
			// network errors can be shown in any scene.
			goException.transform.parent = this.transform;
			m_ExceptionMsgBox = goException.GetComponent<MsgBoxYNBehaviour>();
			if (m_ExceptionMsgBox.m_CloseBtn != null)
			{
				m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
			}

			DontDestroyOnLoad(goException);
			goException.SetActive(false);

			// Gives the spinner's response checker references to both boxes so it can open them.
			m_WaitUIObj.GetComponent<CCheckNetResponse>().m_NetExceptionMsgBox = m_ExceptionMsgBox;

			var prefabRetry = Resources.Load("Prefab/Loading/NetworkMsgBoxRetry");
			var goRetry = Instantiate(prefabRetry) as GameObject;
			goRetry.transform.parent = this.transform;
			m_RetryMsgBox = goRetry.GetComponent<MsgBoxNetworkRetry>();

			DontDestroyOnLoad(goRetry);
			m_WaitUIObj.GetComponent<CCheckNetResponse>().m_NetRetryMsgBox = m_RetryMsgBox;

			// Scales all three UI objects by the UIRoot scale when a UIRoot exists; otherwise they
			// keep their prefab scale.
			var uiRoot = GameObject.FindObjectOfType<UIRoot>();
			if (uiRoot != null)
			{
				float ratio = uiRoot.Scale;
				Vector3 ratioScale = new Vector3(ratio, ratio, ratio);
				go.transform.localScale = ratioScale;
				goException.transform.localScale = ratioScale;
				goRetry.transform.localScale = ratioScale;
			}
		}
	}

	public int GetWaitResponseMsgListCount()
	{
		return m_WaitResponseMsgList.Count;
	}

	public int GetWaitIDListCount()
	{
		return m_WaitIDList.Count;
	}

	public int GetReSendMsgListCount()
	{
		return m_WaitLoginMsgs.Count;
	}

	// MSG_COMMAND -> Type 얻기
	public Type GetMsgType(MSG_COMMAND command)
	{
		Type type = null;
		// Returns null for commands with no registered message type; ProcMsgs then skips the
		// message by its declared size.
		return m_MsgTypeDic.TryGetValue(command, out type) ? type : null;
	}

	public void InitByName(string strNickName)
	{
		// Does nothing while a connected client already exists, so calling it again does not open
		// a second socket.
		if (null != m_TcpClient && true == m_TcpClient.Connected)
			return;

		m_UserID = Encoding.ASCII.GetBytes(strNickName);
		
		CreateTcpClientAndLogin();
	}

	/// <summary>
	/// Starts a connect attempt through the reachability check. A null retry count takes RetryCnt.
	/// Retries pass bResetRetryCnt false so that m_nReconnectCount keeps rising across attempts.
	/// </summary>
	private void CreateTcpClientAndLogin(eLoginMode loginMode = eLoginMode.FORMAL, int? retryPopcount = null, bool bResetRetryCnt = true)
	{
		if (bResetRetryCnt == true)
			m_nReconnectCount = 0;

		if (retryPopcount == null)
		{
			retryPopcount = RetryCnt;
		}

		// The nullable count is copied into a local int before it is passed to the coroutine; the
		// lambda still captures the parameter itself.
		int tempRetryCnt = (int)retryPopcount;
		StartCoroutine(CheckWWWConnection(() => { CreateTcpClientConnection(loginMode, (int)retryPopcount); }, null, null, tempRetryCnt));
	}

	private void CreateTcpClientConnection(eLoginMode loginMode, int retryPopcount)
	{
		try
		{
			// Runs on the main thread and blocks it for up to the CreateTcpClient timeout.
			m_TcpClient = CreateTcpClient(this.GetHost(), this.GetPort(), MaxTimeout);

			if (m_TcpClient != null && m_TcpClient.Connected == true)
			{
				Debug.Log("Connect Success by CreateTcpClientConnection");
				// The cipher is reset for each new socket; WaitCrypt waits until its key is ready
				// before sending anything.
				NetCipher.Init();
				// Matches the socket receive buffer to m_RecvBuf, the most that one Read in
				// RecvRoutine can fill.
				m_TcpClient.ReceiveBufferSize = m_RecvBuf.Length;
				m_TcpClient.NoDelay = true;
				m_NetworkStream = m_TcpClient.GetStream();
				TurnOnWaitUI(false, eWaitID.CONNECT);
				m_nReconnectCount = 0;

				// RecvRoutine is started before WaitCrypt so incoming data is already read while
				// the key is awaited.
				StartCoroutine("RecvRoutine");
				StartCoroutine(WaitCrypt(loginMode));

			}
			else
			{
				Debug.Log("Connect fail by CreateTcpClientConnection");

				// Both failure paths disconnect, count the failure and go to ShowExceptionMsgBox,
				// which either retries or gives up.
				Disconnect(true);

				m_nReconnectCount++;
				StartCoroutine(ShowExceptionMsgBox(loginMode, retryPopcount));
			}
		}
		catch (System.Exception e)
		{
			Debug.Log("CreateTcpClientConnection Exception " + e.Message);
			Debug.Log("Connect fail by CreateTcpClientConnection");

			Disconnect(true);

			m_nReconnectCount++;
			StartCoroutine(ShowExceptionMsgBox(loginMode, retryPopcount));
		}
	}

	private IEnumerator WaitCrypt(eLoginMode loginMode)
	{
		// Checks once per frame until the cipher reports its key is set, then sends the message
		// for the login mode.
		while (NetCipher.InitKey == false)
		{
			yield return null;
		}

		if (loginMode == eLoginMode.DUMMY)
		{
			ReqDummyLogin();
		}
		else if (loginMode == eLoginMode.FORMAL)
		{
			ReqLogin();
		}
		else
		{
			// Any mode other than DUMMY or FORMAL only sends a direct ping, which checks the link
			// without logging in.
			var pingMsg = new CS_Ping();
			ReqSendMsg(pingMsg, true);
		}
	}

	private IEnumerator ShowExceptionMsgBox(eLoginMode loginMode, int retryPopcount)
	{
		// With retryPopcount 2, the first and second failures retry after one second and the third
		// (count 3 > 2) opens the retry box and clears the CONNECT wait ID.
		if (m_nReconnectCount > retryPopcount)
		{
			m_RetryMsgBox.Open();
			TurnOnWaitUI(false, eWaitID.CONNECT);
		}
		else
		{
			yield return new WaitForSeconds(1.0f);

			CreateTcpClientAndLogin(loginMode, retryPopcount, false);
		}
	}

	private IEnumerator RecvRoutine()
	{
		// Polls once per fixed update; reading only when DataAvailable is true keeps Read from
		// blocking the main thread.
		while (true)
		{
			// Ends the coroutine once the client or stream is null, so a later connect must start
			// a new RecvRoutine.
			if ((null == m_TcpClient) || (null == m_NetworkStream))
				yield break;

			try
			{
				if (m_NetworkStream.DataAvailable)
				{
					// Appends after the leftover bytes of an incomplete message, so it only reads
					// as many bytes as still fit in the buffer.
					int recvSize = m_NetworkStream.Read(m_RecvBuf, m_CurRecvBufOffset, m_RecvBuf.Length - m_CurRecvBufOffset);
					if (0 < recvSize)
					{
						// 디코딩
						NetCipher.DecryptSelf(ref m_RecvBuf, recvSize, m_CurRecvBufOffset);

						ProcMsgs(recvSize + m_CurRecvBufOffset, m_RecvBuf, ref m_CurRecvBufOffset);
					}
				}
			}
			catch (Exception e)
			{
				Util.HandleException(e, Util.eExceptionType.NET);
				throw e;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Returns true, so RemoveWhere drops the id, when the id is not in m_ObjDic or its object has
	/// been destroyed; a destroyed object's entry is also removed from m_ObjDic.
	/// </summary>
	private bool IsNotExistObj(int id)
	{
		UnityEngine.Object tempObject = null;
		if (m_ObjDic.TryGetValue(id, out tempObject))
		{
			// Unity's overloaded comparison treats a destroyed object as false even though the
			// reference is not null.
			if (tempObject == false)
			{
				m_ObjDic.Remove(id);
				return true;
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs before each batch is dispatched. It drops receivers whose objects were destroyed and
	/// then applies the deregistrations queued by DeregMsgReceiver, so handlers can deregister
	/// while messages are being delivered.
	/// </summary>
	private void CleanReceivers()
	{
		foreach (HashSet<int> hashSet in m_MsgReciverDic.Values)
		{
			int removed = hashSet.RemoveWhere(IsNotExistObj);
			if (removed > 0)
				Debug.Log(string.Format("{0} Receivers are not exist.", removed));
		}

		foreach (var tempPair in m_MsgReciverDeregDic)
		{
			foreach (var id in tempPair.Value)
			{
				RemoveMsgReceiver(tempPair.Key, id);
			}
		}
		m_MsgReciverDeregDic.Clear();
	}

	// 수신된 메시지들을 처리
	private void ProcMsgs(int totalRecvSize, byte[] arRecvBuf, ref int CurRecvBufOffset)
	{
		int iPos = 0;
		// Starts at 0 and is set only when an incomplete message remains, so a batch that ends
		// exactly on a message boundary leaves nothing behind.
		CurRecvBufOffset = 0;

		CleanReceivers();
		int sizeMsgBase = Marshal.SizeOf(typeof(MsgBase));
		while (iPos < totalRecvSize)
		{
			// Not even the header fits yet, so the size cannot be read; the partial header is kept
			// for the next read.
			if ((iPos + sizeMsgBase) > totalRecvSize)
			{
				CurRecvBufOffset = totalRecvSize - iPos;
				Buffer.BlockCopy(arRecvBuf, iPos, arRecvBuf, 0, CurRecvBufOffset);
				break;
			}

			MsgBase tempMsgBase = CNetConverter.ByteArrayToObject<MsgBase>(arRecvBuf, iPos);

			if ((iPos + tempMsgBase.size) > totalRecvSize)
			{
				CurRecvBufOffset = totalRecvSize - iPos;
				Buffer.BlockCopy(arRecvBuf, iPos, arRecvBuf, 0, CurRecvBufOffset);
				break;
			}

			Debug.Log(tempMsgBase);

			Type type = GetMsgType(tempMsgBase.msg);
			if (null == type)
			{
				// An unknown command with size 0 could never move past itself, so the quit box
				// opens and the rest of the batch is dropped.
				if (tempMsgBase.size == 0)
				{
					AppBackButtonManager.Instance.OpenQuitMsgBox("error_network_3");
					break;
				}
				else
					iPos += tempMsgBase.size;

				continue;
			}

			// Builds the message struct of the mapped type from the bytes at iPos.
			object msg = CNetConverter.ByteArrayToObject(arRecvBuf, type, iPos);


			HashSet<int> hashSet = null;
			m_MsgReciverDic.TryGetValue(tempMsgBase.msg, out hashSet);
			if (tempMsgBase.HasAttachedInfo())
			{
				if (null != hashSet)
				{
					// Iterates over a copy because a handler may register receivers and so change
					// the set.
					foreach (int id in hashSet.ToList())
					{
						UnityEngine.Object tempObject = null;
						if (m_ObjDic.TryGetValue(id, out tempObject))
						{
							// Messages with attached info are delivered with the offset of their
							// trailing data; registered receivers go first and the manager itself
							// last.
							ProcMsgAttachedInfo(msg, iPos, tempObject);
						}
					}
				}
				ProcMsgAttachedInfo(msg, iPos, this);
			}
			else
			{
				if (null != hashSet)
				{
					foreach (int id in hashSet.ToList())
					{
						UnityEngine.Object tempObject = null;
						if (m_ObjDic.TryGetValue(id, out tempObject))
						{
							ProcMsg(msg, tempObject);
						}
					}
				}
				ProcMsg(msg, this);
			}

			// Lets pending requests see the reply before iPos moves on to the next message.
			UpdateWaitResponseMsgList(tempMsgBase.msg);

			iPos += tempMsgBase.size;
		}
	}

	private void ProcMsg(object msg, UnityEngine.Object receiver)
	{
		if (receiver == null)
			return;

		try
		{
			// Finds a public or non-public instance method named OnRecv_ plus the message type
			// name; receivers without one are skipped with no error.
			MethodInfo mi = receiver.GetType().GetMethod(string.Format("OnRecv_{0}", msg.GetType().Name), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi != null)
				mi.Invoke(receiver, new object[] { msg });
		}
		catch (TargetInvocationException ex)
		{
			// Unwraps the reflection wrapper so the exception thrown inside the handler reaches
			// the caller.
			if (ex.InnerException != null)
				throw ex.InnerException;
			throw;
		}
	}

	private void ProcMsgAttachedInfo(object msg, int offset, UnityEngine.Object receiver)
	{
		if (receiver == null)
			return;

		try
		{
			MethodInfo mi = receiver.GetType().GetMethod(string.Format("OnRecv_{0}", msg.GetType().Name), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi != null)
				mi.Invoke(receiver, new object[] { msg, offset + CNetConverter.GetSize(msg.GetType()) });
		}
		catch (TargetInvocationException ex)
		{
			if (ex.InnerException != null)
				throw ex.InnerException;
			throw ex;
		}
	}

	// 받고 싶은 MsgCmd를 등록하는 함수
	public void RegMsgReceiver(MSG_COMMAND msgCmd, UnityEngine.Object receiver)
	{
		HashSet<int> hashSet = null;
		if (m_MsgReciverDic.TryGetValue(msgCmd, out hashSet) == false)
		{
			hashSet = new HashSet<int>();
			m_MsgReciverDic.Add(msgCmd, hashSet);
		}

		int id = receiver.GetInstanceID();
		hashSet.Add(id);
		m_ObjDic[id] = receiver;

		if (true == m_MsgReciverDeregDic.TryGetValue(msgCmd, out hashSet))
		{
			hashSet.Remove(id);
		}
	}

	/// <summary>
	/// Removes the id for one command only, and forgets the object only when no other command still
	/// lists it.
	/// </summary>
	private void RemoveMsgReceiver(MSG_COMMAND msgCmd, int id)
	{
		// 해당 MSG_COMMAND에서만 제거
		HashSet<int> hashSet = null;
		if (m_MsgReciverDic.TryGetValue(msgCmd, out hashSet))
		{
			hashSet.Remove(id);
		}

		// 모든 리스트에서 조회가 되지 않는 경우 receiver에서 제거
		foreach (HashSet<int> listReceiver in m_MsgReciverDic.Values)
		{
			if (listReceiver.Contains(id) == true)
			{
				return;
			}
		}

		m_ObjDic.Remove(id);
	}

	/// <summary>
	/// Only queues the removal; it takes effect in CleanReceivers at the start of the next received
	/// batch.
	/// </summary>
	public void DeregMsgReceiver(MSG_COMMAND msgCmd, UnityEngine.Object receiver)
	{
		HashSet<int> hashSet = null;
		if (false == m_MsgReciverDeregDic.TryGetValue(msgCmd, out hashSet))
		{
			hashSet = new HashSet<int>();
			m_MsgReciverDeregDic.Add(msgCmd, hashSet);
		}

		hashSet.Add(receiver.GetInstanceID());
	}

	// 수신된 메시지에 따라서 WaitUI전시를 감소
	private void UpdateWaitResponseMsgList(MSG_COMMAND recvMsgCmd)
	{
		bool bDone = false;
		bool bRemove = false;

		var tempList = m_WaitResponseMsgList.First;
		while (tempList != null)
		{
			var tempNextList = tempList.Next;
			tempList.Value.OnRecv(recvMsgCmd, out bDone, out bRemove);

			if (bRemove == true)
			{
				m_WaitResponseMsgList.Remove(tempList);
				// A removed request also clears main-page request messages tied to this command.
				ClearTmReqMainPageMsgs(recvMsgCmd);
			}
			if (bDone == true)
				break;

			tempList = tempNextList;
		}

		if (m_WaitResponseMsgList.Count == 0 && m_WaitIDList.Count == 0)
		{
			m_WaitUIObj.SetActive(false);
		}
	}

	/// <summary>
	/// After each removal the method calls itself to scan again from the start, so every entry with
	/// the command is removed. The innermost call, which finds no match, hides the spinner when
	/// nothing is pending.
	/// </summary>
	private void RemoveWaitResponse(MSG_COMMAND sendMsgCmd)
	{
		var tempList = m_WaitResponseMsgList.First;
		while (tempList != null)
		{
			var tempNextList = tempList.Next;
			if (tempList.Value.SendMsgCmd == sendMsgCmd)
			{
				m_WaitResponseMsgList.Remove(tempList);
				RemoveWaitResponse(sendMsgCmd);
				return;
			}
			tempList = tempNextList;
		}

		if (m_WaitResponseMsgList.Count == 0 && m_WaitIDList.Count == 0)
		{
			m_WaitUIObj.SetActive(false);
		}
	}

	private bool HasWaitResponse(MSG_COMMAND sendMsgCmd)
	{
		for (var tempList = m_WaitResponseMsgList.First; tempList != null; tempList = tempList.Next)
		{
			if (tempList.Value.SendMsgCmd == sendMsgCmd)
				return true;
		}

		return false;
	}

	public bool HasOnlySpecificWaitResponse(MSG_COMMAND sendMsgCmd)
	{
		// An empty list counts as not waiting only on the given command, so this returns false.
		if (m_WaitResponseMsgList.Count == 0)
			return false;

		for (var tempList = m_WaitResponseMsgList.First; tempList != null; tempList = tempList.Next)
		{
			if (tempList.Value.SendMsgCmd != sendMsgCmd)
				return false;
		}

		return true;
	}

	public MSG_COMMAND GetFirstWaitResponse()
	{
		// C2C_TALK is returned when nothing is pending; callers must treat it as meaning no
		// pending request.
		if (m_WaitResponseMsgList.Count == 0)
			return MSG_COMMAND.C2C_TALK;

		var tempList = m_WaitResponseMsgList.First;
		while (tempList != null)
		{
			return tempList.Value.SendMsgCmd;
		}

		return MSG_COMMAND.C2C_TALK;
	}

	public void ClearWaitResponseMsgList(bool bIncludeOtherWaitIDs = true)
	{
		m_WaitResponseMsgList.Clear();

		// Passing false keeps wait IDs such as CONNECT, and the spinner stays visible only while
		// one of them remains.
		if (bIncludeOtherWaitIDs == true)
		{
			m_WaitIDList.Clear();
			m_WaitUIObj.SetActive(false);
		}
		else
		{
			if (true == m_WaitUIObj.activeSelf)
				m_WaitUIObj.SetActive(m_WaitIDList.Count > 0);
		}
	}

	// WaitUI 전시
	public void TurnOnWaitUI(bool flag, eWaitID waitID = eWaitID.NONE)
	{
		if (!IsStarted)
		{
			Start();
		}

		if (waitID != eWaitID.NONE)
		{
			if (flag)
			{
				m_WaitIDList.Add(waitID);
			}
			else
			{
				m_WaitIDList.Remove(waitID);
			}
		}

		// A true flag always shows the spinner; a false flag hides it only when no pending
		// response or wait ID is left.
		m_WaitUIObj.SetActive(flag ? true : m_WaitResponseMsgList.Count > 0 || m_WaitIDList.Count > 0);
	}

	public bool IsTurnOnWaitUI(eWaitID waitID = eWaitID.NONE)
	{
		if (!IsStarted)
		{
			Start();
		}

		// With no wait ID, reports whether the spinner is visible for any reason; otherwise
		// reports only whether that wait ID is active.
		if (waitID == eWaitID.NONE)
		{
			return m_WaitUIObj.activeSelf;
		}
		return m_WaitIDList.Contains(waitID);
	}

	public void OnApplicationPause(bool bPause)
	{
		Debug.Log(bPause);
	}

	/// <summary>
	/// Retry step for a failed reachability check; it follows the same rule as ShowExceptionMsgBox
	/// and runs the same success action again on retry.
	/// </summary>
	private IEnumerator ReShowExceptionWWWMsgBox(Action onSuccess, int retryPopcount)
	{
		if (m_nReconnectCount > retryPopcount)
		{
			m_RetryMsgBox.Open();
			TurnOnWaitUI(false, eWaitID.CONNECT);
		}
		else
		{
			yield return new WaitForSeconds(1.0f);

			int tempRetryCount = retryPopcount;
			StartCoroutine(CheckWWWConnection(onSuccess, null, null, tempRetryCount));
		}
	}

	// 웹 통신을 체크하는 함수
	private IEnumerator CheckWWWConnection(Action onSuccess, Action onSuccessFirst = null, Action onFailFirst = null, int retryPopcount = 0)
	{
		float fLocalTime = 0;
		float fTimeOut = 3f;
		bool bResult = true;

		TurnOnWaitUI(true, eWaitID.CONNECT);
		using (WWW AssetApp = new WWW(UpdatePatchManager.AppInfoURL))
		{
			yield return AssetApp;
			if (false == bResult || null != AssetApp.error)
			{
				Util.Call_Log("Connect Fail by CheckWWWConnection");
				Disconnect(true);

				if (null != onFailFirst)
					onFailFirst();

				m_nReconnectCount++;
				StartCoroutine(ReShowExceptionWWWMsgBox(onSuccess, retryPopcount));
				yield break;
			}
		}

		// Only one success callback runs: onSuccessFirst when given, otherwise onSuccess.
		if (null != onSuccessFirst)
		{
			onSuccessFirst();
		}
		else if (null != onSuccess)
		{
			onSuccess();
		}
	}

	/// <summary>
	/// Each early return is one step of the login sequence. When account info is missing for a
	/// non-guest, it requests "user/me", whose callback calls this method again. When the cookie
	/// seed is missing, it asks the server for the seed. Only when both are present does it build
	/// and send the login message.
	/// </summary>
	public void ReqLogin()
	{
		if (m_jsonMyInfo == null && false == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
		{
			TurnOnWaitUI(true);

			DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, this.gameObject, "UserMeCallback");

			return;
		}

		if (m_XigncodeCookieSeed == null)
		{
			var reqXignCodeSeed = new CS_XignCodeSeed();
			ReqSendMsg(reqXignCodeSeed);
			return;
		}

		var reqMsg = new CS_XignCodeLogin();

		// Guests log in with GuestUID and accounts with UID; reqMsg.isGuest below carries the same
		// flag.
		byte[] arID = Encoding.ASCII.GetBytes(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest ? DRATADEXHubManager.Instance.GuestUID : DRATADEXHubManager.Instance.UID);
		byte[] arDID = Encoding.ASCII.GetBytes(DRATADEXHubManager.Instance.DID);
		byte[] arSessionKey = Encoding.ASCII.GetBytes(DRATADEXHubManager.Instance.SessionKey);
		byte[] arCountry = Encoding.ASCII.GetBytes(Country);
		byte[] arLanguage = Encoding.ASCII.GetBytes(Util.GetISO639_2LangCode(Application.systemLanguage).ToUpper());
		byte[] arMacAddress = Encoding.ASCII.GetBytes(DRATADEXHubManager.Instance.MacAddress);
		Debug.Log("LoginData" + (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest ? DRATADEXHubManager.Instance.GuestUID : DRATADEXHubManager.Instance.UID) + " " + DRATADEXHubManager.Instance.DID);

		byte iMarket = 1;

		Util.XigncodeSetUserInfo(DRATADEXHubManager.Instance.UID);
		// The cookie built from the server's seed is copied into the login message's key field.
		string xigncode_key_string = Util.XigncodeGetCookie2(m_XigncodeCookieSeed);
		byte[] arXigncodeKeyString = Encoding.ASCII.GetBytes(xigncode_key_string);
		CNetConverter.ByteCopy(arXigncodeKeyString, reqMsg.xigncode_key_string, arXigncodeKeyString.Length);

		byte[] arModel = Encoding.ASCII.GetBytes(SystemInfo.deviceModel);
		byte[] arOperatingSystem = Encoding.ASCII.GetBytes(SystemInfo.operatingSystem);
		byte[] arGameVer = Encoding.ASCII.GetBytes(UpdatePatchManager.SendLocalSavePatchVersion);
        Debug.Log("UpdatePatchManager.SendLocalSavePatchVersion.ToString() " + UpdatePatchManager.SendLocalSavePatchVersion);
		// Guests may have no account info, so hub ID and email are sent empty.
		byte[] arHubID = Encoding.ASCII.GetBytes(m_jsonMyInfo == null ? string.Empty : m_jsonMyInfo.GetField("id").str);
		byte[] arEmail = Encoding.ASCII.GetBytes(m_jsonMyInfo == null ? string.Empty : m_jsonMyInfo.GetField("email").str);
        
        Debug.Log(UpdatePatchManager.LocalSavePatchVersion.ToString());

		CNetConverter.ByteCopy(arID, reqMsg.szID, arID.Length);
		CNetConverter.ByteCopy(arDID, reqMsg.szDID, arDID.Length);
		CNetConverter.ByteCopy(arSessionKey, reqMsg.szSessionKey, arSessionKey.Length);
		reqMsg.isGuest = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest;
		CNetConverter.ByteCopy(arCountry, reqMsg.szCountry, arCountry.Length);
		CNetConverter.ByteCopy(arLanguage, reqMsg.szLanguage, arLanguage.Length);
		reqMsg.nMarket = iMarket;
		CNetConverter.ByteCopy(arModel, reqMsg.szModel, arModel.Length);
		CNetConverter.ByteCopy(arOperatingSystem, reqMsg.szOS, arOperatingSystem.Length);
		CNetConverter.ByteCopy(arGameVer, reqMsg.szGame_Ver, arGameVer.Length);
		CNetConverter.ByteCopy(arHubID, reqMsg.szHubID, arHubID.Length);
		CNetConverter.ByteCopy(arEmail, reqMsg.szEmail, arEmail.Length);
		CNetConverter.ByteCopy(arMacAddress, reqMsg.szMacAddr, arMacAddress.Length);
		// int.Parse throws if GAME_INDEX is not numeric, and the message is then never sent.
		reqMsg.game_index = int.Parse(DRATADEXHub.GAME_INDEX);
		reqMsg.game_language = (byte)Singleton<OptionManager>.Instance.KnownLanguage;

		ReqSendMsg(reqMsg);
	}

	/// <summary>
	/// Fills the same fields as ReqLogin without the cookie step; it is used when WaitCrypt runs in
	/// DUMMY mode.
	/// </summary>
	public void ReqDummyLogin()
	{
		CS_DummyLogin reqMsg = new CS_DummyLogin();
		if (m_jsonMyInfo == null && false == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
		{
			TurnOnWaitUI(true);

			DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, this.gameObject, "UserMeCallback");

			return;
		}

		byte[] arID = Encoding.ASCII.GetBytes(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest ? DRATADEXHubManager.Instance.GuestUID : DRATADEXHubManager.Instance.UID);
		byte[] arDID = Encoding.ASCII.GetBytes(DRATADEXHubManager.Instance.DID);
		byte[] arSessionKey = Encoding.ASCII.GetBytes(DRATADEXHubManager.Instance.SessionKey);
		byte[] arCountry = Encoding.ASCII.GetBytes(Country);
		byte[] arLanguage = Encoding.ASCII.GetBytes(Util.GetISO639_2LangCode(Application.systemLanguage).ToUpper());
		byte[] arMacAddress = Encoding.ASCII.GetBytes(DRATADEXHubManager.Instance.MacAddress);

		byte iMarket = 1;
		byte[] arModel = Encoding.ASCII.GetBytes(SystemInfo.deviceModel);
		byte[] arOperatingSystem = Encoding.ASCII.GetBytes(SystemInfo.operatingSystem);
		byte[] arGameVer = Encoding.ASCII.GetBytes(UpdatePatchManager.SendLocalSavePatchVersion);
		byte[] arHubID = Encoding.ASCII.GetBytes(m_jsonMyInfo == null ? string.Empty : m_jsonMyInfo.GetField("id").str);
		byte[] arEmail = Encoding.ASCII.GetBytes(m_jsonMyInfo == null ? string.Empty : m_jsonMyInfo.GetField("email").str);
     
		CNetConverter.ByteCopy(arID, reqMsg.szID, arID.Length);
		CNetConverter.ByteCopy(arDID, reqMsg.szDID, arDID.Length);
		CNetConverter.ByteCopy(arSessionKey, reqMsg.szSessionKey, arSessionKey.Length);
		reqMsg.isGuest = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest;
		CNetConverter.ByteCopy(arCountry, reqMsg.szCountry, arCountry.Length);
		CNetConverter.ByteCopy(arLanguage, reqMsg.szLanguage, arLanguage.Length);
		reqMsg.nMarket = iMarket;
		CNetConverter.ByteCopy(arModel, reqMsg.szModel, arModel.Length);
		CNetConverter.ByteCopy(arOperatingSystem, reqMsg.szOS, arOperatingSystem.Length);
		CNetConverter.ByteCopy(arGameVer, reqMsg.szGame_Ver, arGameVer.Length);
		CNetConverter.ByteCopy(arHubID, reqMsg.szHubID, arHubID.Length);
		CNetConverter.ByteCopy(arEmail, reqMsg.szEmail, arEmail.Length);
		CNetConverter.ByteCopy(arMacAddress, reqMsg.szMacAddr, arMacAddress.Length);
		reqMsg.game_index = int.Parse(DRATADEXHub.GAME_INDEX);
		reqMsg.game_language = (byte)Singleton<OptionManager>.Instance.KnownLanguage;
		Debug.Log("CS_DummyLogin");
		ReqSendMsg(reqMsg);
	}

	private void UserMeCallback(string strJSON)
	{
		// A reply whose error code is not success is discarded. ReqLogin then finds null again
		// and, for a non-guest, asks again.
		m_jsonMyInfo = new JSONObject(strJSON);
		if (m_jsonMyInfo.IsErrorCodeSuccess() == false)
			m_jsonMyInfo = null;

		TurnOnWaitUI(false);

		ReqLogin();
	}

	public void ClearMyInfo()
	{
		m_jsonMyInfo = null;
	}

	// 메시지 생성 & 전송
	public bool ReqSendMsg(object Msg, bool bDirect = false)
	{
		Debug.Log(Msg);
		byte[] arBuf = CNetConverter.ObjectToByteArray(Msg);
		MsgBase tempMsgBase = CNetConverter.ByteArrayToObject<MsgBase>(arBuf);

		try
		{
			if (m_TcpClient == null || m_NetworkStream == null)
			{
				// Without a connection, a direct ping only reconnects. Any other message is queued
				// for sending after login, and a single Reconnect is scheduled, because IsInvoking
				// stops it being scheduled twice.
				if (bDirect == true && tempMsgBase.msg == MSG_COMMAND.CS_PING)
				{
					ReconnectWithoutLogin();
				}
				else
				{
					AddWaitLoginMsgs(Msg);

					if (IsInvoking("Reconnect") == false)
					{
						Invoke("Reconnect", 0.1f);
					}
				}

				return false;
			}

			if (tempMsgBase.msg != MSG_COMMAND.CS_PING)
			{
				// A non-ping command that already awaits a response is refused, so the same
				// request is not sent twice.
				if (HasWaitResponse(tempMsgBase.msg) == true)
				{
					Debug.Log(string.Format("{0} is already waiting for response.", tempMsgBase.msg.ToString()));
					return false;
				}
			}

			if (bDirect == false)
			{
				CS_Ping pingMsg = new CS_Ping();

				// Ping timestamps key the held messages, so a clash is resolved by incrementing;
				// two sends at timestamp 1000 get keys 1000 and 1001.
				while (m_WaitPingMsgs.ContainsKey(pingMsg.timestamp) == true)
				{
					pingMsg.timestamp++;
				}
				m_WaitPingMsgs.Add(pingMsg.timestamp, Msg);

				arBuf = CNetConverter.ObjectToByteArray(pingMsg);
				tempMsgBase = CNetConverter.ByteArrayToObject<MsgBase>(arBuf);
				Debug.Log("Sending CS_Ping first..");
			}

			// Send Msg(요청) - 인코딩
			NetCipher.EncryptSelf(ref arBuf);
			m_NetworkStream.Write(arBuf, 0, arBuf.Length);

			// 응답대기 메시지 추가
			ResponseMsgInfo responseMsgInfo = ResponseMsgInfo.Create(tempMsgBase.msg);
			if (null != responseMsgInfo)
			{
				m_WaitResponseMsgList.AddLast(responseMsgInfo);
				m_WaitUIObj.SetActive(true);
			}

			return true;
		}
		catch (System.Exception)
		{
			Debug.Log("m_TcpClient.Connected == false");
			Disconnect(true);

			Debug.Log(Msg.GetType());
			// After a failed write, a direct ping schedules ReconnectWithoutLogin and any other
			// message is queued for Reconnect, as on the no-connection path.
			if (bDirect == true && tempMsgBase.msg == MSG_COMMAND.CS_PING)
			{
				Invoke("ReconnectWithoutLogin", 0.1f);
			}
			else
			{
				AddWaitLoginMsgs(Msg);

				if (IsInvoking("Reconnect") == false)
				{
					Invoke("Reconnect", 0.1f);
				}
			}
			

			return false;
		}
	}
	#endregion
}
