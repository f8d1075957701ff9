/*
 * Identifies this subscene as SPECIAL_SCHEDULE. Its OnLoad and OnUnload only call the base
 * SubScene versions, so the class adds nothing beyond the type returned by eSubScne.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 스페셜 스케쥴 
/// </summary> 
//==========================================================
public class SubScene_SpecialSchedule : SubScene
{
	//==========================================================
	/// <summary>
	/// SubScene 타입
	/// </summary> 
	//==========================================================
	public override eSUBSCENE eSubScne
	{
		// This is the value the subscene reports as its type.
		get { return eSUBSCENE.SPECIAL_SCHEDULE; }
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

	public override void OnUnload()
	{
		base.OnUnload();
	}
}
