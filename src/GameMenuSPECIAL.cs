/*
 * Opening this menu only requests a refresh of the special matches.
 */
using UnityEngine;

public class GameMenuSPECIAL : GameMenu
{
    public override bool SetGameMenu(Chapter ChapterData = null)
    {

        NetworkManager.Instance.ReqRefreshSpecialMatch();

        return true;
    }

}
