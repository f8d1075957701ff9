using UnityEngine;

/// <summary>
/// The sell tab of the spirit stone box: up to twelve stones are picked (favourite and equipped
/// ones cannot be) and sold together (CS_Item_Sell); the label shows the gold they fetch.
/// </summary>
public class SSSellTab : SSSelectTab
{
	public static SSSellTab Instance { get; private set; }

	public UILabel m_ExpectedGoldLabel;
	public UIButton m_SellBtn;

	/// <summary>
	/// As many as CS_Item_Sell carries.
	/// </summary>
	protected override int MaxSelectCnt { get { return 12; } }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	protected override void Refresh()
	{
		base.Refresh();
		int gold = 0;
		foreach (SpiritStone stone in m_SelectList)
		{
			gold += NumValCalculator.CalcSpiritStoneSalePrice(stone.Lv, stone.ItemInfo);
		}
		m_ExpectedGoldLabel.text = UIUtil.ConvertToNumStrWithComma(gold);
		m_SellBtn.isEnabled = m_SelectList.Count > 0;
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
		ReloadList();
	}
}
