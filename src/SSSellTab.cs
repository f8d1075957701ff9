using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sell tab of the spirit stone box: up to twelve stones are picked (favourite and equipped
/// ones cannot be) and sold together (CS_Item_Sell); the label shows the gold they fetch.
/// </summary>
public class SSSellTab : MonoBehaviour
{
	public static SSSellTab Instance { get; private set; }

	public SpiritStoneListUI m_SpiritStoneListUI;
	public UILabel m_ExpectedGoldLabel;
	public UIButton m_SellBtn;

	/// <summary>
	/// As many as CS_Item_Sell carries.
	/// </summary>
	private const int c_nMaxSellCnt = 12;

	private List<SpiritStone> m_SelectList = new List<SpiritStone>();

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
		Clear();
		if (m_SpiritStoneListUI.IsLoaded) OnRefreshFavorite();
	}

	void OnDisable()
	{
		Clear();
		m_SpiritStoneListUI.UncheckAll();
	}

	/// <summary>
	/// Stones that became favourites leave the selection.
	/// </summary>
	public void OnRefreshFavorite()
	{
		foreach (SpiritStone stone in m_SelectList.FindAll(s => s.Favorite))
		{
			stone.SSListRenderData.SelectNum = 0;
			m_SelectList.Remove(stone);
		}
		Refresh();
		m_SpiritStoneListUI.CheckSelectedAndFavorite();
	}

	private void Clear()
	{
		foreach (SpiritStone stone in m_SelectList)
		{
			stone.SSListRenderData.SelectNum = 0;
		}
		m_SelectList.Clear();
		Refresh();
	}

	private void Refresh()
	{
		int gold = 0;
		for (int i = 0; i < m_SelectList.Count; i++)
		{
			m_SelectList[i].SSListRenderData.SelectNum = i + 1;
			gold += NumValCalculator.CalcSpiritStoneSalePrice(m_SelectList[i].Lv, m_SelectList[i].ItemInfo);
		}
		m_ExpectedGoldLabel.text = UIUtil.ConvertToNumStrWithComma(gold);
		m_SellBtn.isEnabled = m_SelectList.Count > 0;
	}

	private void OnClickContent(SpiritStoneListUIContent content)
	{
		SpiritStone stone = content.StoneInfo;
		if (m_SelectList.Contains(stone))
		{
			m_SelectList.Remove(stone);
			stone.SSListRenderData.SelectNum = 0;
		}
		else if (!content.IsUsed && m_SelectList.Count < c_nMaxSellCnt)
		{
			m_SelectList.Add(stone);
		}
		Refresh();
	}

	private void OnClickSellBtn()
	{
		CS_Item_Sell msg = new CS_Item_Sell();
		for (int i = 0; i < m_SelectList.Count; i++)
		{
			msg.sell_item_sid[i] = m_SelectList[i].Handle;
		}
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	public void OnRecvSell()
	{
		m_SelectList.Clear();
		m_SpiritStoneListUI.LoadFromInven(false);
		OnRefreshFavorite();
	}
}
