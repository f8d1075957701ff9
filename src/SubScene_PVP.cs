/*
 * Wraps a GameListLEAGUEInfo component as the PVP subscene and forwards setup and update calls to
 * it. Each SetShow...Popup method adds one popup to the league info and then calls
 * CPVPPopListManager.ProcNextPopup, so the list manager steps forward after every popup is added.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// PVP 서브씬
/// </summary> 
//==========================================================
public class SubScene_PVP : SubScene
{
	public Transform ParentTitleBar;
	public GameListLEAGUEInfo PVPLeagueInfo;

	public static System.Action<MsgBoxPurchasePackage> OpenFunc { get; set; }


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.PVP; }
	}
	
	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{		
		base.OnLoad (hideSceneObj);
	}

	/// <summary>
	/// Passes the caller's MonoBehaviour straight through; this class keeps no copy of it.
	/// </summary>
	public void SetPVPLeagueInfoScene(MonoBehaviour _ParentMono)
	{
		PVPLeagueInfo.SetPVPLeagueInfoScene(_ParentMono);
	}

	public void SetShowLeagueRewardPopup()
	{
		PVPLeagueInfo.AddLeagueRewardPopup();

		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();
	}
	public void SetShowAwayWinPopup()
	{
		PVPLeagueInfo.AddAwayWinPopup();

		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();
	}
	public void SetShowPromoteRewardPopup()
	{
		PVPLeagueInfo.AddPromoteRewardPopup();

		Singleton<CPVPPopListManager>.Instance.ProcNextPopup();
	}
	/// <summary>
	/// Both update methods only forward to PVPLeagueInfo. The field must be assigned in the
	/// inspector, or these calls throw a NullReferenceException.
	/// </summary>
	public void UpdatePVPLeagueInfo()
	{
		PVPLeagueInfo.UpdatePVPLeagueInfo();
	}

	public void UpdatePVPArenaInfo()
	{
		PVPLeagueInfo.UpdatePVPArenaInfo();
	}
}
