/*
 * Shows the GP gained from Value[0] and the player's current GP total with comma separators. No
 * icon is set, and clicking does nothing.
 */
using UnityEngine;

public class MainMatchRewardItemGP : MainMatchRewardItemBASE
{
	public UILabel Label;

	public UILabel LabelTotal;

	public override void SetReward(MainMatchRewardItemData data)
	{
		base.SetReward(data);
		Label.text = m_data.Value[0].ToString();
		LabelTotal.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GP);
	}

	public override void RewardItemClick()
	{
	}
}
