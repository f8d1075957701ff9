/*
 * Shows the owned team's formation view as a subscene. Loading wires the view, the black panel and
 * MenuMain's screen cover together, shifts the subscene back on z, and runs any pending OpenFunc
 * once with the view. Unloading clears MenuMain's view and panel references.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 보유 팀의 상세 정보
/// </summary> 
//==========================================================
public class SubScene_TeamPreview : SubScene
{
	//팀 프리뷰 창
	public MainBattleTeamFormationView m_TeamFormationView;
	//블랙판넬
	public GameObject m_BlackPanel;


	public static System.Action<MainBattleTeamFormationView> OpenFunc { get; set; }


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.TEAM_PREVIEW; }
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
			MenuMain.instance.teamformationView = m_TeamFormationView;
			MenuMain.instance.HideBlackPanel = m_BlackPanel;

			m_TeamFormationView.m_ScreenCover = MenuMain.instance.ScreenCover;

			// This adds 3 units toward local -z to the current position rather than setting it,
			// and only when MenuMain.instance exists.
			transform.localPosition += Vector3.back * 3f;
		}

		if(OpenFunc != null)
		{
			// OpenFunc is cleared before the call, so the callback runs once per assignment and
			// can safely set a new one.
			var backupOpenFunc = OpenFunc;
			OpenFunc = null;
			backupOpenFunc(m_TeamFormationView);
		}
	}
	
	public override void OnUnload()
	{
		base.OnUnload();

		if( MenuMain.instance != null )
		{
			MenuMain.instance.teamformationView = null;
			MenuMain.instance.HideBlackPanel = null;
		}
	}
}
