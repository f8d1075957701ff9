/*
 * Reward popup for wins gained while away, shown through the PVP pop list. PVPPopListCall fills it
 * in, and closing it clears the away-reward flag and lets the list present the next queued popup.
 */
using UnityEngine;

public class CPVPAwayWinPopup : MonoBehaviour
{
	public UILabel LabelDesc;
	public UILabel LabelGold;
	public UILabel LabelPrev;
	public UILabel LabelNext;

	private void OnEnable()
	{
		// A popup held by the pop list skips back-button registration here.
		if( !Singleton<CPVPPopListManager>.Instance.IsHaveObject( this ) )
		{
			AppBackButtonManager.Instance.AddObject( this );
		}
	}
	
	private void OnDisable()
	{
		if( Singleton<CPVPPopListManager>.Instance.IsHaveObject( this ) )
		{
			Singleton<CPVPPopListManager>.Instance.Remove( this );
		}
	}
	
	// Pop-List를 위해 호출될 함수.
	public void PVPPopListCall()
	{
		gameObject.SetActive( true );
		
		LabelDesc.text = string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_win_reward" ), Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.away_win_cnt );
		
		int gold = Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.total_gold_reward;
		LabelGold.text = gold.ToString();
		
		// The reward is taken to be already included in the balance, so the earlier balance is
		// rebuilt by subtraction. A balance of 12000 with a reward of 2000 shows 10000, then
		// 12000.
		long beforeGold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold - gold;
		long currentGold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold;
		
		LabelPrev.text = UIUtil.ConvertToNumStrWithComma( beforeGold );
		LabelNext.text = UIUtil.ConvertToNumStrWithComma( currentGold );
	}
	
	private void CloseBtnClick()
	{
		gameObject.SetActive( false );
		
		// By this point OnDisable has already removed this popup from the pop list, so the check
		// passes and the back-button entry is removed.
		if( !Singleton<CPVPPopListManager>.Instance.IsHaveObject( this ) )
		{
			AppBackButtonManager.Instance.RemoveObject( this );
		}

		Singleton<PVPLeagueManager>.Instance.AwayReward = false;
		Destroy( gameObject );
	}
	
	public void AppBackButtonClick()
	{
		CloseBtnClick();
	}
}
