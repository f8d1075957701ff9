/*
 * On start, re-enables main menu background dragging if the menu exists.
 */
using UnityEngine;

public class STEP_FORMAION15 : TutorialState
{
	void Start()
	{
		if (MenuMain.instance != null) {
			MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = true;
		}
	}
}
