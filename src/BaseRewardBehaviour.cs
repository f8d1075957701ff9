using UnityEngine;

/// <summary>
/// Base of the *RewardBehaviour icons: RewardListItem and PVPPromoteRewardPopup hand each reward
/// icon its value (or its card); each kind shows it in its own way.
/// </summary>
public class BaseRewardBehaviour : MonoBehaviour
{
	public virtual void SetData(int nValue)
	{
	}

	public virtual void SetData(InvenCard card)
	{
	}
}
