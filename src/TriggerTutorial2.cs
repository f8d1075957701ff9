/*
 * TriggerTutorial2 reuses TriggerTutorial's fields and binary layout while returning its own type
 * from Read.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 튜토리얼 설정 테이블. 단방향. 현재 튜토리얼에서필요할 때 단시한으로 설정하면 지워도 상관없는 테이블.
/// </summary>
public class TriggerTutorial2 : TriggerTutorial
{
#region Members

#endregion
#region Methods
    /// <summary>
    /// Hides the inherited Write with the same layout: trigger type int, step int, type as an int,
    /// delay, then five strings. A call through a TriggerTutorial reference runs the base version.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
        bw.Write( TT_TriggerType );
        bw.Write( TT_Step );
        bw.Write( (int)TT_Type );
        bw.Write( TT_Delay );

        bw.Write( TT_TValue1 );
        bw.Write( TT_TValue2 );
        bw.Write( TT_TValue3 );
        bw.Write( TT_TValue4 );
        bw.Write( TT_TValue5 );
    }
    /// <summary>
    /// Reads the delay with ReadSingle, so the delay must be written as a 4-byte float for the
    /// strings that follow to line up.
    /// </summary>
    public static TriggerTutorial2 Read( BinaryReader br )
    {
        return new TriggerTutorial2
        {
            TT_TriggerType = br.ReadInt32(),
            TT_Step = br.ReadInt32(),
            TT_Type = (eTT_Type)br.ReadInt32(),
            TT_Delay = br.ReadSingle(),
            
            TT_TValue1 = br.ReadString(),
            TT_TValue2 = br.ReadString(),
            TT_TValue3 = br.ReadString(),
            TT_TValue4 = br.ReadString(),
            TT_TValue5 = br.ReadString(),
        };
    }
#endregion
}

public class TriggerTutorial2s : IDataList<TriggerTutorial2, int>
{
    public List<TriggerTutorial2> DataList { get; set; }
}
