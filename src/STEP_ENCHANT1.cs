/*
 * On start, turns off dragging of the main menu background, but only if a main menu instance
 * exists.
 */
using UnityEngine;

public class STEP_ENCHANT1 : TutorialState
{
    void Start()
    {
        if (null != MenuMain.instance)
        {
            MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = false;
        }
    }
}
