/*
 * Hosts the monthly package message box as a subscene. Loading hands the box to MenuMain, runs any
 * pending OpenFunc callback against it once, and queues this object with
 * MainDirectShowPopupManager. Unloading clears the MenuMain reference and asks that manager to
 * show the next popup.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 월정액 패키지 서브씬
/// </summary> 
//==========================================================
public class SubScene_MonthlyPackage : SubScene
{
	public MsgBoxMonthlyPackage m_MsgBoxMonthlyPackage;

	public static System.Action<MsgBoxMonthlyPackage> OpenFunc { get; set; }


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.PACKAGE_MONTHLY; }
	}
	
	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{		
		base.OnLoad (hideSceneObj);

		// 상품창
		if( MenuMain.instance != null )
			MenuMain.instance.MsgBoxMonthlyPackage = m_MsgBoxMonthlyPackage;

		if(OpenFunc != null)
		{
			var backupOpenFunc = OpenFunc;
			// OpenFunc is cleared before the call, so the callback runs once per assignment. If
			// the callback assigns OpenFunc again, that new value survives for the next load.
			OpenFunc = null;
			backupOpenFunc(m_MsgBoxMonthlyPackage);
		}

		SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(this.gameObject, 0);
		SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if( MenuMain.instance != null )
			MenuMain.instance.MsgBoxMonthlyPackage = null;

		SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(this.gameObject);
	}
}
