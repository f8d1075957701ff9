/*
 * Base menu entry: SetGameMenu returns false unless overridden; GetGameList finds the content's
 * list by child name.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
    public virtual bool SetGameMenu(Chapter ChapterData = null)
    {
        return false;
    }

    public GameList GetGameList(eCONTENT eType)
    {
        // Needs a child of MenuMain's gameList named exactly after the eCONTENT value.
        return MenuMain.instance.gameList.transform.Find(eType.ToString()).GetComponent<GameList>();
    }

}
