/*
 * Opens the colosseum list in one of two modes, based on LastVisitType. Both modes send the
 * colosseum-info and hope-info requests. The list is registered for the reply to the request that
 * is sent second. The list is then opened as COLOSSEUMEXT or COLOSSEUM, and SetGameMenu always
 * returns true.
 */
using UnityEngine;

public class GameMenuCOLOSSEUM : GameMenu
{
    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        if(Singleton<ColosseumManager>.Instance.LastVisitType == eCOLOSSEUMTYPE.EXT)
        {
            // Hope info is sent second in this branch, so its reply is the one routed to the list.
            NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_HOPE_INFO, GetGameList(eCONTENT.COLOSSEUM));

            //! 콜로세움 정보, 여신 정보             
            CS_ColosseumInfo reqColInfo = new CS_ColosseumInfo();
            NetworkManager.Instance.ReqSendMsg(reqColInfo, false);
            CS_Hope_Info msgHope = new CS_Hope_Info();
            NetworkManager.Instance.ReqSendMsg(msgHope, false);

            MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.COLOSSEUMEXT, false);
            return true;
        }

        // Here colosseum info is sent last, and its reply is the one registered.
        NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_COLOSSEUM_INFO, GetGameList(eCONTENT.COLOSSEUM));

        //! 여신 정보, 콜로세움 정보        
        CS_Hope_Info msgHope1 = new CS_Hope_Info();
        NetworkManager.Instance.ReqSendMsg(msgHope1, false);
        CS_ColosseumInfo reqColInfo_1 = new CS_ColosseumInfo();
        NetworkManager.Instance.ReqSendMsg(reqColInfo_1, false);

        MenuMain.instance.SetGameList(eCONTENT.COLOSSEUM, null, eCHAPTER.COLOSSEUM, false);
        return true;
    }
}
