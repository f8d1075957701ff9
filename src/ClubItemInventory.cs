using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The club war items the user holds, by item type. The master items (the club master's) and the
/// others (normal and suit items) are fetched and cleared apart; IsInitMaster / IsInitNormal say
/// whether each part is up to date.
/// </summary>
public class ClubItemInventory : Singleton<ClubItemInventory>
{
	private Dictionary<eClubWarItemType, int> m_ItemCnts = new Dictionary<eClubWarItemType, int>();

	public bool IsInitMaster { get; set; }
	public bool IsInitNormal { get; set; }

	private ClubItemInventory()
	{
	}

	/// <summary>
	/// Removes the master items, or the normal and suit items.
	/// </summary>
	public void Clear(bool isMaster)
	{
		foreach (eClubWarItemType type in new List<eClubWarItemType>(m_ItemCnts.Keys))
		{
			if ((type.ToCType() == eClubWarItemCType.MASTER) == isMaster)
				m_ItemCnts.Remove(type);
		}
	}

	public void ClearAll()
	{
		m_ItemCnts.Clear();
		IsInitMaster = false;
		IsInitNormal = false;
	}

	public void SetClubItem(Club_Item item)
	{
		m_ItemCnts[(eClubWarItemType)item.id] = item.count;
	}

	public void AddClubItem(eClubWarItemType type, int count)
	{
		m_ItemCnts[type] = GetClubItemCnt(type) + count;
	}

	public int GetClubItemCnt(eClubWarItemType type)
	{
		int count = 0;
		m_ItemCnts.TryGetValue(type, out count);
		return count;
	}

	/// <summary>
	/// The held item types of one group, in type order.
	/// </summary>
	public eClubWarItemType[] GetItemTypes(eClubWarItemCType ctype)
	{
		List<eClubWarItemType> types = new List<eClubWarItemType>();
		foreach (eClubWarItemType type in System.Enum.GetValues(typeof(eClubWarItemType)))
		{
			if (type != eClubWarItemType.MAX && type.ToCType() == ctype && GetClubItemCnt(type) > 0)
				types.Add(type);
		}
		return types.ToArray();
	}

	/// <summary>
	/// Whether any suit (SUITLV1..5) is held.
	/// </summary>
	public bool HasSuit()
	{
		for (eClubWarItemType type = eClubWarItemType.SUITLV1; type <= eClubWarItemType.SUITLV5; type++)
		{
			if (GetClubItemCnt(type) > 0) return true;
		}
		return false;
	}

	public static string GetSpriteName(eClubWarItemType type)
	{
		switch (type)
		{
			case eClubWarItemType.COOLTIME:
				return "club_item_cooltime_reset_on";
			case eClubWarItemType.BROADCAST:
				return "club_item_chat_shout";
			case eClubWarItemType.PR:
				return "club_item_chat_shout_m";
		}
		if (type >= eClubWarItemType.SUITLV1 && type <= eClubWarItemType.SUITLV5)
			return string.Format("club_suit_item_{0:d2}", type - eClubWarItemType.SUITLV1 + 1);
		return string.Format("club_item_{0}", type.ToString().ToLower());
	}

	/// <summary>
	/// Master items are written in gold, the others in white.
	/// </summary>
	public static Color GetTextColor(eClubWarItemType type)
	{
		return type.ToCType() == eClubWarItemCType.MASTER ? new Color(1f, 0.7294118f, 0f) : Color.white;
	}
}
