/*
 * Opens the transfer market panel as a subscene and picks its market type from SubSceneManager's
 * sub-data for this subscene. Loading hands the panel to MenuMain and opens it; unloading clears
 * that reference.
 */
using UnityEngine;


//==========================================================
/// <summary>
/// 이적 시장
/// </summary> 
//==========================================================
public class SubScene_TransferMarket : SubScene
{
	public TransferMarketPanel m_TransferMarketPanel;

    //==========================================================
    /// <summary>
    /// SubScene 타입
    /// </summary> 
    //==========================================================
    public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.TRANSFER_MARKET; }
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
			MenuMain.instance.TransferMarketPanel = m_TransferMarketPanel;
		}

		// Stored data is read as a boxed int and cast to eTransferMarketType; with no data, NORMAL
		// is used. The data is removed either way, so the next load defaults to NORMAL unless new
		// data is set.
		object openParams = SubSceneManager.Instance.GetSubSceneSubData(eSubScne);
		if( openParams != null)
		{
			m_TransferMarketPanel.Open(true, (TransferMarketPanel.eTransferMarketType) (int) openParams, true);
		}
		else
		{
			m_TransferMarketPanel.Open(true, TransferMarketPanel.eTransferMarketType.NORMAL, true);
		}
		SubSceneManager.Instance.RemoveSubSceneSubData(eSubScne);
	}


	public override void OnUnload()
	{
		base.OnUnload();

		if( MenuMain.instance != null )
		{
			MenuMain.instance.TransferMarketPanel = null;
		}
	}
}
