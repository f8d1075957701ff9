/*
 * Opening the story menu does nothing and reports success.
 */
using UnityEngine;

public class GameMenuSTORY : GameMenu
{
    public override bool SetGameMenu(Chapter ChapterData = null)
    {
        return true;
    }
}
