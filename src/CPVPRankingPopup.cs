/*
 * Paged ranking popup. SetPVPRank draws the current page from PVPLeagueManager.PageRanker plus the
 * local player's row, and the page and tab buttons request another page from the server. Each
 * request registers this popup for SC_GALAXY_RANK. The reply handler deregisters, stores the ranks
 * and redraws using the page, page count and tab type the server returned.
 */
using UnityEngine;

public class CPVPRankingPopup : MonoBehaviour
{
	public Transform ParentUserRankItem;
	public Transform ParentRankItems;

	public UILabel LabelPage;
	
	public GameObject GlobalTabBtns;
	public GameObject BtnHighRankBackground;
	public GameObject BtnGlobalRankBackground;
	
	private int nTotalPage;
	private int nCurrentPage = 1;
	private byte nTabType;

	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject( this );
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject( this );
	}
	
	public void SetPVPRank( int CurPage, int MaxPage, byte TabType )
	{
		nCurrentPage = CurPage;
		nTotalPage = MaxPage;
		nTabType = TabType;
		
		GlobalTabBtns.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer);
		if (GlobalTabBtns.activeSelf)
		{
			SetRankBtn();
		}

		// Items are looked up as Item0, Item1 and so on up to the child count, and item i takes
		// PageRanker[i], so PageRanker needs at least that many entries.
		for( int i = 0; i < ParentRankItems.childCount; i++ )
		{
			GameObject child = ParentRankItems.Find( string.Format( "Item{0}", i ) ).Find( "PVPRankItem" ).gameObject;
			child.GetComponent<CPVPRankItem>().SetRankItem( Singleton<PVPLeagueManager>.Instance.PageRanker[i] );
		}
		
		GameObject RankMeChild = ParentUserRankItem.Find( "PVPRankItem" ).gameObject;
		RankMeChild.GetComponent<CPVPRankItem>().SetRankItemMe();
		
		LabelPage.text = string.Format( "{0} / {1}", CurPage, MaxPage );
	}

	private void SetRankBtn()
	{
		// Tab type 2 highlights the high-rank button and 0 highlights the global one; any other
		// value leaves both backgrounds as they were.
		if (nTabType == 2)
		{
			BtnHighRankBackground.SetActive(true);
			BtnGlobalRankBackground.SetActive(false);
		}
		else if (nTabType == 0)
		{
			BtnHighRankBackground.SetActive(false);
			BtnGlobalRankBackground.SetActive(true);
		}
	}

	private void LeftPageBtnClick()
	{
		// Steps first and undoes the step at the bound. On page 1 it drops to 0, is reset to 1,
		// and no request is sent.
		nCurrentPage--;
		
		if( nCurrentPage < 1 )
		{
			nCurrentPage = 1;
			return;
		}
		
		CS_GalaxyRank packet = new CS_GalaxyRank();
		packet.page = (byte) nCurrentPage;
		packet.type = nTabType;

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_RANK, this );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( packet, false );
	}
	
	private void RightPageBtnClick()
	{
		nCurrentPage++;
		
		if( nCurrentPage > nTotalPage )
		{
			nCurrentPage = nTotalPage;
			return;
		}
		
		CS_GalaxyRank packet = new CS_GalaxyRank();
		packet.page = (byte) nCurrentPage;
		packet.type = nTabType;

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_RANK, this );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( packet, false );
	}

	private void HighRankBtnClick()
	{
		OnRankBtnClick((byte)2);
	}

	private void GlobalRankBtnClick()
	{
		OnRankBtnClick((byte)0);
	}
		
	private void OnRankBtnClick(byte type)
	{
		// Clicking the tab already shown does nothing. Otherwise page 1 of the new type is
		// requested, and nTabType changes only when the reply arrives.
		if (nTabType == type)
		{
			return;
		}

		CS_GalaxyRank packet = new CS_GalaxyRank();
		packet.page = 1;
		packet.type = type;

		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_RANK, this );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( packet, false );
	}

	private void OnRecv_SC_GalaxyRank( SC_GalaxyRank msg, int attachedInfoStartOffset )
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_GALAXY_RANK, this );
		
		// 랭커 리스트 세팅
		Singleton<PVPLeagueManager>.Instance.SetCurrentPageRank(msg);
		
		// UI 세팅
		SetPVPRank( msg.current_page, msg.max_page, msg.type );
	}

	private void CloseBtnClick()
	{
		gameObject.SetActive( false );
		Destroy( gameObject );
	}
	
	public void AppBackButtonClick()
	{
		CloseBtnClick();
	}
}
