/*
 * Popup component whose setup only caches its Transform; ChapterId is not used.
 */
using UnityEngine;

public class MatchLeagueRewardPopup : MonoBehaviour
{
	Transform m_transform;

	public void SetLeagueReward(int ChapterId)
	{
		m_transform = transform;
	}
}
