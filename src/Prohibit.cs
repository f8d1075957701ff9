/*
 * Defines a row holding an ID, a word and a sort value, written as int, string, int and read back
 * in that order.
 */
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 금칙어 솩정.
/// </summary>
public class Prohibit : IData<string>
{
#region Members

#endregion

    public int Prohibit_ID { get; set; }

    public string Prohibit_Word { get; set; }
    public int Prohibit_sort { get; set; }

#region Methods
    /// <summary>
    /// The key is the word rather than Prohibit_ID, so two rows with the same word share a key even
    /// when their IDs differ.
    /// </summary>
    public string Key { get { return Prohibit_Word; } }

    public void Write( BinaryWriter bw )
    {
        bw.Write( Prohibit_ID );
        bw.Write( Prohibit_Word );
        bw.Write( Prohibit_sort );
    }
    public static Prohibit Read( BinaryReader br )
    {
        return new Prohibit
        {
            Prohibit_ID = br.ReadInt32(),
            Prohibit_Word = br.ReadString(),
            Prohibit_sort = br.ReadInt32(),
        };
    }
#endregion
#region Member Methods

#endregion
}

public class Prohibits : IDataList<Prohibit, string>
{
    public List<Prohibit> DataList { get; set; }
}
