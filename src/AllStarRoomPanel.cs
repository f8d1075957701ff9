/*
 * Opens and closes the All-Star room panel, filling its AllStarFormation either from a fresh team
 * to create a room or from the server's room data to join one. Joining is a request and reply:
 * OpenForJoinRoom sends CS_EnterRoom, and OnRecv_SC_EnterRoom reads the slot records that follow
 * the message, then opens the panel. Open and Close play the come-out and alpha tweens both ways.
 * After closing, the first come-out's end callback deactivates the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllStarRoomPanel : MonoBehaviour
{
	#region Inspector Variables

	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
	public List<TweenAlpha> m_TwAlphaObjList;

	public AllStarFormation m_Formation;

	#endregion

	#region Member Variables

	/// <summary>
	/// Guards the one-time hookup in Init; both open paths and Close call Init, so whichever comes
	/// first sets it up.
	/// </summary>
	private bool m_IsInit = false;

	private BasicAllStarRoomInfo? m_RoomInfo;

	#endregion

	#region Methods (UnityFunc)

	private void Init()
	{
		if (m_IsInit == false)
		{
			// Panel is deactivated only after the first come-out finishes closing, so the close
			// animation stays visible.
			m_ComeOutObjList[0].OnEndCloseFunc = () => { gameObject.SetActive(false); };

			m_IsInit = true;
		}
	}

	#endregion

	#region Methods (IRecvMsgHandler)

	public void OpenForJoinRoom(BasicAllStarRoomInfo? roomInfo)
	{
		Init();

		m_RoomInfo = roomInfo;

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);
			CS_EnterRoom param = new CS_EnterRoom();
				// roomInfo must carry a value; Value on an empty nullable throws.
				param.room_sid = roomInfo.Value.room_sid;
				param.flag = 0;

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(param);
	}

	public void OpenForCreateRoom(int matchID, int raidLv, bool isHero)
	{
		Init();

		Open();

		m_Formation.Load(new TeamFormation());
		m_Formation.SetMatchAndFriend(matchID, raidLv, isHero);
		// State is set last, because OnChangeState needs the match info set on the line above.
		m_Formation.CurState = AllStarFormation.AllStarFormationState.CREATE;
	}

	private void OnRecv_SC_EnterRoom(SC_EnterRoom msg, int attachedInfoStartOffset)
	{
		// Any flag other than 0 is ignored, and the receiver stays registered.
		if (msg.flag != 0)
			return;

		TeamFormation formInfo = new TeamFormation();

		int typeSize = CNetConverter.GetSize<BasicAllStarSlotInfo>();

		// Slot records are packed back to back after the message; record idx starts at
		// attachedInfoStartOffset + idx * typeSize, so the third record (idx 2) starts two record
		// sizes past the offset.
		for (int idx = 0; idx < msg.count; ++idx)
		{
			var slotInfo = CNetConverter.ByteArrayToObject<BasicAllStarSlotInfo>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (idx * typeSize));
			formInfo.SetCardFromBasicAllStarSlotInfo(slotInfo);
		}


		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ENTER_ROOM, this);


		Open();

		// Load must come before EnterRoomInfo, because the setter focuses and locks slots that
		// Load has just filled, and CurState comes last because it needs the match info.
		m_Formation.Load(formInfo);
		m_Formation.EnterRoomInfo = msg;
		m_Formation.CurState = AllStarFormation.AllStarFormationState.JOIN;
	}

	#endregion

	#region Methods

	private void Open()
	{
		gameObject.SetActive(true);

		foreach (var comeOut in m_ComeOutObjList)
		{
			comeOut.setOpen();
		}

		foreach (var curTweenAlpha in m_TwAlphaObjList)
		{
			curTweenAlpha.Play(true);
			curTweenAlpha.Reset();
		}

			// TW-Position CardListUI
		TweenPosition tweenPos = m_Formation.m_CardListUI.GetComponent<TweenPosition>();
		tweenPos.Play(true);
		tweenPos.Reset();
	}

	public void Close()
	{
		Init();

		foreach (var comeOut in m_ComeOutObjList)
		{
			comeOut.setClose();
		}

		foreach (var curTweenAlpha in m_TwAlphaObjList)
		{
			curTweenAlpha.Play(false);
			curTweenAlpha.Reset();
		}

			// TW-Position CardListUI
		TweenPosition tweenPos = m_Formation.m_CardListUI.GetComponent<TweenPosition>();
		tweenPos.Play(false);
		tweenPos.Reset();
	}

	#endregion
}
