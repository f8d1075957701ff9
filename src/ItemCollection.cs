/*
 * Defines a row keyed by It_Col_Line that holds three groups of four ints. The groups are stored
 * in three arrays and exposed as twelve named properties that index into them. Write emits the
 * line value and then each group in turn, and the static Read consumes them in the same order into
 * a new instance. ItemCollections lists such rows.
 */
using System.IO;
using System.Collections.Generic;
/// <summary>
/// 아이템 컬렉션 설정.
/// </summary>
public class ItemCollection : IData<int>
{
#region Members

#endregion

    /// <summary>
    /// Each group array has a fixed length of 4. It is allocated by its field initializer before
    /// Read's object initializer runs, so the indexed setters below never meet a null array.
    /// </summary>
    public int[] ItemColCommons = new int[4]; // 0

    public int[] ItemColRares = new int[4];    // 1

    public int[] ItemColUniques = new int[4];  // 2
#region Properties
    public int It_Col_Line { get; set; }
    /// <summary>
    /// Suffixes 1 through 4 map to indexes 0 through 3 of the matching array, and the rr and uq
    /// properties follow the same pattern.
    /// </summary>
    public int It_Col_Line_cm1 { get { return ItemColCommons[0]; } set { ItemColCommons[0] = value; } }
    public int It_Col_Line_cm2 { get { return ItemColCommons[1]; } set { ItemColCommons[1] = value; } }
    public int It_Col_Line_cm3 { get { return ItemColCommons[2]; } set { ItemColCommons[2] = value; } }
    public int It_Col_Line_cm4 { get { return ItemColCommons[3]; } set { ItemColCommons[3] = value; } }

    public int It_Col_Line_rr1 { get { return ItemColRares[0]; } set { ItemColRares[0] = value; } }
    public int It_Col_Line_rr2 { get { return ItemColRares[1]; } set { ItemColRares[1] = value; } }
    public int It_Col_Line_rr3 { get { return ItemColRares[2]; } set { ItemColRares[2] = value; } }
    public int It_Col_Line_rr4 { get { return ItemColRares[3]; } set { ItemColRares[3] = value; } }

    public int It_Col_Line_uq1 { get { return ItemColUniques[0]; } set { ItemColUniques[0] = value; } }
    public int It_Col_Line_uq2 { get { return ItemColUniques[1]; } set { ItemColUniques[1] = value; } }
    public int It_Col_Line_uq3 { get { return ItemColUniques[2]; } set { ItemColUniques[2] = value; } }
    public int It_Col_Line_uq4 { get { return ItemColUniques[3]; } set { ItemColUniques[3] = value; } }
#endregion

#region Methods
    /// <summary>
    /// Because the key is It_Col_Line, rows with equal It_Col_Line share a key.
    /// </summary>
    public int Key { get { return It_Col_Line; } }
    /// <summary>
    /// Writes 13 ints, 52 bytes in all: It_Col_Line, the four cm values, the four rr values, then
    /// the four uq values. Read must keep this exact order.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
        bw.Write( It_Col_Line );

        bw.Write( It_Col_Line_cm1 );
        bw.Write( It_Col_Line_cm2 );
        bw.Write( It_Col_Line_cm3 );
        bw.Write( It_Col_Line_cm4 );

        bw.Write( It_Col_Line_rr1 );
        bw.Write( It_Col_Line_rr2 );
        bw.Write( It_Col_Line_rr3 );
        bw.Write( It_Col_Line_rr4 );

        bw.Write( It_Col_Line_uq1 );
        bw.Write( It_Col_Line_uq2 );
        bw.Write( It_Col_Line_uq3 );
        bw.Write( It_Col_Line_uq4 );
    }

    public static ItemCollection Read( BinaryReader br )
    {
        return new ItemCollection
        {
            It_Col_Line = br.ReadInt32(),

            It_Col_Line_cm1 = br.ReadInt32(),
            It_Col_Line_cm2 = br.ReadInt32(),
            It_Col_Line_cm3 = br.ReadInt32(),
            It_Col_Line_cm4 = br.ReadInt32(),

            It_Col_Line_rr1 = br.ReadInt32(),
            It_Col_Line_rr2 = br.ReadInt32(),
            It_Col_Line_rr3 = br.ReadInt32(),
            It_Col_Line_rr4 = br.ReadInt32(),

            It_Col_Line_uq1 = br.ReadInt32(),
            It_Col_Line_uq2 = br.ReadInt32(),
            It_Col_Line_uq3 = br.ReadInt32(),
            It_Col_Line_uq4 = br.ReadInt32(),
        };
    }
#endregion
}

public class ItemCollections : IDataList<ItemCollection, int>
{
    public List<ItemCollection> DataList { get; set; }
}
