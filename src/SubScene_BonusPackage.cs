/*
 * Handles the bonus package message box. On load it registers the box with MenuMain, fires any
 * pending OpenFunc once, and adds itself to the popup manager before playing popups. On unload it
 * clears the box and lets that manager show the next popup.
 */
using UnityEngine;
public class SubScene_BonusPackage : SubScene
{
	public MsgBoxBonusPackage	m_MsgBoxBonusPackage;

	private static System.Action<MsgBoxBonusPackage> m_OpenFunc;
	public static System.Action<MsgBoxBonusPackage> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.PACKAGE_BONUS; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxBonusPackage = this.m_MsgBoxBonusPackage;
		}

		if(OpenFunc != null)
		{
			// OpenFunc is taken and cleared before the call, so a callback that sets a new
			// OpenFunc keeps it.
			System.Action<MsgBoxBonusPackage> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_MsgBoxBonusPackage);
		}

		MainDirectShowPopupManager.Instance.AddObject(this.gameObject, 0);
		MainDirectShowPopupManager.Instance.PlayShowPopup();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MsgBoxBonusPackage = null;
		}

		MainDirectShowPopupManager.Instance.ShowNextPopup(this.gameObject);
	}
}
