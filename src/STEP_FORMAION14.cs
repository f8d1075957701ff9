/*
 * Every physics step while the card manage sub-scene is open, disables dragging of the formation
 * tab's scroll panel. The whole panel path must exist.
 */
using UnityEngine;

public class STEP_FORMAION14 : TutorialState
{
	void FixedUpdate()
	{
		Transform rootTrans = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
		Transform subSceneCardmanage = rootTrans.Find("SubScene_CardManage");
		if(subSceneCardmanage == null) return;

		Transform scrollPanel = subSceneCardmanage.Find("CardManagePanel").Find("FormationTap").Find("TopCtrlsParent").Find("ScrollPanel");
		scrollPanel.GetComponent<UIDraggablePanel>().enabled = false;
	}
}
