/*
 * Hosts the release package message box. OnLoad hands it to MenuMain, runs any one-shot OpenFunc
 * with it, and registers this object with MainDirectShowPopupManager before starting playback.
 * OnUnload clears the MenuMain reference and tells that manager to move past this object to the
 * next popup.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 봉인해제 서브씬
/// </summary> 
//==========================================================
public class SubScene_ReleasePackage : SubScene
{
	public MsgBoxReleasePackage m_MsgBoxReleasePackage;

	public static System.Action<MsgBoxReleasePackage> OpenFunc { get; set; }


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.PACKAGE_RELEASE; }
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
			MenuMain.instance.MsgBoxReleasePackage = m_MsgBoxReleasePackage;

		if(OpenFunc != null)
		{
			var backupOpenFunc = OpenFunc;
			OpenFunc = null;
			backupOpenFunc(m_MsgBoxReleasePackage);
		}

		// AddObject comes before PlayShowPopup so this object is already registered when the
		// manager starts showing popups. OnUnload later passes the same gameObject to
		// ShowNextPopup.
		SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(this.gameObject, 0);
		SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if( MenuMain.instance != null )
			MenuMain.instance.MsgBoxReleasePackage = null;

		SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(this.gameObject);
	}
}
