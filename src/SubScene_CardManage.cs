/*
 * Switches the load-scene state to card management while this sub-scene is loaded and back to MAIN
 * on unload. On unload it also tells MenuMain to come back and runs an optional one-off action.
 */
using UnityEngine;
public class SubScene_CardManage : SubScene
{
	public CardManageMain	m_CardManageMain;
	public System.Action	m_ActionOnUnload;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.CARDMANAGE; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);
		SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene = eSCENE.MAIN_CARDMANAGE;

		// Start is called here only when CardManageMain already reports IsStarted.
		if(m_CardManageMain.IsStarted)
			m_CardManageMain.Start();
	}

	public override void OnUnload()
	{
		// CardManageMain is unloaded before the base unload runs.
		m_CardManageMain.OnUnload();
		base.OnUnload();
		SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene = eSCENE.MAIN;

		if(MenuMain.instance != null)
		{
			MenuMain.instance.OnComeBack();
		}

		if(m_ActionOnUnload != null) 
		{
			m_ActionOnUnload();
        }
    }

    public void SetPVPTeamFormatiton()
    {
		// Looks up FormationTap on the formation tab each call and passes it a fixed value.
		m_CardManageMain.m_FormationTap.GetComponent<FormationTap>().SetShowTeamformation(5);
	}
}
