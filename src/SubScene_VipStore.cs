using UnityEngine;

//==========================================================
/// <summary>
/// VIP 상점
/// </summary> 
//==========================================================
public class SubScene_VipStore : SubScene
{
}
