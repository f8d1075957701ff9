using UnityEngine;

/// <summary>
/// The spirit stone management box: the stone list shared by three tabs (enchant, combine, sell).
/// Opened from a card's empty slot it offers the stones that can be equipped there; opened from the
/// card menu the tab buttons let the user move between the tabs.
/// </summary>
public class SpiritStoneManageMain : MonoBehaviour
{
	public static SpiritStoneManageMain Instance { get; private set; }

	public SpiritStoneListUI m_SpiritStoneListUI;
	public SSEnchantTab m_EnchantTab;
	public SSCombineTab m_CombineTab;
	public SSSellTab m_SellTab;
	public UICheckbox m_EnchantRadioBtn;
	public UICheckbox m_CombineRadioBtn;
	public UICheckbox m_SellRadioBtn;
	public GameObject m_TabBtnsObj;

	void Awake()
	{
		Instance = this;
		m_EnchantRadioBtn.onStateChange = delegate(bool state) { if (state) ShowTab(m_EnchantTab); };
		m_CombineRadioBtn.onStateChange = delegate(bool state) { if (state) ShowTab(m_CombineTab); };
		m_SellRadioBtn.onStateChange = delegate(bool state) { if (state) ShowTab(m_SellTab); };
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	/// <summary>
	/// Opens on the sell tab, else the combine tab, else the enchant tab (for the card's slot when a
	/// card is given). The tab buttons show only with showTabs.
	/// </summary>
	public void Open(bool isSell, InvenCard card = null, int? slotIdx = null, bool isCombine = false, bool showTabs = false)
	{
		gameObject.SetActive(true);
		m_TabBtnsObj.SetActive(showTabs);
		m_EnchantTab.SetCard(card, slotIdx);

		UICheckbox radioBtn = isSell ? m_SellRadioBtn : (isCombine ? m_CombineRadioBtn : m_EnchantRadioBtn);
		radioBtn.isChecked = true;
		ShowTab(isSell ? (MonoBehaviour)m_SellTab : (isCombine ? (MonoBehaviour)m_CombineTab : m_EnchantTab));
	}

	/// <summary>
	/// The shown tab is switched off and on again, so it sets the list up anew.
	/// </summary>
	private void ShowTab(MonoBehaviour tab)
	{
		m_EnchantTab.gameObject.SetActive(false);
		m_CombineTab.gameObject.SetActive(false);
		m_SellTab.gameObject.SetActive(false);
		tab.gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void OnClickPrevBtn()
	{
		Close();
	}

	public void AppBackButtonClick()
	{
		Close();
	}

	public void OnRefreshFavorite()
	{
		if (m_EnchantTab.gameObject.activeSelf) m_EnchantTab.OnRefreshFavorite();
		else if (m_CombineTab.gameObject.activeSelf) m_CombineTab.OnRefreshFavorite();
		else if (m_SellTab.gameObject.activeSelf) m_SellTab.OnRefreshFavorite();
	}

	/// <summary>
	/// The inventory changed (a stone came or a card went): the list is loaded again.
	/// </summary>
	public void OnRecvDel()
	{
		if (!m_SpiritStoneListUI.IsStarted) return;

		m_SpiritStoneListUI.LoadFromInven(false);
		OnRefreshFavorite();
	}

	/// <summary>
	/// The stone chosen for the card's slot is equipped.
	/// </summary>
	public void OnRecvEquip()
	{
		Close();
	}
}
