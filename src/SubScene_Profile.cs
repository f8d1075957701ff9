/*
 * Exposes the profile info popup as a subscene. Loading hands the popup to MenuMain and runs a
 * pending OpenFunc once, unloading clears MenuMain's reference, and UpdateProfileChainInfo
 * forwards to the popup.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 프로필 서브씬
/// </summary> 
//==========================================================
public class SubScene_Profile : SubScene
{
	public ProfileInfoPopup m_ProfileInfoPopup;


	public static System.Action<ProfileInfoPopup> OpenFunc { get; set; }


	//==========================================================
	/// <summary>
	/// SubScene 타입
	/// </summary> 
	//==========================================================
	public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.PROFILE; }
	}
	
	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{		
		//프로필 팝업창
		base.OnLoad (hideSceneObj);

		if( MenuMain.instance != null )
		{
			MenuMain.instance.ProfileInfoPopup = m_ProfileInfoPopup;
		}

		if(OpenFunc != null)
		{
			// Copying and then clearing OpenFunc before invoking it makes the callback one-shot: a
			// later load with no new assignment runs nothing. A callback that assigns OpenFunc
			// again is not wiped.
			var backupOpenFunc = OpenFunc;
			OpenFunc = null;
			backupOpenFunc(m_ProfileInfoPopup);
		}
	}
	
	public override void OnUnload()
	{
		base.OnUnload();

		if( MenuMain.instance != null )
		{
			MenuMain.instance.ProfileInfoPopup = null;
		}
	}


	public void UpdateProfileChainInfo()
	{
		m_ProfileInfoPopup.UpdateProfileChainInfo();
	}
}
