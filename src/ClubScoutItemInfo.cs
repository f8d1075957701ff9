/*
 * Holds one scout item entry; the constructor sets the master flag, type text, remaining count,
 * price and value, while IsClubItem, ClubItemType and NormalItemType keep their defaults until set
 * separately.
 */
using UnityEngine;

public class ClubScoutItemInfo
{
    public ClubScoutItemInfo(bool master, string type, int count, int price, int value)
    {
        Master = master;
        TypeString = type;
        RemainCount = count;
        Price = price;
        Value = value;
    }

    public bool Master { get; set; }
    public string TypeString { get; set; }
    public int RemainCount { get; set; }
    public int Price { get; set; }
    public int Value { get; set; }
    public bool IsClubItem { get; set; }
    public eClubWarItemType ClubItemType { get; set; }
    public eRewardType NormalItemType { get; set; }
}
