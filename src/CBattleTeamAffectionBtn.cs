/*
 * Represents one answer button in the team affection popup. SetTeamAffectionBtn stores the card
 * id, the answer value and the index, and fills the labels; the top label numbers answers from 1.
 * On click the button notifies the parent popup and registers the receiver for the love result
 * reply. After 0.6 seconds it sends a CS_LoveResult carrying the card id, the affection id from
 * PlayerAssetManager and the answer value. SetTeamAffectionBtn must run before any click, since
 * ButtonClick uses the stored popup and receiver.
 */
using UnityEngine;
using System.Collections;

public class CBattleTeamAffectionBtn : MonoBehaviour 
{
    public UILabel LabelTalk;
    public UILabel LabelTop;

    int m_tid;
    int m_SelectValue;
    int m_SelectIndex;
    UnityEngine.Object m_ReceiverObj = null;
    BattleTeamAffectionPopup m_ParentPopup = null;

    public void SetTeamAffectionBtn(int tid, int value, int index, string strTextAnswer, UnityEngine.Object Receiver, BattleTeamAffectionPopup ParentPopup)
    {
        m_tid = tid;
        m_SelectValue = value;
        m_SelectIndex = index;
		LabelTop.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_battleresult_love_choice"), index + 1);
        LabelTalk.text = SingletonBehaviour<DBManager>.Instance.GetText(strTextAnswer);
        m_ReceiverObj = Receiver;
        m_ParentPopup = ParentPopup;
    }

    void ButtonClick()
    {
		m_ParentPopup.SendTeamAffectionResult(this, m_SelectIndex);

		// The receiver is registered before the delayed send, so the reply already has a listener
		// when it arrives.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_LOVE_RESULT, m_ReceiverObj);
		StartCoroutine(DelaySendMsg ());
    }

	IEnumerator DelaySendMsg()
	{
		yield return new WaitForSeconds(0.6f);

		CS_LoveResult LoveResultMsg = new CS_LoveResult();
		LoveResultMsg.card_tid = m_tid;
		LoveResultMsg.love_id = SingletonBehaviour<PlayerAssetManager>.Instance.TeamAffectionId;	//	Card_List 에서 친숙도 ID 리스트
		// The answer is narrowed to a byte, so only values from 0 to 255 keep their value.
		LoveResultMsg.love_answer = (byte)m_SelectValue;	//	호칭 2 일때 선택한 답 1,2,3
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(LoveResultMsg, false);
	}
}
