/// <summary>
/// 보상 데이터
/// </summary>
public class RewardData
{
    /// <summary>
    /// Goes through the virtual SetData, so a subclass override would run here, before the subclass
    /// constructor body.
    /// </summary>
    public RewardData(eRewardType type, int val)
    {
        SetData(type, val);
    }

    public eRewardType RewardType { get; protected set; }

    public int Val { get; protected set; }

    /// <summary>
    /// What Val holds depends on the type. The gift box view formats it as an amount for gold, GP
    /// and cash, and looks it up as an ID for items and cards.
    /// </summary>
    public virtual void SetData(eRewardType type, int val)
    {
        RewardType = type;
        Val = val;
    }
}

/// <summary>
/// 상자 보상
/// </summary>
public class RewardData_Box : RewardData
{
    public RewardData_Box(eRewardType type, int id, int cnt)
        : base(type, id)
    {
        Cnt = cnt;
    }

    /// <summary>
    /// ID is another name for Val, so SetData and the ID setter write the same value.
    /// </summary>
    public int ID
    {
        get
        {
            return Val;
        }
        private set
        {
            Val = value;
        }
    }

    public int Cnt { get; private set; }

    /// <summary>
    /// Refills an existing box reward in place: SetData sets the type and id, then the count is
    /// set.
    /// </summary>
    public void SetBoxData(eRewardType type, int id, int cnt)
    {
        SetData(type, id);

        Cnt = cnt;
    }
}

/// <summary>
/// 카드 보상
/// </summary>
public class RewardData_Card : RewardData
{
    /// <summary>
    /// SetCardData already sets every field, Lv included; the optional counts default to 0.
    /// </summary>
    public RewardData_Card(int id, ushort lv, bool isNew, ushort powPlusCnt = 0, ushort tecPlusCnt = 0, ushort phyPlusCnt = 0, ushort spdPlusCnt = 0, ushort cnt = 0)
        : base(eRewardType.CARD, id)
    {
        SetCardData(id, lv, isNew, powPlusCnt, tecPlusCnt, phyPlusCnt, spdPlusCnt, cnt);
        Lv = lv;
    }

    public int ID
    {
        get
        {
            return Val;
        }
        private set
        {
            Val = value;
        }
    }

    public ushort Lv { get; private set; }
    public bool IsNew { get; private set; }
    public ushort POWPlusCnt { get; private set; }
    public ushort TECPlusCnt { get; private set; }
    public ushort PHYPlusCnt { get; private set; }
    public ushort SPDPlusCnt { get; private set; }
    public ushort Cnt { get; private set; }

    /// <summary>
    /// Always stores CARD as the type, so a card reward cannot change type through this method.
    /// </summary>
    public void SetCardData(int id, ushort lv, bool isNew, ushort powPlusCnt = 0, ushort tecPlusCnt = 0, ushort phyPlusCnt = 0, ushort spdPlusCnt = 0, ushort cnt = 0)
    {
        SetData(eRewardType.CARD, id);
        Lv = lv;
        IsNew = isNew;
        POWPlusCnt = powPlusCnt;
        TECPlusCnt = tecPlusCnt;
        PHYPlusCnt = phyPlusCnt;
        SPDPlusCnt = spdPlusCnt;
        Cnt = cnt;
    }
}
