/*
 * Handles the daily package message box. While loaded it is exposed on MenuMain, and any pending
 * OpenFunc gets it once. Its object is added to the popup manager on load and handed to
 * ShowNextPopup on unload.
 */
using UnityEngine;
public class SubScene_DailyPackage : SubScene
{
	public MsgBoxDailyPackage	m_MsgBoxDailyPackage;

	private static System.Action<MsgBoxDailyPackage> m_OpenFunc;
	public static System.Action<MsgBoxDailyPackage> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.PACKAGE_DAILY; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxDailyPackage = this.m_MsgBoxDailyPackage;
		}

		if(OpenFunc != null)
		{
			// The callback is moved to a local and OpenFunc cleared before invoking, so each
			// assignment opens the box only once.
			System.Action<MsgBoxDailyPackage> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_MsgBoxDailyPackage);
		}

		MainDirectShowPopupManager.Instance.AddObject(this.gameObject, 0);
		MainDirectShowPopupManager.Instance.PlayShowPopup();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxDailyPackage = null;
		}

		MainDirectShowPopupManager.Instance.ShowNextPopup(this.gameObject);
	}
}
