/*
 * On Awake, reads the chapter ID from the main menu's NORMAL game list. It passes that ID with the
 * current match mode to SetSaveShowNewLeagueMC.
 */
using UnityEngine;

public class STEP_MATCH8 : TutorialState
{
    void Awake()
    {
        int chapterID = MenuMain.instance.gameList.transform.Find(eCONTENT.NORMAL.ToString()).GetComponent<GameList>().GetChapterId();
        Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC(Singleton<MatchManager>.Instance.CurrentMode, chapterID);
    }
}
