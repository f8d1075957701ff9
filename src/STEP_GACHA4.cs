/*
 * On start in the main scene, hides popup menus, loads the gacha sub-scene under the main menu
 * anchor and stops background music.
 */
using UnityEngine;

public class STEP_GACHA4 : TutorialState
{
    void Start()
    {
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN)
		{
			MenuMain.instance.SetPopupMenuUnShow();
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.GACHA , MenuMain.instance.AnchorTrans , null , MenuMain.instance.MainSceneRootTrans.gameObject);
			CSoundManager.Instance.StopBGM();
		}
    }
}
