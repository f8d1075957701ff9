using UnityEngine;

/// <summary>
/// Shows a club war suit's icon (suits share their ids with the SUITLV item types).
/// </summary>
public class ClubWarSuitBehaviour : MonoBehaviour
{
	public UISprite m_MainIcon;

	public void SetData(ClubWarSuit suit)
	{
		m_MainIcon.spriteName = ClubItemInventory.GetSpriteName((eClubWarItemType)suit.Key);
	}
}
