/*
 * On every fixed update, while the main menu exists, keeps its background from being dragged.
 */
using UnityEngine;

public class STEP_MATCH2 : TutorialState
{
    void FixedUpdate()
    {
        if (MenuMain.instance != null)
        {
            MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = false;
        }
    }
}
