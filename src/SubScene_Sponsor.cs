/*
 * Loads the sponsor mission list subscene. After the base load it hands m_SponsorMissionUI to
 * MenuMain as SponsorMissionObjectUI and shows it; on unload it clears that reference.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 스폰서 
/// </summary> 
//==========================================================
public class SubScene_Sponsor : SubScene
{
	// 스폰서 미션 리스트UI
	public SponsorMissionUI m_SponsorMissionUI;

    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.SPONSOR; }
	}
	
	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{		
		base.OnLoad (hideSceneObj);

		if( MenuMain.instance != null )
		{
			MenuMain.instance.SponsorMissionObjectUI = m_SponsorMissionUI;
		}

		// Show(true) runs whether or not MenuMain exists, so the list appears even when it is not
		// published.
		m_SponsorMissionUI.Show(true);
	}

	public override void OnUnload()
	{
		// The base unload runs first, then the shared reference is cleared.
		base.OnUnload();

		if( MenuMain.instance != null )
		{
			MenuMain.instance.SponsorMissionObjectUI = null;
		}
	}
}
