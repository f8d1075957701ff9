/*
 * Handles the 30-day package message box. Loading exposes the box on MenuMain, consumes the
 * one-shot OpenFunc and adds the object to the popup manager's queue. Unloading clears the
 * reference and advances the popup queue.
 */
using UnityEngine;
public class SubScene_30DaysPackage : SubScene
{
	public MsgBox30DaysPackage	m_MsgBox30DaysPackage;

	private static System.Action<MsgBox30DaysPackage> m_OpenFunc;
	public static System.Action<MsgBox30DaysPackage> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.PACKAGE_30DAYS; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBox30DaysPackage = this.m_MsgBox30DaysPackage;
		}

		if(OpenFunc != null)
		{
			// Clearing OpenFunc before invoking means a repeated OnLoad does not reopen the box
			// with the same callback.
			System.Action<MsgBox30DaysPackage> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_MsgBox30DaysPackage);
		}

		MainDirectShowPopupManager.Instance.AddObject(this.gameObject, 0);
		MainDirectShowPopupManager.Instance.PlayShowPopup();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBox30DaysPackage = null;
		}

		MainDirectShowPopupManager.Instance.ShowNextPopup(this.gameObject);
    }
}
