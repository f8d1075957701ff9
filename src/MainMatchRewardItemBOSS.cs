/*
 * Shows the boss points gained from Value[0] and the player's current boss point total with comma
 * separators. It also sets the boss point icon. Clicking does nothing.
 */
using UnityEngine;

public class MainMatchRewardItemBOSS : MainMatchRewardItemBASE
{
	public UILabel Label;

	public UILabel LabelTotal;

	public UISprite SprIcon;

	public override void SetReward(MainMatchRewardItemData data)
	{
		base.SetReward(data);
		Label.text = m_data.Value[0].ToString();
		LabelTotal.text = UIUtil.ConvertToNumStrWithComma(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.BossPoint);
		Singleton<ResourceManager>.Instance.SetBossPointIconSpr(SprIcon);
	}

	public override void RewardItemClick()
	{
	}
}
