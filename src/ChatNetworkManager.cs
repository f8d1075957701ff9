/*
 * Keeps one encrypted TCP session to the chat server. It decodes incoming bytes into typed
 * messages and hands each one, by reflection, to an OnRecv_<TypeName> method on registered
 * receivers and on this component, then turns chat and system packets into ChatMessage objects for
 * whichever chat UI is showing. Connecting always goes through the same chain:
 * CreateTcpClientAndLogin, then an HTTP reachability check in CheckWWWConnection, then
 * CreateTcpClientConnection, which logs in and starts RecvRoutine, which in turn starts
 * PingRoutine. When m_TcpClient or m_NetworkStream is null the session counts as broken, and
 * SetBrokenState shows that on the UI indicators. Each failure closes both objects, raises
 * m_nReconnectCount and, after one second, either retries or shows an error once the count passes
 * the retry limit.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;
using static Cipher;

public class ChatNetworkManager : SingletonBehaviour<ChatNetworkManager>
{
	public bool IsActivated
	{
		get;
		set;
	}
	public static int MaxTimeout
	{
		get;
		set;
	}

	public static int RetryCnt
	{
		get;
		set;
	}

	/// <summary>
	/// Private parameterless constructor, so no other code can create this component with new.
	/// </summary>
	ChatNetworkManager() { }

	/// <summary>
	/// Completion callback for an asynchronous connect whose state object is the TcpClient.
	/// EndConnect is skipped when the client no longer holds a socket.
	/// </summary>
	void CreateTcpClientCallback(System.IAsyncResult asyncResult)
	{
		TcpClient tcpClient = asyncResult.AsyncState as TcpClient;
		if (tcpClient.Client == null)
			return;

		tcpClient.EndConnect(asyncResult);
	}

	/////////////////////////////////////////////////////////////
	// Member Variable for connnection
	/////////////////////////////////////////////////////////////	
	const int c_nPort = 9700;
	/// <summary>
	/// GetPort uses this port only when the effective server is eServer.qa_ja. Every other server
	/// uses c_nPort.
	/// </summary>
	const int c_nPort_review = 9701;
	/// <summary>
	/// Goes up by one on every failed connect, send or reachability check, and is reset to 0 only
	/// after a successful connect. ShowExceptionMsgBox and ReShowExceptionWWWMsgBox compare it with
	/// the retry limit to decide whether to retry again.
	/// </summary>
	int m_nReconnectCount;
	TcpClient m_TcpClient = null;
	NetworkStream m_NetworkStream = null;
	/// <summary>
	/// Number of bytes from an incomplete message that the previous ProcMsgs pass moved to the
	/// front of m_RecvBuf. The next Read appends after them.
	/// </summary>
	int m_CurRecvBufOffset = 0;
	/// <summary>
	/// Also set as the socket's ReceiveBufferSize. Handlers for messages with attached info read
	/// their extra data from this buffer through RecvBuf, before the next Read overwrites it.
	/// </summary>
	byte[] m_RecvBuf = new byte[65536];


	/// <summary>
	/// Holds messages that could not be written because the connection was missing or failed. Start
	/// and ReSendMsgCoroutine empty it.
	/// </summary>
	List<System.Object> m_ReSendMsgList = new List<System.Object>();


	int GetPort()
	{
		return (GetServer() == eServer.qa_ja ? c_nPort_review : c_nPort);
	}

	eServer GetServer()
	{
		// A SpecServer value of zero or more overrides the configured server. A negative value
		// keeps OptionManager.Server.
		eServer server = Singleton<OptionManager>.Instance.Server;
		if (Singleton<OptionManager>.Instance.SpecServer >= 0)
			server = (eServer)Singleton<OptionManager>.Instance.SpecServer;
		return server;
	}

	/// <summary>
	/// Tears the session down: it closes the stream and client, drops every receiver registration
	/// and buffered message, and pushes a CLEAR system message. RecvRoutine is not stopped here
	/// directly; it sees the null stream on its next tick and exits. The final SetBrokenState call
	/// then shows the broken indicators without flashing.
	/// </summary>
	public void Initialize()
	{
		if (m_NetworkStream != null)
			m_NetworkStream.Close();
		m_NetworkStream = null;

		if (m_TcpClient != null)
			m_TcpClient.Close();
		m_TcpClient = null;

		m_RecvBuf.Initialize();

		m_MsgReciverDic.Clear();
		m_MsgReciverDeregDic.Clear();
		m_ObjDic.Clear();

		m_UnShowedMsg.Clear();

		// Goes through SendChatMessage like any other message, so an open chat panel receives it.
		// Otherwise it lands in m_UnShowedMsg, which was just emptied.
		var cm = new ChatMessage();
		cm.ChatType = eChatType.SYSTEM;
		cm.ChatSystemType = eChatSystemType.CLEAR;
		SendChatMessage(cm);
		SetBrokenState();
	}

	bool m_IsStart = false;
	public bool IsStarted
	{
		get { return m_IsStart; }
		private set { m_IsStart = value; }
	}
	/// <summary>
	/// The m_IsStart guard loads the saved on/off flags only once. When no value is saved, normal
	/// chat defaults to C_ON and club chat to C_OFF.
	/// </summary>
	void Start()
	{
		if (m_IsStart == false)
		{
			m_IsStart = true;
			m_NormalChatOnF = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveChatOnNormal), C_ON);
			m_ClubChatOnF = PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveChatOnClub), C_OFF);

		}

		// ClearReSend
		m_ReSendMsgList.Clear();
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
		return m_ReSendMsgList.Count;
	}

	/// <summary>
	/// If a connected client already exists, the normal-chat switch is simply sent again, and
	/// OnConnect fires when the SC_Talk_Switch reply arrives. Otherwise a full connect is started.
	/// </summary>
	public void InitChat(System.Action OnConnect = null)
	{
		// 이미 첫연결이 아닐때.
		if (m_TcpClient != null && m_TcpClient.Connected)
		{
			m_OnConnect = OnConnect;

			// 다시 보냄.
			CS_Talk_Switch msg = new CS_Talk_Switch();
			msg.type = 0;
			msg.on = (byte)m_NormalChatOnF;
			ReqSendMsg(msg);
			return;
		}

		m_OnConnect = OnConnect;
		// With no callback, retryPopcount is -1, so ShowExceptionMsgBox gives up quietly after the
		// first failure with no popup. With a callback it is 0, so the first failure (count 1 > 0)
		// shows the error.
		CreateTcpClientAndLogin(m_OnConnect == null ? -1 : 0);

	}
	// retryPopcount은 값이 작을경우 에러 팝업을 바로 띄움 -1이면 실패하더라도 수행(Ping)
	public void CreateTcpClientAndLogin(int retryPopcount = 0, bool responseChatmsg = false)
	{
		base.StartCoroutine(
			CheckWWWConnection(() =>
															{
				CreateTcpClientConnection( retryPopcount, responseChatmsg );
			},
			responseChatmsg)
			);
	}

	/// <summary>
	/// Order matters on success. The cipher is reset before ReqLogin makes the first encrypted
	/// write. The socket buffer is matched to m_RecvBuf. The counter is cleared before login, and
	/// RecvRoutine must be running to receive the SC_Set_Player reply.
	/// </summary>
	void CreateTcpClientConnection(int retryPopcount, bool responseChatmsg )
	{
		try
		{
			m_TcpClient = NetworkManager.Instance.CreateTcpClient(NetworkManager.Instance.GetHost(), GetPort(), MaxTimeout);
			if (m_TcpClient != null && m_TcpClient.Connected)
			{
				// Called on every new connection, before any EncryptSelf or DecryptSelf call on
				// the new stream.
				ChatNetCipher.Init();
				m_TcpClient.ReceiveBufferSize = m_RecvBuf.Length;
				m_TcpClient.NoDelay = true;
				m_NetworkStream = m_TcpClient.GetStream();

				m_nReconnectCount = 0;
				ReqLogin();
				// Started by name so that StopCoroutine("RecvRoutine") in the failure paths can
				// stop it.
				StartCoroutine("RecvRoutine");
				SetBrokenState();
				return;
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(("CreateTcpClientConnection Exception " + e.Message));
		}

		// Reached both when CreateTcpClient returns no connected client and when it throws. The
		// state is cleared so that every other method sees the session as broken.
		Debug.Log("Connect fail by CreateTcpClientConnection");
		if (m_TcpClient != null)
			m_TcpClient.Close();
		if (m_NetworkStream != null)
			m_NetworkStream.Dispose();

		m_TcpClient = null;
		m_NetworkStream = null;
		SetBrokenState( true );

		++m_nReconnectCount;

		StopCoroutine("RecvRoutine");
		
		// The choice between retrying and giving up is made one second later in
		// ShowExceptionMsgBox, which uses the count raised just above.
		StartCoroutine( ShowExceptionMsgBox(retryPopcount, responseChatmsg ));
	}

	/// <summary>
	/// A negative retryPopcount means no retry and no error display. Otherwise it retries the whole
	/// chain while m_nReconnectCount &lt;= retryPopcount. For example, with retryPopcount 2 the
	/// failures at counts 1 and 2 retry, and the failure at count 3 shows the error. That error is
	/// a system chat line when responseChatmsg is set, or else a modal box with its close button
	/// hidden.
	/// </summary>
	IEnumerator ShowExceptionMsgBox(int retryPopcount, bool responseChatmsg)
	{
		yield return new WaitForSeconds(1.0f);

		if (retryPopcount < 0)
		{
			SetBrokenState();
            yield break;
        }

        if (m_nReconnectCount > retryPopcount)
		{
			SetBrokenState();
            if ( responseChatmsg)
            {
                // 시스템 메시지
                var cm = new ChatMessage();
                cm.ChatType = eChatType.SYSTEM;
                cm.ChatSystemType = eChatSystemType.NOTICE;
                string temp = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_error");
                cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);
                SendChatMessage(cm);
            }
            else
            {
			  SingletonBehaviour<NetworkManager>.Instance.ExceptionMsgBox.Open(null, string.Empty, "ch_chat_server_error");
			  
              if (SingletonBehaviour<NetworkManager>.Instance.ExceptionMsgBox.m_CloseBtn != null)
                  SingletonBehaviour<NetworkManager>.Instance.ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
            }
		}
		else
		{
				SetBrokenState( true);
				CreateTcpClientAndLogin(retryPopcount, responseChatmsg);
		}
	}

	/// <summary>
	/// The broken state is not passed in; it is derived from the connection fields, and the ping
	/// loop is stopped whenever the session is broken. Each indicator is expected to carry a
	/// TweenAlphaGroup. With flash, the tween restarts; without it, the tween is disabled and every
	/// child widget is forced back to full alpha.
	/// </summary>
	void SetBrokenState(bool flash = false)
	{
		bool isBrokening = m_TcpClient == null || m_NetworkStream == null;

		if (isBrokening == true)
			StopCoroutine("PingRoutine");

		List<GameObject> gameobjs = new List<GameObject>();
		if (MenuMain.instance != null)
			gameobjs.Add(MenuMain.instance.ChatServerBroken);
		if (PopupPanelManager.Instance != null)
			gameobjs.Add(PopupPanelManager.Instance.m_ChatServerBroken);
		if (ClubMainPanel.Instance != null)
			gameobjs.Add(ClubMainPanel.Instance.m_ChatBrokenState);


		foreach (var gameobj in gameobjs)
		{
			gameobj.SetActive(isBrokening);
			TweenAlphaGroup alphaGroup = gameobj.GetComponent<TweenAlphaGroup>();
			if (flash == true)
			{
				alphaGroup.Reset();
				alphaGroup.Play(true);
			}
			else
			{
				alphaGroup.enabled = false;

				List<UIWidget> widgets = new List<UIWidget>(gameobj.GetComponentsInChildren<UIWidget>());
				foreach (var widget in widgets) 
				{
					widget.alpha = 1.0f;
				}
			}
		} // end foreach
		 
		
	}

	/// <summary>
	/// Polls once per fixed update and calls Read only when DataAvailable is true, so the main
	/// thread never blocks on the socket. For example, with 3 leftover bytes and a read of 100,
	/// bytes 3 to 102 are decrypted and ProcMsgs sees 103 bytes starting at offset 0.
	/// </summary>
	IEnumerator RecvRoutine()
	{
		StartCoroutine("PingRoutine");

		while (true)
		{
			if (m_TcpClient == null || m_NetworkStream == null)
			{
				SetBrokenState();
				break;
			}

			if (m_NetworkStream.DataAvailable)
			{
				int size = m_NetworkStream.Read(m_RecvBuf, m_CurRecvBufOffset, (m_RecvBuf.Length - m_CurRecvBufOffset));
				if (size > 0)
				{
					// Only the newly read range is decrypted. The leftover bytes at the front were
					// already decrypted in the previous pass.
					ChatNetCipher.DecryptSelf(ref m_RecvBuf, size, m_CurRecvBufOffset);
					ProcMsgs(size + m_CurRecvBufOffset, m_RecvBuf, ref m_CurRecvBufOffset);
				}
			}

			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Every 10 seconds it sends the current normal-chat switch. If the socket has died, the write
	/// throws inside ReqSendMsg, which starts the reconnect path.
	/// </summary>
	IEnumerator PingRoutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(10.0f);		// 10초

			CS_Talk_Switch msg = new CS_Talk_Switch();
			msg.type = 0;
			msg.on = (byte)m_NormalChatOnF;
			ReqSendMsg(msg);
		}
	}

	public List<string> Notice
	{
		get { return m_NoticeList; }
	}

	public long Channel
	{
		get;
		private set;
	}

	/// <summary>
	/// 클랜 채널에 입장한 상태인가?
	/// </summary>
	public bool IsClubChannelOpen
	{
		get;
		private set;
	}

	// ========================================================
	// 메시지 수신
	// ========================================================	

	/// <summary>
	/// Tcp 유저 패킷 버퍼
	/// </summary>
	public byte[] RecvBuf
	{
		get { return m_RecvBuf; }
	}

	/// <summary>
	/// Predicate for RemoveWhere. It returns true when the id has no object in m_ObjDic, or when
	/// that object has been destroyed, which Unity's bool conversion reports as false. A destroyed
	/// entry is also removed from m_ObjDic.
	/// </summary>
	bool IsNotExistObj(int id)
	{
		UnityEngine.Object obj = null;
		if (m_ObjDic.TryGetValue(id, out obj))
		{
			if (!obj)
			{
				m_ObjDic.Remove(id);
				return true;
			}
			else
				return false;
		}
		else
			return true;
	}

	/// <summary>
	/// Runs at the start of every ProcMsgs batch. Queued deregistrations are applied here, before
	/// dispatch begins, so handlers that deregister during dispatch do not change a HashSet while
	/// ProcMsgs is looping over it.
	/// </summary>
	void CleanReceivers()
	{
		foreach (var receivers in m_MsgReciverDic.Values)
		{
			int res = receivers.RemoveWhere(IsNotExistObj);
			if (res > 0)
				Debug.Log(string.Format("{0} Receivers are not exist.", res));
		}

		// 등록 해제
		foreach (var it in m_MsgReciverDeregDic)
		{
			foreach (var id in it.Value)
			{
				RemoveMsgReceiver(it.Key, id);
			}
		}
		m_MsgReciverDeregDic.Clear();
	}

	/// <summary>
	/// Each message begins with a MsgBase header whose size field covers the whole message.
	/// Incomplete data is moved to the front of the buffer for the next read. For example, with 103
	/// bytes where the first message is 60 bytes and the second header says 50, 60+50 &gt; 103, so
	/// the last 43 bytes move to offset 0 and CurRecvBufOffset becomes 43.
	/// </summary>
	void ProcMsgs(int totalRecvSize, byte[] arRecvBuf, ref int CurRecvBufOffset)
	{
		int curRecvSize = 0;
		// Reset first, so a batch made only of complete messages leaves no leftover bytes.
		CurRecvBufOffset = 0;

		// 청소
		CleanReceivers();

		int sizeofMsgBase = Marshal.SizeOf(typeof(MsgBase));
		while (curRecvSize < totalRecvSize)
		{
			if ((curRecvSize + sizeofMsgBase) > totalRecvSize)
			{
				CurRecvBufOffset = totalRecvSize - curRecvSize;
				System.Buffer.BlockCopy(arRecvBuf, curRecvSize, arRecvBuf, 0, CurRecvBufOffset);
				break;
			}

			// The header is read from the same start offset as the typed message, so msgBase.size
			// includes the header itself.
			MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(arRecvBuf, curRecvSize);
			if (curRecvSize + msgBase.size > totalRecvSize)
			{
				CurRecvBufOffset = totalRecvSize - curRecvSize;
				System.Buffer.BlockCopy(arRecvBuf, curRecvSize, arRecvBuf, 0, CurRecvBufOffset);
				break;
			}
			Debug.Log(msgBase);

			// Commands with no known type are skipped by their size. A size of 0 could never
			// advance the loop, so the quit box is opened and the batch ends instead.
			System.Type t = NetworkManager.Instance.GetMsgType(msgBase.msg);
			if (t == null)
			{
				if (msgBase.size == 0)
				{
					AppBackButtonManager.Instance.OpenQuitMsgBox("error_network_3");
					break;
				}
				curRecvSize += msgBase.size;
				continue;
			}
			object msg = CNetConverter.ByteArrayToObject(arRecvBuf, t, curRecvSize);

			// 메시지 처리
			HashSet<int> receivers = null;
			m_MsgReciverDic.TryGetValue(msgBase.msg, out receivers);
			// For these messages, handlers also get an offset equal to the message start plus the
			// struct's fixed size. That offset points at the trailing data in RecvBuf, which
			// OnRecv_SC_System_Message reads.
			if (msgBase.HasAttachedInfo())
			{
				if (receivers != null)
				{
					foreach (var receiver in receivers)
					{
						UnityEngine.Object obj = null;
						if (m_ObjDic.TryGetValue(receiver, out obj))
						{
							ProcMsgAttachedInfo(msg, curRecvSize, obj);
						}
					}
				}

				// This component always receives each message after the registered receivers,
				// whether or not any are registered.
				ProcMsgAttachedInfo(msg, curRecvSize, this);
			}
			else
			{
				if (receivers != null)
				{
					foreach (var receiver in receivers)
					{
						UnityEngine.Object obj = null;
						if (m_ObjDic.TryGetValue(receiver, out obj))
						{
							ProcMsg(msg, obj);
						}
					}
				}

				ProcMsg(msg, this);
			}

			// Runs after every dispatched message, including ones that no receiver handled.
			UpdateWaitResponseMsgList(msgBase.msg);

			// 다음 메시지
			curRecvSize += msgBase.size;
		}
	}

	/// <summary>
	/// Looks up an instance method of any visibility named OnRecv_ plus the message type name,
	/// taking a single argument. Receivers without that method ignore the message silently. The
	/// null check uses Unity equality, so destroyed objects are skipped.
	/// </summary>
	void ProcMsg(object msg, UnityEngine.Object receiver)
	{
		if (receiver == null)
			return;

		System.Reflection.MethodInfo mInfo = receiver.GetType().GetMethod(string.Format("OnRecv_{0}", msg.GetType().Name), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		if (mInfo != null)
			mInfo.Invoke(receiver, new object[] { msg });
	}

	/// <summary>
	/// Same lookup as ProcMsg, but the handler must take two arguments: the message and the offset
	/// of its attached data.
	/// </summary>
	void ProcMsgAttachedInfo(object msg, int offset, UnityEngine.Object receiver)
	{
		if (receiver == null)
			return;

		System.Reflection.MethodInfo mInfo = receiver.GetType().GetMethod(string.Format("OnRecv_{0}", msg.GetType().Name), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		if (mInfo != null)
			mInfo.Invoke(receiver, new object[] { msg, offset + CNetConverter.GetSize(msg.GetType()) });
	}

	/// <summary>
	/// Maps a command to the instance IDs of its receivers. The IDs are resolved through m_ObjDic.
	/// </summary>
	Dictionary<MSG_COMMAND, HashSet<int>> m_MsgReciverDic = new Dictionary<MSG_COMMAND, HashSet<int>>();
	/// <summary>
	/// Deregistrations waiting for the next CleanReceivers call.
	/// </summary>
	Dictionary<MSG_COMMAND, HashSet<int>> m_MsgReciverDeregDic = new Dictionary<MSG_COMMAND, HashSet<int>>();
	/// <summary>
	/// One entry per receiver object, shared by every command that object is registered for.
	/// </summary>
	Dictionary<int, UnityEngine.Object> m_ObjDic = new Dictionary<int, UnityEngine.Object>();

	/// <summary>
	/// 메시지 수신자 등록
	/// </summary>
	/// <param name="msgCmd"> 수신하는 메시지 </param>
	/// <param name="receiver"> 메세지 수신자 </param>
	public void RegMsgReceiver(MSG_COMMAND msgCmd, UnityEngine.Object receiver)
	{
		HashSet<int> receivers = null;
		if (m_MsgReciverDic.TryGetValue(msgCmd, out receivers) == false)
		{
			receivers = new HashSet<int>();
			m_MsgReciverDic.Add(msgCmd, receivers);
		}
		int id = receiver.GetInstanceID();
		receivers.Add(id);
		m_ObjDic[id] = receiver;

		// Reg와 Dereg를 동시 등록하면 Reg가 우선이다.
		if (m_MsgReciverDeregDic.TryGetValue(msgCmd, out receivers) == true)
		{
			receivers.Remove(id);
		}
	}

	/// <summary>
	/// Drops the object from m_ObjDic only when no other command still lists its id.
	/// </summary>
	void RemoveMsgReceiver(MSG_COMMAND msgCmd, int id)
	{
		HashSet<int> receivers = null;
		if (m_MsgReciverDic.TryGetValue(msgCmd, out receivers) == true)
		{
			receivers.Remove(id);
		}

		foreach (HashSet<int> receiver in m_MsgReciverDic.Values)
		{
			if (receiver.Contains(id))
			{
				return;
			}
		}

		m_ObjDic.Remove(id);
	}

	/// <summary>
	/// 메시지 수신자 등록 해제
	/// </summary>
	/// <param name="msgCmd"> 수신자가 등록되어있는 메시지 </param>
	/// <param name="receiver"> 메세지 수신자 </param>
	public void DeregMsgReceiver(MSG_COMMAND msgCmd, UnityEngine.Object receiver)
	{
		HashSet<int> receivers = null;
		if (m_MsgReciverDeregDic.TryGetValue(msgCmd, out receivers) == false)
		{
			receivers = new HashSet<int>();
			m_MsgReciverDeregDic.Add(msgCmd, receivers);
		}
		receivers.Add(receiver.GetInstanceID());
	}

	/// <summary>
	/// Entries come from ResponseMsgInfo.Create for each sent command that returns one, oldest
	/// first.
	/// </summary>
	LinkedList<ResponseMsgInfo> m_WaitResponseMsgList = new LinkedList<ResponseMsgInfo>();
	HashSet<eWaitID> m_WaitIDList = new HashSet<eWaitID>();

	// 새로운 패킷이 수신되었으면 wait 체크 정리
	void UpdateWaitResponseMsgList(MSG_COMMAND recvMsgCmd)
	{
		bool bStopCheck = false;
		bool bRemove = false;

		{
			var curNode = m_WaitResponseMsgList.First;
			while (curNode != null)
			{
				var nextNode = curNode.Next;    // curNode가 제거될 수 있으니 미리 구해둠 

				curNode.Value.OnRecv(recvMsgCmd, out bStopCheck, out bRemove);

				// 리스트에서 제거
				if (bRemove == true)
					m_WaitResponseMsgList.Remove(curNode);

				// 체크 중단 요청
				if (bStopCheck == true)
					break;

				// next
				curNode = nextNode;
			}
		}

		if (m_WaitResponseMsgList.Count == 0 && m_WaitIDList.Count == 0)
		{
		
		}
	}

	/// <summary>
	/// Removes only the first (oldest) entry that matches the command.
	/// </summary>
	void RemoveWaitResponse(MSG_COMMAND sendMsgCmd)
	{
		{
			var curNode = m_WaitResponseMsgList.First;
			while (curNode != null)
			{
				var nextNode = curNode.Next;    // curNode가 제거될 수 있으니 미리 구해둠 

				// 제거
				if (curNode.Value.SendMsgCmd == sendMsgCmd)
				{
					m_WaitResponseMsgList.Remove(curNode);
					break;
				}

				// next
				curNode = nextNode;
			}
		}

		if (m_WaitResponseMsgList.Count == 0 && m_WaitIDList.Count == 0)
		{
		
		}
	}

	public void ClearWaitResponseMsgList()
	{
		m_WaitResponseMsgList.Clear();
		m_WaitIDList.Clear();
	}

	/// <summary>
	/// On resume, if the connection objects still exist, reachability is checked before the
	/// normal-chat switch is sent, because the socket may have died during the pause.
	/// </summary>
	public void OnApplicationPause(bool bPause)
	{
		if (!bPause)
		{
			if (m_TcpClient != null && m_NetworkStream != null)
			{
				CS_Talk_Switch msg = new CS_Talk_Switch();
				msg.type = 0;
				msg.on = (byte)m_NormalChatOnF;

				StartCoroutine( CheckDummyTcpClient( msg) );
			}
		}
	}

	/// <summary>
	/// On the first successful check, only onSuccessFirst runs, sending the message. A failed check
	/// queues the message. The later retries run without the first-time callbacks, so a later
	/// success calls CreateTcpClientAndLogin instead.
	/// </summary>
	IEnumerator CheckDummyTcpClient(object sendMsg)
	{
		if( sendMsg == null)
		{
			yield break;
		}

		StartCoroutine( CheckWWWConnection(() =>
							{ 
								CreateTcpClientAndLogin(RetryCnt ); 
							}, false,
							() =>
							{
								ReqSendMsg( sendMsg);
							},
							() => m_ReSendMsgList.Add( sendMsg)));
					
	}
	

	/// <summary>
	/// Uses the same give-up logic as ShowExceptionMsgBox, but with RetryCnt as the limit, and it
	/// repeats only the HTTP check followed by onSuccess.
	/// </summary>
	IEnumerator ReShowExceptionWWWMsgBox(System.Action onSuccess, bool responseChatMsg) 
	{
		yield return new WaitForSeconds(1.0f);

		if (m_nReconnectCount > RetryCnt)
		{
			SetBrokenState();
			if (responseChatMsg)
			{
				// 시스템 메시지
				var cm = new ChatMessage();
				cm.ChatType = eChatType.SYSTEM;
				cm.ChatSystemType = eChatSystemType.NOTICE;
				string temp = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_message_error");
				cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);
				SendChatMessage(cm);
			}
			else
			{

				SingletonBehaviour<NetworkManager>.Instance.ExceptionMsgBox.Open(null, string.Empty, "ch_chat_server_error");
				if (SingletonBehaviour<NetworkManager>.Instance.ExceptionMsgBox.m_CloseBtn != null)
					SingletonBehaviour<NetworkManager>.Instance.ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			SetBrokenState( true );
			StartCoroutine( CheckWWWConnection( onSuccess, responseChatMsg)); 	
		}
	}

	/// <summary>
	/// Uses an HTTP fetch of UpdatePatchManager.AppInfoURL as a gate before any TCP work. On
	/// failure it closes the TCP objects, runs onFailFirst, counts the failure, flashes the
	/// indicators and schedules a retry. On success it runs onSuccessFirst if given, else
	/// onSuccess, never both.
	/// </summary>
	IEnumerator CheckWWWConnection( System.Action onSuccess, bool responseChatMsg, 
				System.Action onSuccessFirst = null, System.Action onFailFirst = null )
	{
		bool result = true;
		using (WWW AssetApp = new WWW(UpdatePatchManager.AppInfoURL))
		{
			yield return AssetApp;
			if(result == false || AssetApp.error != null )
			{
				if( m_TcpClient != null)
					m_TcpClient.Close();
				if( m_NetworkStream != null)
					m_NetworkStream.Dispose();

				m_TcpClient = null;
				m_NetworkStream = null;

				if( onFailFirst != null)
					onFailFirst();
				++m_nReconnectCount;
				SetBrokenState( true );
				
            				StartCoroutine(ReShowExceptionWWWMsgBox( onSuccess, responseChatMsg ));
				yield break;
			}
			
		}


		if( onSuccessFirst != null)
		{
			onSuccessFirst();
			yield break;
		}
		else if (onSuccess != null)
		{
			onSuccess();
			yield break;
		}
	}

	/// <summary>
	/// The server answers with SC_Set_Player, which OnRecv_SC_Set_Player handles.
	/// </summary>
	public void ReqLogin()
	{
		CS_Set_Player msg = new CS_Set_Player();
		msg.account_sid = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle; 
		ReqSendMsg(msg); 
	}

	/// <summary>
	/// On result 0, the saved switches are sent in order on one message object: type 0 for normal
	/// chat, then type 1 for club chat.
	/// </summary>
	void OnRecv_SC_Set_Player(SC_Set_Player msg2)
	{
		// 첫 연결시 초기화인데 원래 안되고 있었음 리뉴얼 일때... 
		if( msg2.result == 0)
		{// 0: 일반채팅. 1: 클럽채팅		
			CS_Talk_Switch msg = new CS_Talk_Switch();
			msg.type = 0;
			msg.on = (byte)m_NormalChatOnF;
			ReqSendMsg(msg);
		
			msg.type = (byte)1;
			msg.on = (byte)m_ClubChatOnF;
			ReqSendMsg(msg);
		}
	}


	/// <summary>
	/// Returns true only after the bytes are written. When there is no connection, the message is
	/// queued and a reconnect starts that reports failure as a chat line. When the write throws,
	/// everything is torn down, the message is queued and Reconnect runs 0.1 seconds later.
	/// </summary>
	public bool ReqSendMsg(object Msg)
	{
		try
		{
			if (m_TcpClient == null || m_NetworkStream == null)
			{
				m_ReSendMsgList.Add(Msg);
				CreateTcpClientAndLogin(RetryCnt, true);
				return false;
			}
			byte[] pokBuf = CNetConverter.ObjectToByteArray(Msg);
			// The header is read before EncryptSelf, because after encryption the buffer no longer
			// holds the plain command.
			var msgHeader = CNetConverter.ByteArrayToObject<MsgBase>(pokBuf);
			ChatNetCipher.EncryptSelf(ref pokBuf);
			m_NetworkStream.Write(pokBuf, 0, pokBuf.Length);



			var wmi = ResponseMsgInfo.Create(msgHeader.msg);
			if (wmi != null)
				m_WaitResponseMsgList.AddLast(wmi);

			return true;
		}
		catch (System.Exception)
		{
			Debug.Log("m_TcpClient.Connected == false");
			if (m_TcpClient != null)
				m_TcpClient.Close();
			if (m_NetworkStream != null)
				m_NetworkStream.Dispose();

			m_TcpClient = null;
			m_NetworkStream = null;
			SetBrokenState(true);

			// Stops the read loop, which would otherwise keep polling until it noticed the null
			// stream.
			StopCoroutine("RecvRoutine");

			m_ReSendMsgList.Add(Msg);
			Debug.Log(Msg.GetType());
			++m_nReconnectCount;
			// Invoke is called by name, so the reconnect starts later from Unity's scheduler
			// rather than inside this call.
			Invoke("Reconnect", 0.1f);
			return false;
		}
	}

	void Reconnect()
	{
		CreateTcpClientAndLogin( RetryCnt, true);
	}

	/// <summary>
	/// Resends one queued message per frame, then empties the queue.
	/// </summary>
	IEnumerator ReSendMsgCoroutine()
	{
		foreach (var SendMsg in m_ReSendMsgList)
		{
			ReqSendMsg(SendMsg);
			yield return null;
		}
		m_ReSendMsgList.Clear();
	}

	// ========================================================
	// 채팅 메시지 보내기
	// ========================================================	

	public const int c_MAX_CHATLOG = 50;
	/// <summary>
	/// These values are stored in PlayerPrefs and sent as the CS_Talk_Switch on byte.
	/// </summary>
	public const int C_ON = 1, C_OFF = 0;
	/// <summary>
	/// Both keys pass through OptionManager.GetPlayerPrefsKey before use.
	/// </summary>
	const string c_SaveChatOnNormal = "SaveChatOnNormal";
	const string c_SaveChatOnClub = "SaveChatOnClub";
	int m_NormalChatOnF = 0;
	int m_ClubChatOnF = 0;

	/// <summary>
	/// One-shot callback. The first SC_Talk_Switch reply invokes it and clears it, and InitChat
	/// overwrites it.
	/// </summary>
	System.Action m_OnConnect = null;
	void OnRecv_SC_Talk_Switch(SC_Talk_Switch msg)
	{
		if (m_OnConnect != null)
		{
			m_OnConnect();
			m_OnConnect = null;
		}
	}

	/// <summary>
	/// Result 0 shows the continuous-input text. Any other result shows the report-ban text.
	/// </summary>
	void OnRecv_SC_Talk_Ignore(SC_Talk_Ignore msg)
	{
		//도배 방지일 경우, 일반 채팅으로 삽입
		var cm = new ChatMessage();   // The message.
		cm.ChatType = eChatType.SYSTEM;
		cm.ChatSystemType = eChatSystemType.NOTICE;
		string temp = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_continuous_input_fail");
		if (msg.result != 0)
		{
			temp = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_report_ban_content");
		}
		cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);  // The text tagged with color and swatshdrawer 

		SendChatMessage(cm);
	}

	/// <summary>
	/// A negative channel means the club channel: it sets IsClubChannelOpen and shows the club
	/// text, while Channel keeps its old value. Non-negative channels update Channel. A failed join
	/// shows the full-channel error with the channel number.
	/// </summary>
	void OnRecv_SC_Channel_Join(SC_Channel_Join msg)
	{
		if (msg.result == 0)
		{
			var cm = new ChatMessage();   // The message.
			cm.ChatType = eChatType.SYSTEM;
			cm.ChatSystemType = eChatSystemType.CHANNEL_ENTER;
			string temp = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_channel_enter"), msg.channel);
			if (msg.channel < 0)
			{
				IsClubChannelOpen = true;
				cm.ChatSystemType = eChatSystemType.CLUB_CHANNEL_IN;
				temp = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_chat_enter_success");
			}
			else
			{
				Channel = msg.channel;
			}

			cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);  // The text tagged with color and swatshdrawer 

			SendChatMessage(cm);
		}
		else
		{
			var cm = new ChatMessage();   // The message.
			cm.ChatType = eChatType.SYSTEM;
			cm.ChatSystemType = eChatSystemType.NOTICE;
			string temp = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_channel_full_error"), msg.channel);
			cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);  // The text tagged with color and swatshdrawer 

			SendChatMessage(cm);
		}

	}

	/// <summary>
	/// Only the club flag reacts here. Leaving a normal channel does not change Channel.
	/// </summary>
	void OnRecv_SC_Channel_Disconnect(SC_Channel_Disconnect msg)
	{
		if (msg.result == 0)
		{
			if (msg.channel < 0)
			{
				IsClubChannelOpen = false;
			}
		}
	}

	/// <summary>
	/// Types other than 1 and 2 leave temp null, which string.Format renders as empty, so the line
	/// shows only the system writer prefix.
	/// </summary>
	void OnRecv_SC_Club_System_Message(SC_Club_System_Message msg)
	{
		var cm = new ChatMessage();   // The message.
		cm.ChatType = eChatType.SYSTEM;
		cm.ChatSystemType = eChatSystemType.NOTICE;
		string temp = null;
		switch (msg.type)
		{
			case 1:
				temp = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_chat_change_master");
				break;
			case 2:
				temp = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_chat_change_notice");
				break;
		}

		cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);  // The text tagged with color and swatshdrawer 

		SendChatMessage(cm);
	}

	/// <summary>
	/// A club_sid of 0 closes the club channel and any other value opens it. A system line is shown
	/// only when this changes the flag.
	/// </summary>
	void OnRecv_SC_Change_ClubInfo(SC_Change_ClubInfo msg)
	{
		Debug.Log(string.Format("SC_Change_ClubInfo {0} {1}", msg.account_sid, msg.club_sid));
		var beforeOpen = IsClubChannelOpen;
		if (msg.club_sid == 0)
		{
			IsClubChannelOpen = false;
		}
		else
		{
			IsClubChannelOpen = true;
		}
		// 채널상태가 변했을 때, 시스템 메시지가 나와야한다.
		if (beforeOpen != IsClubChannelOpen)
		{
			var cm = new ChatMessage();   // The message.
			cm.ChatType = eChatType.SYSTEM;
			string temp = SingletonBehaviour<DBManager>.Instance.GetText("ui_club_chat_enter_success");
			if (IsClubChannelOpen == true)
			{
				cm.ChatSystemType = eChatSystemType.CLUB_CHANNEL_IN;
			}
			else
			{
				cm.ChatSystemType = eChatSystemType.CLUB_CHANNEL_OUT;
				temp = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_club_channel_leave");
			}
			cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), temp);  // The text tagged with color and swatshdrawer 

			SendChatMessage(cm);
		}
	}


	/// <summary>
	/// Unknown talk types fall back to NORMAL. Messages from blocked nicknames are dropped before
	/// any formatting. The nickname is escaped for NGUI markup, and the chat text is escaped only
	/// for NORMAL and CLUB.
	/// </summary>
	void OnRecv_C2C_Talk(C2C_Talk msg)
	{
		var cm = new ChatMessage();
		switch (msg.type)
		{
			case (byte)Message.TALK_TYPE.NORMAL:
				cm.ChatType = eChatType.NORMAL;
				break;
			case (byte)Message.TALK_TYPE.CLUB:
				cm.ChatType = eChatType.CLUB;
				break;
			case (byte)Message.TALK_TYPE.GLOBAL_NOTICE:
				cm.ChatType = eChatType.BROADCAST;
				break;
			case (byte)Message.TALK_TYPE.GLOBAL_NOTICE_PR:
				cm.ChatType = eChatType.PR;
				break;
			default:
				cm.ChatType = eChatType.NORMAL;
				break;
		}

		cm.Nickname = Util.GetStringTrimNull(msg.nickname);
		string temp = null;
		if (IsBlockUser(cm.Nickname) == true)
			return;

		string nickname = NGUITools.EscapeSymbols(cm.Nickname);
		cm.OrgMessage = Util.GetStringTrimNull(msg.chat);

		if (cm.ChatType == eChatType.NORMAL)
		{
			temp = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_user"), nickname);
			cm.Message = string.Format("[FFFFFF]{0}{1}[-]", temp, NGUITools.EscapeSymbols(Util.GetStringTrimNull(msg.chat)));
			cm.UnderlineColor = ChatMessage.NORMAL_U;
		}
		else if (cm.ChatType == eChatType.CLUB)
		{
			temp = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_club"), nickname);
			cm.Message = string.Format("[699AFF]{0}{1}[-]", temp, NGUITools.EscapeSymbols(Util.GetStringTrimNull(msg.chat)));
			cm.UnderlineColor = ChatMessage.CLUB_U;
		}
		else if (cm.ChatType == eChatType.BROADCAST)
		{
			temp = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_all"), nickname);
			cm.Message = string.Format("{0}{1}", temp, Util.GetStringTrimNull(msg.chat));
			cm.UnderlineColor = ChatMessage.CLUB_U;
		}
		else if (cm.ChatType == eChatType.PR)
		{
			// The chat text must be a text key and a value separated by a comma. For "abc,5", the
			// header becomes 【(5)nickname】 and the localized "abc" text is formatted with "5".
			var prPoint = Util.GetStringTrimNull(msg.chat).Split(',');
			var prvalue = prPoint[1];
			temp = string.Format("【({0}){1}】", prvalue, nickname);
			cm.OrgMessage = string.Format(SingletonBehaviour<DBManager>.Instance.GetText(prPoint[0]), prvalue);
			cm.Message = string.Format("{0}{1}", temp, cm.OrgMessage);
			cm.UnderlineColor = ChatMessage.CLUB_U;
		}

		if (cm.IsMine == false)
		{
			// The underline covers the writer header: it starts where temp appears in Message and
			// runs for temp's length.
			cm.UnderlineStartInd = cm.Message.IndexOf(temp);
			cm.UnderlineEndInd = cm.UnderlineStartInd + temp.Length;
		}
		SendChatMessage(cm);
	}

	// 획득 알림 합성
	void OnRecv_SC_System_Message(SC_System_Message msg, int attachedInfoStartOffset)
	{
		var cm = new ChatMessage();   // The message.
		cm.ChatType = eChatType.SYSTEM;
		cm.ChatSystemType = eChatSystemType.GET;

		cm.Nickname = Util.GetStringTrimNull(msg.nickname);
		string nickname = NGUITools.EscapeSymbols(cm.Nickname);
		cm.GetPath = msg.get_type;
		// The text key ends with the path number, so each GetPath value needs its own
		// ch_chat_gain_ entry.
		cm.OrgMessage = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_gain_" + cm.GetPath);

		switch (msg.get)
		{
			case 0: // stone
				{
					var ki = CNetConverter.ByteArrayToObject<BasicItemInfo>(RecvBuf, attachedInfoStartOffset);
					cm.Stone = new SpiritStone(ki);

					Color ElementColor = Singleton<ResourceManager>.Instance.GetElementColor(cm.Stone.ItemInfo.It_Element);
					// Wraps the grade text and item name in the element's color tag. The underline
					// then covers exactly this span.
					string ElementName = string.Format("{2}{0} {1}[-]", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("Gacha_info_grade"), cm.Stone.ItemInfo.It_Value),
						SingletonBehaviour<DBManager>.Instance.GetText(cm.Stone.ItemInfo.It_na_id), UIUtil.GetEncodeColor(ElementColor));

					var text = string.Format(cm.OrgMessage, nickname, ElementName);
					cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), text);  // The text tagged with color and swatshdrawer 
					cm.UnderlineColor = ElementColor;
					cm.UnderlineStartInd = cm.Message.IndexOf(ElementName);
					cm.UnderlineEndInd = cm.UnderlineStartInd + ElementName.Length;

				}
				break;
			case 1: // card
				{
					var kinfo = CNetConverter.ByteArrayToObject<BasicCardEx>(RecvBuf, attachedInfoStartOffset);
					var kcardStat = new InvenCard(ref kinfo, eINVENCARD_OWN.FRIEND);
					cm.Card = kcardStat;
					cm.GetPathParam = msg.param;

					var ch = kcardStat.CharInfo;

					Color ElementColor = Singleton<ResourceManager>.Instance.GetElementColor(ch.Ch_Element);
					string ElementName = string.Format("{2}{0} {1}[-]", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("Gacha_info_grade"), ch.Ch_Value),
						SingletonBehaviour<DBManager>.Instance.GetText(ch.Ch_Name_ID_Symbol), UIUtil.GetEncodeColor(ElementColor));
					var text = string.Format(cm.OrgMessage, nickname, ElementName);

					cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), text);  // The text tagged with color and swatshdrawer 
					cm.UnderlineColor = ElementColor;
					cm.UnderlineStartInd = cm.Message.IndexOf(ElementName);
					cm.UnderlineEndInd = cm.UnderlineStartInd + ElementName.Length;
				}
				break;
			default:
				{
					cm.OrgMessage = SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_gain_trial_" + cm.GetPath);
					var text = string.Format(cm.OrgMessage, nickname);
					cm.Message = string.Format("[FFDBB0]{0}{1}[-]", SingletonBehaviour<DBManager>.Instance.GetText("ch_chat_writer_system"), text);  // The text tagged with color and swatshdrawer 
				}
				break;
		}

		SendChatMessage(cm);

	}



	/// <summary>
	/// The setter saves to PlayerPrefs but sends nothing. The server gets the new value with the
	/// next ping, InitChat or login reply.
	/// </summary>
	public bool NormalChatF
	{

		get { return m_NormalChatOnF == C_ON; }
		set
		{
			m_NormalChatOnF = (value == true ? C_ON : C_OFF);
			PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveChatOnNormal), m_NormalChatOnF);
		}
	}

	/// <summary>
	/// The setter saves the club flag that OnRecv_SC_Set_Player sends as the type 1 switch.
	/// </summary>
	public bool ClubChatF
	{
		get { return false; }
		set
		{
			m_ClubChatOnF = (value == true ? C_ON : C_OFF);
			PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_SaveChatOnClub), m_ClubChatOnF);
		}
	}

	/// <summary>
	/// A message goes to the battle chat panel when it is open in battle, else to an active
	/// ChatPopup. Otherwise it is buffered and, unless a tutorial is running or it is the player's
	/// own GET notice, shown in a mini chat item under the first active UIAnchor.
	/// </summary>
	void SendChatMessage(ChatMessage cm)
	{
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE &&
			PopupPanelManager.Instance != null && PopupPanelManager.Instance.IsChatOpen())
		{
			PopupPanelManager.Instance.ChatPanelPopup.PrintChatMessage(cm);
		}
		else if (MsgBoxManager.Instance != null && MsgBoxManager.Instance.ChatPopup != null&&
			MsgBoxManager.Instance.ChatPopup.gameObject.activeSelf)
		{
			MsgBoxManager.Instance.ChatPopup.PrintChatMessage(cm);
		}
		else
		{
			m_UnShowedMsg.Add(cm);
			// The buffer holds at most c_MAX_CHATLOG entries. For example, the 51st message evicts
			// the oldest.
			if (m_UnShowedMsg.Count > c_MAX_CHATLOG)
				m_UnShowedMsg.RemoveAt(0);

			// 튜토리얼 진행중일때는 숨김
			if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) ||
				SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
				return;

			if (cm.ChatType == eChatType.SYSTEM && cm.ChatSystemType == eChatSystemType.GET && cm.IsMine == true)
				return;

			var anchors = NGUITools.FindActive<UIAnchor>();
			if (anchors.Length > 0)
			{
				var oldm = anchors[0].transform.GetComponentInChildren<ChatElement>();
				if (oldm != null)
				{
					// An existing mini item is reused when it accepts the message. Otherwise it is
					// destroyed and replaced by a new prefab instance.
					if (oldm.SetChatMessage(cm) == true)
						return;

					GameObject.Destroy(oldm.gameObject);
				}

				GameObject objMessage = Instantiate(Resources.Load("Prefab/Main/MiniChatItem")) as GameObject;
				// Keeps the mini item alive across scene loads.
				GameObject.DontDestroyOnLoad(objMessage);

				objMessage.transform.parent = anchors[0].transform;
				objMessage.transform.localPosition = Vector3.up * 400 + Vector3.back * 220;
				objMessage.transform.localScale = Vector3.one;

				ChatElement messageScript = objMessage.GetComponent<ChatElement>();

				messageScript.SetChatMessage(cm);
			}
		}


	}

	List<ChatMessage> m_UnShowedMsg = new List<ChatMessage>();

	/// <summary>
	/// Drains the whole buffer. Club messages are discarded, not returned, when the club channel is
	/// closed.
	/// </summary>
	public List<ChatMessage> PopMessage()
	{
		var chatmsgs = new List<ChatMessage>();

		// 일단 인게임 채팅이 치열할때, 화면에 내용이 반복다반사.. 그래서 연속된다고 생각되어 클럽만 아니면 다 보내기
		if (IsClubChannelOpen)
		{
			chatmsgs.AddRange(m_UnShowedMsg);
		}
		else
		{
			foreach (var chatmsg in m_UnShowedMsg)
			{
				if (chatmsg.ChatType == eChatType.CLUB)
					continue;
				chatmsgs.Add(chatmsg);
			}
		}

		m_UnShowedMsg.Clear();
		return chatmsgs;
	}

	/// <summary>
	/// Replaces the notice list rather than appending to it.
	/// </summary>
	public void AddNotice(string[] notices)
	{
		m_NoticeList.Clear();
		foreach (var notice in notices)
			m_NoticeList.Add(notice);
	}

	List<string> m_BlockUserList = new List<string>();

	public void AddBlockUser(string nick)
	{
		m_BlockUserList.Add(nick);
	}

	/// <summary>
	/// Exact, case-sensitive match against the trimmed nickname that OnRecv_C2C_Talk passes in.
	/// </summary>
	public bool IsBlockUser(string nick)
	{
		return m_BlockUserList.Contains(nick);
	}

	List<string> m_NoticeList = new List<string>();


	/// <summary>
	/// Puts the given messages in front of the buffered ones, then trims the oldest from the front.
	/// For example, 10 buffered plus 45 pushed makes 55, so the first 5 pushed are removed.
	/// </summary>
	public void PushMessage(List<ChatMessage> msgs)
	{
		m_UnShowedMsg.InsertRange(0, msgs);

		if (m_UnShowedMsg.Count >= c_MAX_CHATLOG)
			m_UnShowedMsg.RemoveRange(0, (m_UnShowedMsg.Count - c_MAX_CHATLOG));
	}
}
