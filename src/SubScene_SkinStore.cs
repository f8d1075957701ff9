/*
 * Loads the skin store subscene. After the base load it hands m_SkinStore to MenuMain and opens
 * it, and on unload it clears that reference.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 스킨 스토어 서브씬
/// </summary> 
//==========================================================
public class SubScene_SkinStore : SubScene
{
	public SkinStoreMain m_SkinStore;

    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.SKIN_STORE; }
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
			MenuMain.instance.SkinStore = m_SkinStore;
		}

		// The store opens even when MenuMain.instance is null; only the shared reference depends
		// on MenuMain existing.
		m_SkinStore.Open();
	}

	public override void OnUnload()
	{
		// The base unload runs before MenuMain's reference is cleared.
		base.OnUnload();

		if( MenuMain.instance != null )
		{
			MenuMain.instance.SkinStore = null;
		}
	}
}
