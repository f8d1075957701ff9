/*
 * Checks the PVP team before entry. The first slot of formation 5's PVP line must be filled, and
 * exactly 11 cards must be valid. If the check fails, a notice is shown, SetGameMenu returns
 * false, and OK on the notice opens card management set to the PVP formation.
 */
using UnityEngine;

public class GameMenuPVP : GameMenu
{
    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        TeamFormation eForm = Singleton<TeamFormationManager>.Instance.GetFormation(5);
        InvenCard[] cardInfos = eForm.GetLineInfo(eChPosition.PVP);

        if (cardInfos[0] == null)
        {
            MsgBoxManager.Instance.MsgBoxPVPEnterNotice.Open(OKOpenCardManage);
            return false;
        }

        if (eForm.GetValidCardsCount() != 11)
        {
            MsgBoxManager.Instance.MsgBoxPVPEnterNotice.Open(OKOpenCardManage);
            return false;
        }

        Singleton<PVPManager>.Instance.SendPVPInfoMsg(GetGameList(eCONTENT.PVP));

        return true;
    }

    private void OKOpenCardManage()
    {
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectFormation");
        // Queues "SelectFormation" for the subscene and loads card management.
        // CompleteLoadCardManage runs once loading is done.
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, CompleteLoadCardManage, MenuMain.instance.MainSceneRootTrans.gameObject);
    }

    private void CompleteLoadCardManage(SubScene SubSceneMono)
    {
        SubScene_CardManage cardManage = (SubScene_CardManage)SubSceneMono;
        cardManage.SetPVPTeamFormatiton();
    }
}
