/*
 * Holds the user's cards as a process-wide singleton, in a dictionary keyed by card handle.
 * UpdateCard either refreshes an existing card or builds a user-owned one and adds it. RemoveCard
 * also detaches spirit stones through SpiritStoneInventory before the entry is dropped. Lookups by
 * ID, chain ID or base number scan every value in turn. Capacity comes from PlayerAssetManager,
 * and until IsInit is set the reported count is a value stored by callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Inventory : Singleton<Inventory>
{
	private int m_VirtualCardCnt = 0; //서버로부터 받아오는 정보가 로컬에 추가될 때까지의 차이를 위한 버퍼가 필요해 추가.

	 Dictionary<long, InvenCard> m_Cards = new Dictionary<long, InvenCard>();

    public Dictionary<long, InvenCard> Cards { get { return m_Cards; } }

    public bool IsInit { get; set; }

	public int CurCardCnt 
	{ 
		// Before the card list is loaded (IsInit false), the count comes from the setter's stored
		// value. Afterwards it is the dictionary size, and the setter no longer affects reads.
		get { return IsInit ? Cards.Count : m_VirtualCardCnt; }
		set { m_VirtualCardCnt = value; }
	}

    public int MaxCardCnt { get { return PlayerAssetManager.Instance.AssetInfo.MaxInven; } }

    /// <summary>
    /// The cap is 510 plus the gap between MaxInven and PureMaxInven; for example, MaxInven 120 and
    /// PureMaxInven 100 give 530.
    /// </summary>
    public int AbsoluteMaxCardCnt { get { return 510 + (MaxCardCnt - PlayerAssetManager.Instance.PureMaxInven); } }

    public bool IsExpansionEnd { get { return MaxCardCnt >= AbsoluteMaxCardCnt; } }

	public string CardCntStr { get { return string.Format("{0}[BFB6AB]/{1}[-]", CurCardCnt, MaxCardCnt); } }

    public bool IsCardCntOver { get { return CurCardCnt > MaxCardCnt; } }

	private Inventory()
	{
	
	}

    public void Clear()
    {
        m_Cards.Clear();

        // Resetting IsInit makes CurCardCnt fall back to the stored count until the list is
        // received again.
        IsInit = false;
    }

    public Action OnRecvCardListFunc { set; get; }
	
	public void OnRecvCardList()
	{
        //일회성 리스너 - 스스로 제거되는 형태.
		if (OnRecvCardListFunc != null) 
		{
			// The handler is cleared before it is invoked, so a handler that registers a new one
			// during its own call keeps that one for the next list.
			Action onRecv = OnRecvCardListFunc;
			OnRecvCardListFunc = null;
			onRecv();
        }
	}

	public InvenCard GetCard(Int64 handle)
	{
		InvenCard handleData = null;
		return Cards.TryGetValue(handle, out handleData) ? handleData : null;
	}

	public bool HasCard(Int64 handle)
	{
		return GetCard(handle) != null;
	}

	public InvenCard GetCardByID(int id, List<InvenCard> excludedList = null)
	{
		if (id != 0)
		{
			foreach (var card in Cards.Values)
			{
				if (id == card.ID)
				{
					if (excludedList == null || !excludedList.Contains(card))
					{
						return card;
					}
				}
			}
		}

		return null;
	}

	public List<InvenCard> GetCardsByID(int id, List<InvenCard> excludedList = null)
	{
		List<InvenCard> cardList = new List<InvenCard>();
		if (id != 0)
		{
			foreach (var card in Cards.Values)
			{
				if (id == card.ID)
				{
					if (excludedList == null || !excludedList.Contains(card))
					{
						cardList.Add(card);
					}
				}
			}
		}

		return cardList;
	}
	
	public List<InvenCard> GetCardsByID(List<int> idList)
	{
		List<InvenCard> cardList = new List<InvenCard>();
		foreach (var id in idList)
		{
			// Passing the growing result as the exclusion list makes repeated ids pick distinct
			// cards; for example, [5, 5] with two cards of ID 5 yields both. When no card is left,
			// null is added, so the result keeps one entry per id, in order.
			var card = GetCardByID(id, cardList);

			cardList.Add(card);
		}
		
		return cardList;
	}

	public List<InvenCard> GetCardListSortedByDeployPriority()
	{
		List<InvenCard> cardList = new List<InvenCard>(m_Cards.Values);

		cardList.RemoveAll(card => card.CharInfo.Ch_Position.IsManager());

		cardList.Sort(CompareDeployPriority);

		return cardList;
	}

	/// <summary>
	/// Orders by DeployPriority descending, then by Ch_Value descending. A tie on both returns 0,
	/// and List.Sort is not stable, so tied cards may come out in any order.
	/// </summary>
	private static int CompareDeployPriority(InvenCard a, InvenCard b)
	{
		var aPriority = a.DeployPriority;
		var bPriority = b.DeployPriority;
		if (aPriority > bPriority)
		{
			return -1;
		}
		else if (aPriority < bPriority)
		{
			return 1;
		}
		else
		{
			var aValue = a.CharInfo.Ch_Value;
			var bValue = b.CharInfo.Ch_Value;
			
			return aValue == bValue ? 0 : (aValue > bValue ? -1 : 1);
		}
	}
	
	public void AddCard(InvenCard card)
	{
        // Dictionary.Add throws on a duplicate handle, so existing handles have to go through
        // UpdateCard or be checked with HasCard first.
        Cards.Add(card.Handle, card);
		
        Save();
	}

	public void RemoveCard(Int64 handle)
	{
		InvenCard card = null;
		Cards.TryGetValue(handle, out card);
		SpiritStoneInventory.Instance.RemoveSpiritStoneInCard(card);

        Cards.Remove(handle);
		
		Save();
	}
	
    public void UpdateCard(ref BasicCard cardData)
    {
        InvenCard card = GetCard(cardData.iHandle);
        if (card == null)
        {
            card = new InvenCard(ref cardData, eINVENCARD_OWN.USER);
            AddCard(card);
        }
		else
		{
			card.SetData(ref cardData);
		}
    }


    public void ClearNew()
    {
        foreach (var card in Cards.Values)
        {
            card.IsNew = false;
        }
    }
    
    public void Save()
    {
        if (SingletonBehaviour<NetworkManager>.Instance.IsActivated)
        {
            return;
        }
    }

    public InvenCard GetCardByChainID(int chainID)
    {
        foreach (var card in Cards.Values)
        {
            if(card.CharInfo.Ch_Chain_Id == chainID)
            {
                return card;
            }
        }
        
        return null;
    }

    public List<InvenCard> GetCardsByBaseID(int baseID, bool bCopy = false)
    {
        List<InvenCard> retLst = new List<InvenCard>();
        foreach (var card in Cards.Values)
        {
            if (card.CharInfo.Ch_Number == baseID)
            {
                if (bCopy)
                {
                    retLst.Add(new InvenCard(card, true));
                }
                else
                {
                    retLst.Add(card);
                }
            }
        }

        return retLst;
    }
};
