/*
 * Opens the main store message box on load at the category held in the static OpenCategory. It
 * exposes the box on MenuMain until unload.
 */
using UnityEngine;
public class SubScene_MainStore : SubScene
{
	public MsgBoxMainStore	m_MsgBoxMainStore;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.MAIN_STORE; }
	}

	public static eMainStoreCategory OpenCategory {get; set;}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxMainStore = this.m_MsgBoxMainStore;
		}
		
		// OpenCategory is not reset after use, so a later load without a new assignment reopens
		// the same category.
		m_MsgBoxMainStore.Open(OpenCategory);
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxMainStore = null;
			MenuMain.instance.OnComeBack();
		}
	}
}
