/*
 * Defines a row keyed by Trans_ID whose binary layout is four ints: ID, card ID, price, then type.
 */
using System.IO;
using System.Collections.Generic;
//Trans_ID	descr	Trans_Type	 Trans_CardID	Trans_Rate	Trans_Price
//옹호 ID
public class Transfer : IData<int>
{
#region Members

#endregion

    public int Trans_ID { get; set; }
#region Properties


    public int Trans_Type { get; set; }
    /// <summary>
    /// Casts the stored int on each read without checking it, so an int with no matching enum
    /// member comes back as that raw value.
    /// </summary>
    public eTransType Trans_Type_Enum
    {
        get { return (eTransType)Trans_Type; }
    }

    public int Trans_CardID { get; set; }

    /// <summary>
    /// Trans_Rate is not part of Write or Read, so a row loaded by Read always has it at 0.
    /// </summary>
    public int Trans_Rate { get; set; }

    public int Trans_Price { get; set; }
#endregion

#region Methods
    public int Key { get { return Trans_ID; } }

    public void Write( BinaryWriter bw )
    {
        bw.Write( Trans_ID );
        bw.Write( Trans_CardID );
        bw.Write( Trans_Price );
        bw.Write( Trans_Type );
    }

    public static Transfer Read( BinaryReader br )
    {
        return new Transfer
        {
            Trans_ID = br.ReadInt32(),
            Trans_CardID = br.ReadInt32(),
            Trans_Price = br.ReadInt32(),
            Trans_Type = br.ReadInt32(),
        };
    }
#endregion
}

public class Transfers : IDataList<Transfer, int>
{
    public List<Transfer> DataList { get; set; }
}
