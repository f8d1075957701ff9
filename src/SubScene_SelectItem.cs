/*
 * Makes the SelectItemPanel reachable through MenuMain.instance while this subscene is loaded. The
 * panel is set after the base load and cleared after the base unload.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 아이템 선택 서브씬
/// </summary> 
//==========================================================
public class SubScene_SelectItem : SubScene
{
	public SelectItemPanel m_SelectItemPanel;


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.SELECT_ITEM; }
	}
	
	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{		
		base.OnLoad (hideSceneObj);

		// When MenuMain.instance is null the panel is not published, and code reaching it through
		// MenuMain sees null.
		if( MenuMain.instance != null )
		{
			MenuMain.instance.SelectItemPanel = m_SelectItemPanel;
		}
	}

	/// <summary>
	/// 서브씬 언로드
	/// </summary> 
	public override void OnUnload()
	{
		base.OnUnload();

		if( MenuMain.instance != null )
		{
			MenuMain.instance.SelectItemPanel = null;
		}
	}
}
