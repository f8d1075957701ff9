/*
 * Shows the event mileage gained from Value[0] and the player's total event mileage with comma
 * separators. The icon is set through SetBossPointIconSpr with the player's EventMileageIcon.
 * Clicking does nothing.
 */
using UnityEngine;

public class MainMatchRewardItemEVENTMILEAGE : MainMatchRewardItemBASE
{
	public UILabel Label;

	public UILabel LabelTotal;

	public UISprite SprIcon;

	public override void SetReward(MainMatchRewardItemData data)
	{
		base.SetReward(data);
		Label.text = m_data.Value[0].ToString();
		LabelTotal.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.EventMileage);
		Singleton<ResourceManager>.Instance.SetBossPointIconSpr(SprIcon, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.EventMileageIcon);
	}

	public override void RewardItemClick()
	{
	}
}
