/*
 * Vevent extends the daily reward row with a count field and has its own four-int binary layout.
 */
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 상시이벤트 양식테이블
/// time 옵션 : hour, day, week, month, year
/// </summary>
public class Vevent : Dailyevent
{
#region Members

#endregion

    public int count { get; set; }
#region Methods
    public void Write( BinaryWriter bw )
    {
        bw.Write( Index );
        // count is written second, between Index and Content, so Vevent bytes do not match the
        // three-int layout that Dailyevent.Read expects.
        bw.Write( count );
        bw.Write( (int)Content );
        bw.Write( Value );
    }

    public static Vevent Read( BinaryReader br )
    {
        return new Vevent
        {
            Index = br.ReadInt32(),
            count = br.ReadInt32(),
            Content = (eMissionRewardType)br.ReadInt32(),
            Value = br.ReadInt32(),
        };
    }

#endregion
}

public class Vevents : IDataList<Vevent, int>
{
    public List<Vevent> DataList { get; set; }
}
