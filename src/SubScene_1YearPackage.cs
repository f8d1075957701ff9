/*
 * Shows the one-year package message box when its sub-scene loads. On load it hands the box to
 * MenuMain, runs any pending open callback once, and queues the object with
 * MainDirectShowPopupManager. On unload it clears MenuMain's reference and moves that manager to
 * the next popup.
 */
using UnityEngine;
public class SubScene_1YearPackage : SubScene
{
	public MsgBox1YearPackage	m_MsgBox1YearPackage;

	private static System.Action<MsgBox1YearPackage> m_OpenFunc;
	public static System.Action<MsgBox1YearPackage> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.PACKAGE_1YEAR; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBox1YearPackage = this.m_MsgBox1YearPackage;
		}

		if(OpenFunc != null)
		{
			// The static callback is copied and cleared before it runs, so it fires once. A
			// callback that sets a new OpenFunc keeps it for the next load.
			System.Action<MsgBox1YearPackage> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_MsgBox1YearPackage);
		}

		MainDirectShowPopupManager.Instance.AddObject(this.gameObject, 0);
		MainDirectShowPopupManager.Instance.PlayShowPopup();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBox1YearPackage = null;
		}

		MainDirectShowPopupManager.Instance.ShowNextPopup(this.gameObject);
	}
}
