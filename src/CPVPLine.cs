/*
 * Colors the bracket connector for one match. Once the round is decided, the winner's branch and
 * the "Win" branch get a light blue tint and the loser's branch turns black. Before that, all
 * three branches are black.
 */
using UnityEngine;

public class CPVPLine : MonoBehaviour
{
	private Transform m_transform;	
	private GalaxySlot m_LeftSlotInfo;
	private GalaxySlot m_RightSlotInfo;
	
	public int nMatchItemStep = 16;
	
	private void Awake()
	{
		m_transform = transform;
	}
	
	public void SetPVPMatchLine( GalaxySlot LeftSlotInfo, GalaxySlot RightSlotInfo )
	{
		m_LeftSlotInfo = LeftSlotInfo;
		m_RightSlotInfo = RightSlotInfo;
		
		if( IsPrevLeague() )
		{
			// left win -> right lose
			// right win -> left lose
			
			bool isLeftWin = ( m_LeftSlotInfo.final_league < m_RightSlotInfo.final_league );
			// The lower final_league is the winner, so 3 beats 5. SetWinResultUser then forces the
			// local user's side to win.
			SetWinResultUser( ref isLeftWin, m_LeftSlotInfo, m_RightSlotInfo );
			if( isLeftWin == true )
			{
				SetLineWinColor( m_transform.Find("Left") );
				SetLineLoseColor( m_transform.Find("Right") );
			}
			else
			{
				SetLineWinColor( m_transform.Find("Right") );
				SetLineLoseColor( m_transform.Find("Left") );
			}
			SetLineWinColor( m_transform.Find("Win") );
		}
		else
		{
			SetLineLoseColor( m_transform.Find("Left") );
			SetLineLoseColor( m_transform.Find("Right") );
			SetLineLoseColor( m_transform.Find("Win") );
		}
	}

	private void SetWinResultUser(ref bool bLeftWin, GalaxySlot LeftGalaxySlotInfo, GalaxySlot RightGalaxySlotInfo)
	{
		// If the user's handle is in both slots, the right-hand check runs last, so the right side
		// wins.
		if (LeftGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
		{
			bLeftWin = true;
		}

		if (RightGalaxySlotInfo.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
		{
			bLeftWin = false;
		}
	}

	private bool IsPrevLeague()
	{
		// True when this line's step is above the current stage, e.g. a line with step 16 once
		// NowStage is 8.
		return ( nMatchItemStep > Singleton<PVPLeagueManager>.Instance.NowStage );
	}

	private void SetLineWinColor( Transform Parent )
	{
		UISprite[] sprs = Parent.GetComponentsInChildren<UISprite>();
		
		foreach( UISprite spr in sprs )
		{
			spr.color = new Color( 140f/255f, 189f/255f, 1f );
		}
	}

	private void SetLineLoseColor( Transform Parent )
	{
		UISprite[] sprs = Parent.GetComponentsInChildren<UISprite>();
		
		foreach( UISprite spr in sprs )
		{
			spr.color = new Color( 0f, 0f, 0f );
		}
	}
}
