/*
 * Serializes step settings without a trigger type: step int, type as an int, delay, then five
 * strings.
 */
using System.IO;
using System.Collections.Generic;

//TTTS_Step,TT_Type,TT_Delay,TT_TValue1,TT_TValue2,TT_TValue3,TT_TValue4,TT_TValue5
//튜토리얼 스텝별 설정하기
public class Tutorial2 : Tutorial
{
#region Members

#endregion

#region Methods
    /// <summary>
    /// This layout is TriggerTutorial2's minus the leading trigger-type int, so rows of one type
    /// cannot be read with the other type's Read.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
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
    /// The delay is read as a 4-byte single before the five length-prefixed strings.
    /// </summary>
    public static Tutorial2 Read( BinaryReader br )
    {
        return new Tutorial2
        {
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

public class Tutorial2s : IDataList<Tutorial2, int>
{
    public List<Tutorial2> DataList { get; set; }
}
