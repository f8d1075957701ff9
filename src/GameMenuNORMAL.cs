/*
 * Defers opening the normal list until the server date reply arrives. The chapter passed to
 * SetGameMenu is stored until that reply comes back.
 */
using UnityEngine;

public class GameMenuNORMAL : GameMenu
{
    Chapter m_ChapterData;

    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        m_ChapterData = ChapterData;

        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_SERVERDATE, this);

        CS_ServerDate msg = new CS_ServerDate();
        msg.list_num = 104;
        NetworkManager.Instance.ReqSendMsg(msg, false);

        return true;
    }

    void OnRecv_SC_ServerDate(SC_ServerDate msg, int attachedInfoStartOffset)
    {
        // Deregisters at once so later server-date replies do not reopen the list.
        NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SERVERDATE, this);

        MenuMain.instance.SetGameList(eCONTENT.NORMAL, m_ChapterData, eCHAPTER.NOTHING, false);
    }
}
