/*
 * Base for the per-type reward views. It keeps the data it is given, and its click does nothing
 * unless a subclass overrides it.
 */
using UnityEngine;

public class MainMatchRewardItemBASE : MonoBehaviour
{
	protected MainMatchRewardItemData m_data;

	public virtual void SetReward(MainMatchRewardItemData data)
	{
		m_data = data;
	}

	public virtual void RewardItemClick()
	{
	}
}
