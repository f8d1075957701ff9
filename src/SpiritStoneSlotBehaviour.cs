using UnityEngine;

/// <summary>
/// One spirit stone slot of the card info popup: the slot's element, the stone in it, and the
/// unequip button shown over a filled slot. The last slot (the prism slot) stays locked until the
/// card's level cap opens it, and special cards have none. A click goes to
/// CardInfoPopup.OnClickSpiritStoneSlot.
/// </summary>
public class SpiritStoneSlotBehaviour : MonoBehaviour
{
	public SpiritStoneBehaviour m_Stone;
	public UISprite m_ElementSpr;
	public GameObject m_LockObj;
	public GameObject m_EquipBtnObj;

	/// <summary>
	/// A card has InvenCard.MaxSpiritStoneSlotCnt (5) slots.
	/// </summary>
	private const int c_nLastSlotIdx = 4;

	private byte m_SlotIdx;

	public SpiritStone StoneInfo { get; private set; }

	public void SetData(eChElement element, SpiritStone stone, byte slotIdx, bool isLastSlotOpen, bool hasLastSlot)
	{
		m_SlotIdx = slotIdx;
		StoneInfo = stone;
		m_Stone.StoneInfo = stone;

		bool isLastSlot = slotIdx == c_nLastSlotIdx;
		gameObject.SetActive(!isLastSlot || hasLastSlot);
		m_LockObj.SetActive(isLastSlot && !isLastSlotOpen);

		m_ElementSpr.gameObject.SetActive(element != eChElement.nothing);
		if (element != eChElement.nothing)
			m_ElementSpr.spriteName = Singleton<ResourceManager>.Instance.GetElementIconSprName(element);

		SetEquipBtnState(false);
	}

	public bool GetEquipBtnState()
	{
		return m_EquipBtnObj.activeSelf;
	}

	public void SetEquipBtnState(bool state)
	{
		m_EquipBtnObj.SetActive(state);
	}

	void OnClick()
	{
		if (m_LockObj.activeSelf) return;
		CardInfoPopup.Instance.OnClickSpiritStoneSlot(m_SlotIdx);
	}
}
