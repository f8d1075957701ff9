using UnityEngine;

//==========================================================
/// <summary>
/// 상품 팝업 창
/// </summary> 
//==========================================================
public class SubScene_PurchasePackage : SubScene
{
}
