using System.IO;
using System.Collections.Generic;
//0	61001	Start quest
//1	61002	Go to BOX
//2	61003	Open BOX
//3	61004	Select Card at BOX
//4	61005	Close BOX
//5	61006	Confirm EXIT CONFIRM
//6	61007	Click TimeData
//7	61008	Click GetChance START
//8	61009	COMPLETE QUEST
//9	61010	Complete tutorial (Choose Deck and Play)
//10	61011	전투에서 승리
//11	61012	GetCard Pop open next(2step) O
//TTTS_TriggerType,TTTS_Step,TT_Type,TT_Step,TT_Delay,TT_TValue1,TT_TValue2,TT_TValue3,TT_TValue4,TT_TValue5
//튜토리얼 트리거 설정하기
/// <summary>
/// 튜토리얼 설정 테이블. 단방향. 현재 튜토리얼에서필요할 때 단시한으로 설정하면 지워도 상관없는 테이블.
/// </summary>
public class TriggerTutorial : Tutorial
{
#region Members

#endregion

    /// <summary>
    /// This is the key and the first field in the file, ahead of the same step layout Tutorial2
    /// uses.
    /// </summary>
    public int TT_TriggerType { get; set; }
#region Methods
    /// <summary>
    /// The key is the trigger type, not the step, so two rows with the same trigger type share one
    /// key.
    /// </summary>
    public int Key { get { return TT_TriggerType; } }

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
    /// Read takes TT_Delay as a 4-byte float, so Write must emit a float there. Moving a field on
    /// either side shifts every field after it.
    /// </summary>
    public static TriggerTutorial Read( BinaryReader br )
    {
        return new TriggerTutorial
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

public class TriggerTutorials : IDataList<TriggerTutorial, int>
{
    public List<TriggerTutorial> DataList { get; set; }
}
