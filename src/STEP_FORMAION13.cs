using UnityEngine;

public class STEP_FORMAION13 : TutorialState
{
	void FixedUpdate()
	{
		Transform rootTrans = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
		Transform subSceneCardmanage = rootTrans.Find("SubScene_CardManage");
		// Runs every physics step while the card manage sub-scene is open, so the lock also takes
		// hold when it opens after the step began. The whole panel path below must exist.
		if(subSceneCardmanage == null) return;


		Transform scrollPanel = subSceneCardmanage.Find("CardManagePanel").Find("FormationTap").Find("TopCtrlsParent").Find("ScrollPanel");

		Transform scrollGrid = scrollPanel.Find("Grid").Find("1");

		// Turns off every collider in grid "1" except MF1, so only MF1 can be tapped.
		foreach(Transform childCardList in scrollGrid)
		{
			if(childCardList.GetComponent<BoxCollider>() != null)  childCardList.GetComponent<BoxCollider>().enabled = false;
		}
		scrollGrid.Find("MF1").GetComponent<BoxCollider>().enabled = true;
	}
}
