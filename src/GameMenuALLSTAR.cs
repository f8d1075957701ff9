/*
 * Opening this menu only sends the all-star list request.
 */
using UnityEngine;

public class GameMenuALLSTAR : GameMenu {
    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        NetworkManager.Instance.ReqAllStarList();
        return true;
    }
}
