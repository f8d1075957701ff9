using System.Collections.Generic;

/// <summary>
/// The user's spirit stones by handle, filled from SC_Item_List and kept up to date by the item
/// messages. Before the list has come (IsInit), the count is the one SC_Item_Count reported.
/// </summary>
public class SpiritStoneInventory : Singleton<SpiritStoneInventory>
{
	private int m_VirtualSpiritStoneCnt = 0;

	private Dictionary<long, SpiritStone> m_SpiritStones = new Dictionary<long, SpiritStone>();

	public Dictionary<long, SpiritStone> SpiritStones { get { return m_SpiritStones; } }

	public bool IsInit { get; set; }

	/// <summary>
	/// The stone with newly rerolled options, kept until the user picks the old or the new ones.
	/// </summary>
	public SpiritStone OptRefershSpiritStone { get; set; }

	public int CurSpiritStoneCnt
	{
		get { return IsInit ? SpiritStones.Count : m_VirtualSpiritStoneCnt; }
		set { m_VirtualSpiritStoneCnt = value; }
	}

	public int MaxSpiritStoneCnt { get { return PlayerAssetManager.Instance.AssetInfo.MaxItemInven; } }

	/// <summary>
	/// The same ceiling as the card inventory's.
	/// </summary>
	public int AbsoluteMaxSpiritStoneCnt { get { return 510; } }

	public bool IsExpansionEnd { get { return MaxSpiritStoneCnt >= AbsoluteMaxSpiritStoneCnt; } }

	public string SpiritStoneCntStr { get { return string.Format("{0}[BFB6AB]/{1}[-]", CurSpiritStoneCnt, MaxSpiritStoneCnt); } }

	public bool IsSpiritStoneCntOver { get { return CurSpiritStoneCnt > MaxSpiritStoneCnt; } }

	private SpiritStoneInventory()
	{
	}

	public void Clear()
	{
		m_SpiritStones.Clear();
		IsInit = false;
	}

	/// <summary>
	/// A card that lists this stone's handle (and so holds a stand-in for it) is pointed at it.
	/// </summary>
	public void AddSpiritStone(SpiritStone stone)
	{
		m_SpiritStones[stone.Handle] = stone;

		foreach (InvenCard card in Singleton<Inventory>.Instance.Cards.Values)
		{
			long[] handles = card.SpiritStoneHandles;
			if (System.Array.IndexOf(handles, stone.Handle) >= 0)
			{
				card.SpiritStoneHandles = handles;
			}
		}
	}

	public void RemoveSpiritStone(long handle)
	{
		m_SpiritStones.Remove(handle);
	}

	/// <summary>
	/// The stones equipped on a card leave with it.
	/// </summary>
	public void RemoveSpiritStoneInCard(InvenCard card)
	{
		if (card == null) return;

		foreach (long handle in card.SpiritStoneHandles)
		{
			m_SpiritStones.Remove(handle);
		}
	}

	public SpiritStone GetSpiritStone(long handle)
	{
		SpiritStone stone = null;
		return m_SpiritStones.TryGetValue(handle, out stone) ? stone : null;
	}
}
