/*
 * Sets the load-scene state to gacha while loaded and restores MAIN on unload. Unloading also
 * notifies the gacha panel and MenuMain.
 */
using UnityEngine;
public class SubScene_Gacha : SubScene
{
	public GachaScenePanel	m_GachaScenePanel;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.GACHA; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene = eSCENE.MAIN_GACHA;

		// Start is run on the panel only when GachaScenePanel.Instance is already set.
		if(GachaScenePanel.Instance != null)
		{
			m_GachaScenePanel.Start();
		}
	}

	public override void OnUnload()
	{
		m_GachaScenePanel.OnUnload();
		base.OnUnload();
		SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene = eSCENE.MAIN;

		if(MenuMain.instance != null)
		{
			MenuMain.instance.OnComeBack();
		}
	}
}
