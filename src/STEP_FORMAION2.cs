/*
 * On start, disables main menu background dragging if the menu exists.
 */
using UnityEngine;

public class STEP_FORMAION2 : TutorialState
{
	void Start()
	{
		if (MenuMain.instance != null) {
			MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}
}
