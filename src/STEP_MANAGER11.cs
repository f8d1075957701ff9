/*
 * Every frame while the management sub-scene is open, disables the drag panel contents on the
 * trainer slot button. The Management child and the slot path below it must exist.
 */
using UnityEngine;

public class STEP_MANAGER11 : TutorialState
{
	void Update()
	{
		
		Transform rootTrans = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
		Transform management = rootTrans.Find("MainSceneRoot").Find("SubScene_Management");
		if(management != null)
		{
			
			ManagementMain managementMain = management.Find("Management").GetComponent<ManagementMain>();
			
			managementMain.m_TrainerSlot.transform.Find("Slot").Find("SlotBtn").GetComponent<UIDragPanelContents>().enabled = false;
		}
	}
}
