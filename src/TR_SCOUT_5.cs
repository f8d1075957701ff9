/*
 * On every fixed update, while the main menu exists, turns dragging of its background back on.
 */
using UnityEngine;

public class TR_SCOUT_5 : TutorialState
{
    void FixedUpdate()
    {
        if (MenuMain.instance != null)
        {
            MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = true;
        }
    }
}
