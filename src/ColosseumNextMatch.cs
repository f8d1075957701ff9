/*
 * Waits for a colosseum info message, passes it to the colosseum manager and stops listening for
 * that message. It then tells the stored clear popup to set up the next match. SetReceiveInfo must
 * supply the popup before the message arrives.
 */
using UnityEngine;


public class ColosseumNextMatch : MonoBehaviour {
    #region 멤버변수
    private BattleClearPopup m_ClearPopup;
    #endregion

    #region 유니티
    public ColosseumNextMatch() {
        
    }
    #endregion

    #region 멤버함수
    
    public void SetReceiveInfo(BattleClearPopup ClearPopup) {        
        m_ClearPopup = ClearPopup;
    }
    #endregion

    #region 패킷처리
    private void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset) {
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);
        SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, this);
        m_ClearPopup.SetColosseumNextMatch();
    }
    #endregion
}
