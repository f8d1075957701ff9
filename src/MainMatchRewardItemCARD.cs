/*
 * Shows a card reward. A display-only InvenCard is built from Value[0], Value[2] and Value[3], and
 * every other constructor argument is zero, null or false. Value[1] chooses a manager badge, a
 * clover badge or neither. Value[4] equal to 1 shows the new marker, and that flag is also passed
 * when the card popup opens.
 */
using UnityEngine;

public class MainMatchRewardItemCARD : MainMatchRewardItemBASE
{
	public GameObject IsNewObject;

	public GameObject ManagerObject;

	public GameObject CloverObject;

	public UISprite SprTexture;

	private InvenCard NewInvenCard;

	public override void SetReward(MainMatchRewardItemData data)
	{
		base.SetReward(data);
		// The card is kept in NewInvenCard so that a click can open the same card in the info
		// popup.
		InvenCard card = new InvenCard(0L, m_data.Value[0], (ushort)m_data.Value[2], 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, (ushort)m_data.Value[3], 0, 0L, false);
		NewInvenCard = card;
		if (m_data.Value[4] == 1)
		{
			IsNewObject.SetActive(value: true);
		}
		else
		{
			IsNewObject.SetActive(value: false);
		}
		// Value[1] of 1 shows the manager badge and 2 shows the clover badge. Any other value,
		// such as the 0 set for colosseum rewards, hides both.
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
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprTexture, card);
	}

	public override void RewardItemClick()
	{
		// A click before SetReward has run does nothing, because NewInvenCard is still null. A
		// missing popup also leads to no action.
		if (NewInvenCard != null && MsgBoxManager.Instance != null && MsgBoxManager.Instance.CardInfoPopup != null)
		{
			if (m_data.Value[4] == 1)
			{
				MsgBoxManager.Instance.CardInfoPopup.Open(NewInvenCard, true, true);
			}
			else
			{
				MsgBoxManager.Instance.CardInfoPopup.Open(NewInvenCard, false, true);
			}
		}
	}
}
