using UnityEngine;

/// <summary>
/// The enchant tab of the spirit stone box: a stone picked from the list opens the enchant popup.
/// With a card and slot the list puts the stones of the slot's element first and marks the others
/// (and those already equipped) as used; those cannot be picked.
/// </summary>
public class SSEnchantTab : MonoBehaviour
{
	public static SSEnchantTab Instance { get; private set; }

	public SpiritStoneListUI m_SpiritStoneListUI;
	public SSEnchantPopupUI m_EnchantPopup;

	private InvenCard m_CardInfo;
	private int? m_SlotIdx;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void OnEnable()
	{
		m_SpiritStoneListUI.OnClickContentFunc = OnClickContent;
		if (m_SpiritStoneListUI.IsLoaded) OnRefreshFavorite();
	}

	void OnDisable()
	{
		if (m_EnchantPopup.gameObject.activeSelf) m_EnchantPopup.Close(false, true);
	}

	public void SetCard(InvenCard card, int? slotIdx)
	{
		m_CardInfo = card;
		m_SlotIdx = slotIdx;
	}

	public void OnRefreshFavorite()
	{
		m_SpiritStoneListUI.CheckEnchantableAndEquipable(false, m_CardInfo, m_SlotIdx);
	}

	private void OnClickContent(SpiritStoneListUIContent content)
	{
		if (m_CardInfo != null && content.IsUsed) return;

		m_EnchantPopup.Open(content.StoneInfo, stone => m_SpiritStoneListUI.Render(false), true, m_CardInfo, m_SlotIdx, true);
	}
}
