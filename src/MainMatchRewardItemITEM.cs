/*
 * Shows an item reward. It looks up the item by Value[0] in DBManager and builds a SpiritStone
 * from the item's Key for the stone view. Value[1] chooses the badge in the same way as the card
 * reward: 1 shows the manager badge, 2 shows the clover badge and anything else shows neither.
 */
using UnityEngine;

public class MainMatchRewardItemITEM : MainMatchRewardItemBASE
{
	public SpiritStoneBehaviour m_StoneInfo;

	public GameObject ManagerObject;

	public GameObject CloverObject;

	public override void SetReward(MainMatchRewardItemData data)
	{
		base.SetReward(data);
		Item item = SingletonBehaviour<DBManager>.Instance.GetItem(m_data.Value[0]);
		// The stone stored here is the one that RewardItemClick later passes to the info popup.
		m_StoneInfo.StoneInfo = new SpiritStone(0L, item.Key, 1);
		if (m_data.Value[1] == 1)
		{
			ManagerObject.SetActive(value: true);
			CloverObject.SetActive(value: false);
		}
		else if (m_data.Value[1] == 2)
		{
			ManagerObject.SetActive(value: false);
			CloverObject.SetActive(value: true);
		}
		else
		{
			ManagerObject.SetActive(value: false);
			CloverObject.SetActive(value: false);
		}
	}

	public override void RewardItemClick()
	{
		// Opens the stone popup only when the stone view and the popup both exist.
		if (m_StoneInfo != null && MsgBoxManager.Instance != null && MsgBoxManager.Instance.StoneInfoPopup != null)
		{
			MsgBoxManager.Instance.StoneInfoPopup.OpenStoneInfo(m_StoneInfo.StoneInfo);
		}
	}
}
