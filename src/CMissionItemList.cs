/*
 * Fills the chain-mission list panel from the sponsor manager's shared mission list. The list is
 * sorted so completed-but-unclaimed missions come first and claimed missions come last, with the
 * rest in between, and each group is in ascending mission ID. The method returns 1 when any
 * mission is waiting for its reward and 0 otherwise. Each created row gets a reward-message
 * component, and the list is cleared on disable.
 */
using UnityEngine;

public class CMissionItemList : MissionItemList
{
	private void OnDisable ()
	{
		ClearMissionItemList ();
	}
	
	public override int CreateMissionList( int SelectId )
	{
        base.CreateMissionList( SelectId );
		
		// Momentum is zeroed and the origin reset, so leftover scrolling does not carry into the
		// rebuilt list.
		ItemListPanel.currentMomentum = Vector3.zero;
		ItemListPanel.ResetPositionOrigin();
		
		// The shared list is sorted in place, so every other reader of it also sees the new order.
		Singleton<SponsorManager>.Instance.CMissionList.Sort( SortChainMissionList );
        int Reward = 0;

        for (int idx = 0; idx < Singleton<SponsorManager>.Instance.CMissionList.Count; ++idx)
        {
            // Reward becomes 1 at the first COMPLTE mission and stays 1 for the rest of the loop.
            if (Singleton<SponsorManager>.Instance.CMissionList[idx].status == (int)eMissionStatus.COMPLTE)
            {
                Reward = 1;
            }
			ItemListPanel.AddDataObject( Singleton<SponsorManager>.Instance.CMissionList[idx] );
		}
		
		ItemListPanel.Init( null, this.AttachRewardMsgChain );
		StartCoroutine( RefreshPanelPosition() );

      	return Reward;
	}
	
	private void AttachRewardMsgChain( GameObject CMissionItemObject )
	{
		// The component is added by type name, which is resolved at run time.
		CMissionItemObject.AddComponent( "MissionRewardMsgChain" );
	}
		
	private int SortChainMissionList( BasicChainMission A, BasicChainMission B )
	{
		// For example, COMPLTE with ID 5, another status with ID 2 and COMPLTE_RECEIVE with ID 1
		// sort as 5, 2, 1; two missions of the same group are ordered by ID.
		if ( A.status == ( int )eMissionStatus.COMPLTE && B.status == ( int )eMissionStatus.COMPLTE )
		{
			return SortChainMissionListById( A, B );
		}
		else if ( A.status == ( int )eMissionStatus.COMPLTE )
		{
			return -1;
		}
		else if ( B.status == ( int )eMissionStatus.COMPLTE )
		{
			return 1;
		}
		else if ( A.status == ( int )eMissionStatus.COMPLTE_RECEIVE && B.status == ( int )eMissionStatus.COMPLTE_RECEIVE )
		{
			return SortChainMissionListById( A, B );
		}
		else if ( A.status == ( int )eMissionStatus.COMPLTE_RECEIVE )
		{
			return 1;
		}
		else if ( B.status == ( int )eMissionStatus.COMPLTE_RECEIVE )
		{
			return -1;
		}
		return SortChainMissionListById( A, B );
	}
	
	private int SortChainMissionListById( BasicChainMission A, BasicChainMission B )
	{
		if ( A.mission_id == B.mission_id )
		{
			return 0;
		}
		else if ( A.mission_id < B.mission_id )
		{
			return -1;
		}
		else if( B.mission_id < A.mission_id )
		{
			return 1;
		}
		return 0;
	}
}
