/*
 * Heroin2 reuses Heroin's three fields and binary layout (an int ID, then two strings) while
 * returning its own type from Read. Updateheroin is a separate keyed row with an extra mc_script
 * field and no serialization methods.
 */
using System.IO;
using System.Collections.Generic;
//hI_ID	descr	mc_illust_face	snd_voice	mc_script	헤로인이름
/// <summary>
/// 마신 코드 데이터.
/// </summary>
public class Heroin2 : Heroin
{
#region Members

#endregion
#region Methods
    /// <summary>
    /// Declared without new or override, so it hides Heroin.Write. A call through a Heroin
    /// reference runs the base version, which writes the same bytes.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
        bw.Write( hI_ID );
        bw.Write( mc_illust_face );
        bw.Write( snd_voice );
    }

    public static Heroin2 Read( BinaryReader br )
    {
        return new Heroin2
        {
            hI_ID = br.ReadInt32(),
            mc_illust_face = br.ReadString(),
            snd_voice = br.ReadString(),
        };
    }
#endregion
}

public class Heroin2s : IDataList<Heroin2, int>
{
    public List<Heroin2> DataList { get; set; }
}

public class Updateheroin : IData<int>
{
#region Members

#endregion

    public int hI_ID { get; set; }
    public string mc_script { get; set; }
    public string mc_illust_face { get; set; }
    public string snd_voice { get; set; }

#region Properties

#endregion

#region Methods
    public int Key { get { return hI_ID; } }
#endregion
}

public class Updateheroins : IDataList<Updateheroin, int>
{
    public List<Updateheroin> DataList { get; set; }
}
