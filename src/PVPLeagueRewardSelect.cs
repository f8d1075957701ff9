/*
 * Popup for picking one PVP match reward among GP, gold and a spirit-stone box. Open stores the
 * callback, locks the back button and shows the popup. The SetPVPReward overloads fill the three
 * reward labels and jackpot markers and refresh the league icon from the current PVP score. A
 * reward button sends the pick to the server, and the reply hides the popup, unlocks the back
 * button and invokes the callback once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MiniJSON;

public class PVPLeagueRewardSelect : MonoBehaviour
{
	public UISprite SprLeague;

	public List<GameObject> PVPRewardJackpots;
	public List<UILabel> PVPRewards;
	private Action<byte, int, int> m_OnSelect;

	public void Open( Action<byte /*type*/, int /*amount*/, int /*dbPlus*/> onSelect )
	{
		AppBackButtonManager.Instance.Waiting = true;
		m_OnSelect = onSelect;
		gameObject.SetActive( true );
	}

	private void OnRecv_SC_GalaxyMatchRewardInfo( SC_GalaxyMatchRewardInfo msg )
	{
		// Deregisters on arrival so this handler runs once per registration; amounts and jackpot
		// bytes are passed on in GP, gold, box order.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_GALAXY_MATCH_REWARD_INFO, this );
		
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName( Singleton<PVPManager>.Instance.GetLeague( Singleton<PVPManager>.Instance.PVPScore) );

		int[] rewardAmounts = { msg.gp, msg.gold, msg.spirit_stone_box };
		byte[] daebaks = { msg.gp_daebak, msg.gold_daebak, msg.stone_box_daebak };
		SetPVPReward( rewardAmounts, daebaks );
	}

	public void SetPVPReward( SC_GalaxyLeagueComplete msg )
	{
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName( Singleton<PVPManager>.Instance.GetLeague( Singleton<PVPManager>.Instance.PVPScore ) );

		// The third slot shows the box's name, looked up from its id, rather than an amount.
		string[] rewards = { 
			string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_profile_pvp_arena_gp" ), msg.gp ), 
			string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_profile_pvp_arena_gold" ), msg.gold ), 
			SingletonBehaviour<DBManager>.Instance.GetText( string.Format( "box_name_item_{0}", msg.stone_box ) ) 
		};
		
		// A jackpot value above zero shows the matching marker; slots are indexed 0 GP, 1 gold, 2
		// box.
		bool[] rewardJackpot = { msg.gp_daebak > 0, msg.gold_daebak > 0, msg.stone_box_daebak > 0 };


		Debug.Log( string.Format( "{0},{1},{2} - {3},{4},{5}, ", rewards[0], rewards[1], rewards[2], rewardJackpot[0], rewardJackpot[1], rewardJackpot[2] ) );

		// Both UI lists are walked by their own counts against three-entry arrays, so each must
		// hold at most three items.
		for ( int i = 0; i < PVPRewards.Count; i++ )
		{
			PVPRewards[i].text = rewards[i];
		}
		
		for ( int i = 0; i < PVPRewardJackpots.Count; i++ )
		{
			PVPRewardJackpots[i].SetActive( rewardJackpot[i] );
		}
	}

	public void SetPVPReward( int[] rewardAmounts, byte[] daebaks )
	{
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName( Singleton<PVPManager>.Instance.GetLeague( Singleton<PVPManager>.Instance.PVPScore ) );

		// rewardAmounts[2] is used as a box id for the name lookup, not as a count.
		string[] rewards = { 
			string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_profile_pvp_arena_gp" ), rewardAmounts[0] ), 
			string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_profile_pvp_arena_gold" ), rewardAmounts[1] ), 
			SingletonBehaviour<DBManager>.Instance.GetText( string.Format( "box_name_item_{0}", rewardAmounts[2] ) ) 
		};

		bool[] rewardJackpot = { daebaks[0] > 0, daebaks[1] > 0, daebaks[2] > 0 };

		for ( int i = 0; i < PVPRewards.Count; i++ )
		{
			PVPRewards[i].text = rewards[i];
		}

		for ( int i = 0; i < PVPRewardJackpots.Count; i++ )
		{
			PVPRewardJackpots[i].SetActive( rewardJackpot[i] );
		}
	}

    /// <summary>
    /// Takes prepared texts and flags; both arrays must be at least as long as the matching UI
    /// lists.
    /// </summary>
    public void SetPVPReward(string[] rewards , bool[] rewardJackpot )
    {
        SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague(Singleton<PVPManager>.Instance.PVPScore));

        for (int i = 0; i < PVPRewards.Count; i++)
        {
            PVPRewards[i].text = rewards[i];
        }

        for (int i = 0; i < PVPRewardJackpots.Count; i++)
        {
            PVPRewardJackpots[i].SetActive(rewardJackpot[i]);
        }
    }

	private void OnRecv_SC_GalaxyEarnMatchReward( SC_GalaxyEarnMatchReward msg )
	{
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver( MSG_COMMAND.SC_GALAXY_EARN_MATCH_REWARD, this );

		gameObject.SetActive( false );
		AppBackButtonManager.Instance.Waiting = false;

		// The callback is cleared after one use so a repeated reply cannot fire it twice; the
		// bonus amount is passed only for type 1 (gold) and is 0 otherwise.
		if ( m_OnSelect != null )
		{
			m_OnSelect( msg.type, msg.amount, msg.type == 1 ? msg.gold_plus : 0 );
			m_OnSelect = null;
		}
	}

	private void SendGalaxyEarnMatchReward( byte type )
	{
		// Registers for the reply before sending so OnRecv_SC_GalaxyEarnMatchReward can receive
		// it.
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver( MSG_COMMAND.SC_GALAXY_EARN_MATCH_REWARD, this );
		CS_GalaxyEarnMatchReward msg = new CS_GalaxyEarnMatchReward();
		msg.type = type;

		Debug.Log( string.Format( "CS_GalaxyEarnMatchReward {0}", msg.type ) );
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg( msg, false );
	}

	/// <summary>
	/// Types 0, 1 and 2 belong to the GP, gold and stone buttons, matching the slot order used for
	/// display.
	/// </summary>
	private void OnClickPVPRewardGpBtn()
	{
		SendGalaxyEarnMatchReward( 0 );
	}
	private void OnClickPVPRewardGoldBtn()
	{
		SendGalaxyEarnMatchReward( 1 );
	}
	private void OnClickPVPRewardStoneBtn()
	{
		SendGalaxyEarnMatchReward( 2 );
	}
}
