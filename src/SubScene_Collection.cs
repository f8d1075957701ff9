/*
 * Registers the collection panel on MenuMain while loaded and opens it on every load, including
 * reloads of an already loaded sub-scene.
 */
using UnityEngine;
public class SubScene_Collection : SubScene
{
	public CollectionPanel m_CollectionPanel;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.COLLECTION; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.CollectionPanel = this.m_CollectionPanel;
		}
		m_CollectionPanel.Open(true);
    }

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.CollectionPanel = null;
		}
	}
}
