/*
 * Every physics step, keeps main menu background dragging disabled while the menu exists.
 */
using UnityEngine;

public class STEP_GACHA1 : TutorialState
{
	void FixedUpdate()
	{
        if (MenuMain.instance != null)
        {
            MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = false;
        }
	}
}
