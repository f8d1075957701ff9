/*
 * Exposes the beginner package message box on MenuMain while loaded and runs any pending one-shot
 * OpenFunc with it. This one does not use the popup manager.
 */
using UnityEngine;
public class SubScene_BeginnerPackage : SubScene
{
	public MsgBoxBeginnerPackage	m_MsgBoxBeginnerPackage;

	private static System.Action<MsgBoxBeginnerPackage> m_OpenFunc;
	public static System.Action<MsgBoxBeginnerPackage> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.PACKAGE_BEGINNER; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxBeginnerPackage = this.m_MsgBoxBeginnerPackage;
		}
		
		if(OpenFunc != null)
		{
			// Copy, clear, then invoke: the callback runs at most once, even if the sub-scene is
			// loaded again.
			System.Action<MsgBoxBeginnerPackage> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_MsgBoxBeginnerPackage);
		}
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			// Clearing the reference keeps MenuMain from using the box after the sub-scene is
			// destroyed.
			MenuMain.instance.MsgBoxBeginnerPackage = null;
		}
	}
}
