/*
 * On Awake, if the main menu exists, turns off drag handling on the ContentButton_0 child of its
 * game contents.
 */
using UnityEngine;

public class STEP_MATCH4 : TutorialState
{
    void Awake()
    {
        if (MenuMain.instance != null)
        {
            GameObject normalChallenge = MenuMain.instance.gameContents.transform.Find("ContentButton_0").gameObject;

            normalChallenge.GetComponent<UIDragPanelContents>().enabled = false;
        }
    }
}
