/*
 * Defines a three-int row (Index, Content as an int, Value) with a binary Write and a matching
 * static Read. Two subclasses reuse the same layout but read into their own types, and each has
 * its own list container.
 */
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 일일보상 양식테이블
/// </summary>
public class Dailyevent : IData<int>
{
#region Members

#endregion

    public int Index { get; set; }
    public eMissionRewardType Content { get; set; }
    public int Value { get; set; }

#region Methods
    public int Key { get { return Index; } }

    public void Write( BinaryWriter bw )
    {
        bw.Write( Index );
        bw.Write( (int)Content );
        bw.Write( Value );
    }

    public static Dailyevent Read( BinaryReader br )
    {
        return new Dailyevent
        {
            Index = br.ReadInt32(),
            Content = (eMissionRewardType)br.ReadInt32(),
            Value = br.ReadInt32(),
        };
    }

#endregion
}

public class DailyeventA : Dailyevent
{
    /// <summary>
    /// Hides the base Read with new so that DailyeventA.Read returns a DailyeventA. The three
    /// fields are read in the order the inherited Write emits them.
    /// </summary>
    public static new DailyeventA Read( BinaryReader br )
    {
        return new DailyeventA
        {
            Index = br.ReadInt32(),
            Content = (eMissionRewardType)br.ReadInt32(),
            Value = br.ReadInt32(),
        };
    }
}

public class DailyeventAs : IDataList<DailyeventA, int>
{
    public List<DailyeventA> DataList { get; set; }
}

public class DailyeventB : Dailyevent
{
    /// <summary>
    /// Same three-int layout as Dailyevent, but it returns a DailyeventB.
    /// </summary>
    public static new DailyeventB Read( BinaryReader br )
    {
        return new DailyeventB
        {
            Index = br.ReadInt32(),
            Content = (eMissionRewardType)br.ReadInt32(),
            Value = br.ReadInt32(),
        };
    }
}

public class DailyeventBs : IDataList<DailyeventB, int>
{
    public List<DailyeventB> DataList { get; set; }
}
