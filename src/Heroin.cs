using System.IO;
using System.Collections.Generic;
//hI_ID	hI_Name	hI_hsn	hI_speed	BaseSpeed	hI_attRnag	hI_CRDT	hI_CardURI	hI_Action01	hI_Action02	hI_Action04	hI_Action05	hI_Action03	hI_Slot1	hI_Slot2	hI_Slot3	hI_Slot4	hI_Skill	hI_Skill01	hI_Sick	hI_Sick01	hI_Sick02  dic_str_hI_Name
/// <summary>
/// 마신 코드 데이터.
/// </summary>
public class Heroin : IData<int>
{
#region Members

#endregion

    public int hI_ID { get; set; }
    public string mc_illust_face { get; set; }
    public string snd_voice { get; set; }

#region Methods
    /// <summary>
    /// The key is hI_ID.
    /// </summary>
    public int Key { get { return hI_ID; } }

    /// <summary>
    /// Only three fields are stored: the ID and two length-prefixed strings. BinaryWriter throws on
    /// a null string.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
        bw.Write( hI_ID );
        bw.Write( mc_illust_face );
        bw.Write( snd_voice );
    }

    public static Heroin Read( BinaryReader br )
    {
        return new Heroin
        {
            hI_ID = br.ReadInt32(),
            mc_illust_face = br.ReadString(),
            snd_voice = br.ReadString(),
        };
    }
#endregion
}

public class Heroins : IDataList<Heroin, int>
{
    public List<Heroin> DataList { get; set; }
}
