/*
 * Shows the recall message box as a subscene, but only after Inventory holds the card list. If
 * Inventory is not initialised, OnLoad requests the card list from the server and registers itself
 * to run again when the list arrives. On that second pass it loads the base subscene, hands the
 * box to MenuMain and opens it.
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 소환 서브씬
/// </summary> 
//==========================================================
public class SubScene_Recall : SubScene
{
	public MsgBoxRecall m_MsgBoxRecall;


    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.RECALL; }
	}
	
	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{		
		if( !Inventory.Instance.IsInit )
		{
			Inventory.Instance.OnRecvCardListFunc = ()=>
				{
					// The retry captures hideSceneObj, so the second pass hides the same object as
					// the first call asked for.
					OnLoad(hideSceneObj);
				};

			CS_CardList cardListPacket = new CS_CardList();
			NetworkManager.Instance.ReqSendMsg(cardListPacket, false);
		}
		else
		{
			base.OnLoad(hideSceneObj);

			if( MenuMain.instance != null )
			{
				MenuMain.instance.MsgBoxRecall = m_MsgBoxRecall;
			}

			// 새창
			m_MsgBoxRecall.Open();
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
			MenuMain.instance.MsgBoxRecall = null;
		}
	}

}
