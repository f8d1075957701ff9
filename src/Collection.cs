/*
 * Defines a table row that groups up to 28 player slots with an ID, order, team id, color, reward
 * and story text, and round-trips it through a fixed binary layout. The 28 slots live in one array
 * of ColPlayerInfo structs, and each Col_PlayerK_N / Col_PlayerK_E property pair reads or writes
 * slot K-1 of that array, so Write, Read and the two slot queries all work on the same storage.
 * Write emits the fields in a set order, and the static Read consumes them in that same order to
 * build a new instance. Collections holds a list of such rows, each keyed by Col_ID through Key.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Value type holding one slot's two integers. Because it is a struct, copying a slot out of the
/// array, for example into a local or a foreach variable, gives an independent copy, and changes to
/// that copy never reach the array.
/// </summary>
public struct ColPlayerInfo
{
    public int Col_Player_N { get; set; }
    public int Col_Player_E { get; set; }
}

/// <summary>
/// 컬렉션 설정.
/// </summary>
public class Collection : IData<int>
{
#region Members

#endregion

    public int Col_ID { get; set; } // setValue를 쓰면 안됨. 꼭 new해줘서 값 넣어주기. id가 키기 때문에 new안해줘도 무방하나, memberwiseclone때문에 그럴 수밖에 없다함.

#region Properties
    /// <summary>
    /// Fixed storage for the 28 slots, allocated by the field initializer so it already exists
    /// before any object initializer, such as the one in Read, assigns Col_PlayerK values. Elements
    /// start as default structs, so every unset slot has Col_Player_N and Col_Player_E equal to 0.
    /// Array element access yields the element itself, which is why the setters below can assign
    /// into a struct field in place. Replacing this public array with a shorter one makes the
    /// higher Col_PlayerK properties throw IndexOutOfRangeException.
    /// </summary>
    public ColPlayerInfo[] ColPlayerInfoList = new ColPlayerInfo[28];
    public int Col_order { get; set; }

    /// <summary>
    /// String view over Col_Team_Id_Symbol: reading goes through SymbolExt.GetStrSafe, and each
    /// assignment creates a fresh Symbol from the given string. The Symbol property is what
    /// actually holds the value, and Write and Read move it as a string.
    /// </summary>
    public string Col_Team_Id { get { return SymbolExt.GetStrSafe( Col_Team_Id_Symbol ); } set { Col_Team_Id_Symbol = new Symbol( value ); } }
    /// <summary>
    /// The setter is private, so code outside the class changes this value by assigning
    /// Col_Team_Id.
    /// </summary>
    public Symbol Col_Team_Id_Symbol { get; private set; }

    /// <summary>
    /// Stored as the enum but serialized as its int value in Write and cast back in Read.
    /// </summary>
    public eColElement Col_Color { get; set; }
    
    /// <summary>
    /// Slot 1 maps to index 0, and the pattern continues so that Col_PlayerK uses index K-1, ending
    /// with Col_Player28 at index 27.
    /// </summary>
    public int Col_Player1_N { get { return ColPlayerInfoList[0].Col_Player_N; } set { ColPlayerInfoList[0].Col_Player_N = value; } }
    public int Col_Player1_E { get { return ColPlayerInfoList[0].Col_Player_E; } set { ColPlayerInfoList[0].Col_Player_E = value; } }

    public int Col_Player2_N { get { return ColPlayerInfoList[1].Col_Player_N; } set { ColPlayerInfoList[1].Col_Player_N = value; } }
    public int Col_Player2_E { get { return ColPlayerInfoList[1].Col_Player_E; } set { ColPlayerInfoList[1].Col_Player_E = value; } }

    public int Col_Player3_N { get { return ColPlayerInfoList[2].Col_Player_N; } set { ColPlayerInfoList[2].Col_Player_N = value; } }
    public int Col_Player3_E { get { return ColPlayerInfoList[2].Col_Player_E; } set { ColPlayerInfoList[2].Col_Player_E = value; } }

    public int Col_Player4_N { get { return ColPlayerInfoList[3].Col_Player_N; } set { ColPlayerInfoList[3].Col_Player_N = value; } }
    public int Col_Player4_E { get { return ColPlayerInfoList[3].Col_Player_E; } set { ColPlayerInfoList[3].Col_Player_E = value; } }

    public int Col_Player5_N { get { return ColPlayerInfoList[4].Col_Player_N; } set { ColPlayerInfoList[4].Col_Player_N = value; } }
    public int Col_Player5_E { get { return ColPlayerInfoList[4].Col_Player_E; } set { ColPlayerInfoList[4].Col_Player_E = value; } }

    public int Col_Player6_N { get { return ColPlayerInfoList[5].Col_Player_N; } set { ColPlayerInfoList[5].Col_Player_N = value; } }
    public int Col_Player6_E { get { return ColPlayerInfoList[5].Col_Player_E; } set { ColPlayerInfoList[5].Col_Player_E = value; } }

    public int Col_Player7_N { get { return ColPlayerInfoList[6].Col_Player_N; } set { ColPlayerInfoList[6].Col_Player_N = value; } }
    public int Col_Player7_E { get { return ColPlayerInfoList[6].Col_Player_E; } set { ColPlayerInfoList[6].Col_Player_E = value; } }

    public int Col_Player8_N { get { return ColPlayerInfoList[7].Col_Player_N; } set { ColPlayerInfoList[7].Col_Player_N = value; } }
    public int Col_Player8_E { get { return ColPlayerInfoList[7].Col_Player_E; } set { ColPlayerInfoList[7].Col_Player_E = value; } }

    public int Col_Player9_N { get { return ColPlayerInfoList[8].Col_Player_N; } set { ColPlayerInfoList[8].Col_Player_N = value; } }
    public int Col_Player9_E { get { return ColPlayerInfoList[8].Col_Player_E; } set { ColPlayerInfoList[8].Col_Player_E = value; } }

    public int Col_Player10_N { get { return ColPlayerInfoList[9].Col_Player_N; } set { ColPlayerInfoList[9].Col_Player_N = value; } }
    public int Col_Player10_E { get { return ColPlayerInfoList[9].Col_Player_E; } set { ColPlayerInfoList[9].Col_Player_E = value; } }
    
    public int Col_Player11_N { get { return ColPlayerInfoList[10].Col_Player_N; } set { ColPlayerInfoList[10].Col_Player_N = value; } }
    public int Col_Player11_E { get { return ColPlayerInfoList[10].Col_Player_E; } set { ColPlayerInfoList[10].Col_Player_E = value; } }
    
    public int Col_Player12_N { get { return ColPlayerInfoList[11].Col_Player_N; } set { ColPlayerInfoList[11].Col_Player_N = value; } }
    public int Col_Player12_E { get { return ColPlayerInfoList[11].Col_Player_E; } set { ColPlayerInfoList[11].Col_Player_E = value; } }
    
    public int Col_Player13_N { get { return ColPlayerInfoList[12].Col_Player_N; } set { ColPlayerInfoList[12].Col_Player_N = value; } }
    public int Col_Player13_E { get { return ColPlayerInfoList[12].Col_Player_E; } set { ColPlayerInfoList[12].Col_Player_E = value; } }
    
    public int Col_Player14_N { get { return ColPlayerInfoList[13].Col_Player_N; } set { ColPlayerInfoList[13].Col_Player_N = value; } }
    public int Col_Player14_E { get { return ColPlayerInfoList[13].Col_Player_E; } set { ColPlayerInfoList[13].Col_Player_E = value; } }
    
    public int Col_Player15_N { get { return ColPlayerInfoList[14].Col_Player_N; } set { ColPlayerInfoList[14].Col_Player_N = value; } }
    public int Col_Player15_E { get { return ColPlayerInfoList[14].Col_Player_E; } set { ColPlayerInfoList[14].Col_Player_E = value; } }
    
    public int Col_Player16_N { get { return ColPlayerInfoList[15].Col_Player_N; } set { ColPlayerInfoList[15].Col_Player_N = value; } }
    public int Col_Player16_E { get { return ColPlayerInfoList[15].Col_Player_E; } set { ColPlayerInfoList[15].Col_Player_E = value; } }
    
    public int Col_Player17_N { get { return ColPlayerInfoList[16].Col_Player_N; } set { ColPlayerInfoList[16].Col_Player_N = value; } }
    public int Col_Player17_E { get { return ColPlayerInfoList[16].Col_Player_E; } set { ColPlayerInfoList[16].Col_Player_E = value; } }
    
    public int Col_Player18_N { get { return ColPlayerInfoList[17].Col_Player_N; } set { ColPlayerInfoList[17].Col_Player_N = value; } }
    public int Col_Player18_E { get { return ColPlayerInfoList[17].Col_Player_E; } set { ColPlayerInfoList[17].Col_Player_E = value; } }
    
    public int Col_Player19_N { get { return ColPlayerInfoList[18].Col_Player_N; } set { ColPlayerInfoList[18].Col_Player_N = value; } }
    public int Col_Player19_E { get { return ColPlayerInfoList[18].Col_Player_E; } set { ColPlayerInfoList[18].Col_Player_E = value; } }
    
    public int Col_Player20_N { get { return ColPlayerInfoList[19].Col_Player_N; } set { ColPlayerInfoList[19].Col_Player_N = value; } }
    public int Col_Player20_E { get { return ColPlayerInfoList[19].Col_Player_E; } set { ColPlayerInfoList[19].Col_Player_E = value; } }
    
    public int Col_Player21_N { get { return ColPlayerInfoList[20].Col_Player_N; } set { ColPlayerInfoList[20].Col_Player_N = value; } }
    public int Col_Player21_E { get { return ColPlayerInfoList[20].Col_Player_E; } set { ColPlayerInfoList[20].Col_Player_E = value; } }

    public int Col_Player22_N { get { return ColPlayerInfoList[21].Col_Player_N; } set { ColPlayerInfoList[21].Col_Player_N = value; } }
    public int Col_Player22_E { get { return ColPlayerInfoList[21].Col_Player_E; } set { ColPlayerInfoList[21].Col_Player_E = value; } }

    public int Col_Player23_N { get { return ColPlayerInfoList[22].Col_Player_N; } set { ColPlayerInfoList[22].Col_Player_N = value; } }
    public int Col_Player23_E { get { return ColPlayerInfoList[22].Col_Player_E; } set { ColPlayerInfoList[22].Col_Player_E = value; } }

    public int Col_Player24_N { get { return ColPlayerInfoList[23].Col_Player_N; } set { ColPlayerInfoList[23].Col_Player_N = value; } }
    public int Col_Player24_E { get { return ColPlayerInfoList[23].Col_Player_E; } set { ColPlayerInfoList[23].Col_Player_E = value; } }

    public int Col_Player25_N { get { return ColPlayerInfoList[24].Col_Player_N; } set { ColPlayerInfoList[24].Col_Player_N = value; } }
    public int Col_Player25_E { get { return ColPlayerInfoList[24].Col_Player_E; } set { ColPlayerInfoList[24].Col_Player_E = value; } }

    public int Col_Player26_N { get { return ColPlayerInfoList[25].Col_Player_N; } set { ColPlayerInfoList[25].Col_Player_N = value; } }
    public int Col_Player26_E { get { return ColPlayerInfoList[25].Col_Player_E; } set { ColPlayerInfoList[25].Col_Player_E = value; } }

    public int Col_Player27_N { get { return ColPlayerInfoList[26].Col_Player_N; } set { ColPlayerInfoList[26].Col_Player_N = value; } }
    public int Col_Player27_E { get { return ColPlayerInfoList[26].Col_Player_E; } set { ColPlayerInfoList[26].Col_Player_E = value; } }

    /// <summary>
    /// Last slot, index 27. The array length of 28 and the number of these property pairs must stay
    /// equal, because Write and Read go through the properties: a longer array would leave its
    /// extra slots unserialized, and a shorter one would throw.
    /// </summary>
    public int Col_Player28_N { get { return ColPlayerInfoList[27].Col_Player_N; } set { ColPlayerInfoList[27].Col_Player_N = value; } }
    public int Col_Player28_E { get { return ColPlayerInfoList[27].Col_Player_E; } set { ColPlayerInfoList[27].Col_Player_E = value; } }

    /// <summary>
    /// Written as an int after all 28 slots and cast back without a range check, so an int with no
    /// matching enum member still loads as that raw value.
    /// </summary>
    public eMissionRewardType Col_Reword { get; set; }
    public int Col_Rewordrate { get; set; }

    /// <summary>
    /// Same Symbol-backed string pattern as Col_Team_Id; it is the final value in the binary
    /// layout.
    /// </summary>
    public string Col_Team_Story { get { return SymbolExt.GetStrSafe( Col_Team_Story_Symbol ); } set { Col_Team_Story_Symbol = new Symbol( value ); } }
    public Symbol Col_Team_Story_Symbol { get; private set; }
#endregion

#region Methods
    /// <summary>
    /// Exposes Col_ID as the IData&lt;int&gt; key, so two rows with the same Col_ID share a key.
    /// </summary>
    public int Key { get { return Col_ID; } }

    /// <summary>
    /// Linear scan of all 28 slots that returns true at the first slot whose Col_Player_N equals
    /// charNum. Empty slots are scanned too, so HasPlayer(0) returns true whenever at least one
    /// slot is still at its default of 0.
    /// </summary>
    public bool HasPlayer(int charNum)
    {
        // The loop variable is a copy of each struct; the method only reads it, so the array is
        // unchanged.
        foreach(ColPlayerInfo player in ColPlayerInfoList)
        {
            if (player.Col_Player_N == charNum)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the 1-based position of the last slot whose Col_Player_N is non-zero, not the number
    /// of filled slots. Example: if only indexes 0, 1 and 4 are set, the backward scan reaches i =
    /// 4 first and returns 5, counting the two empty slots between them. With every slot empty it
    /// returns 0.
    /// </summary>
    public int GetPlayerCnt()
    {
        // Scanning from the end lets the loop stop at its first hit. Col_Player_E is ignored, so a
        // slot with only Col_Player_E set counts as empty.
        for(int i = ColPlayerInfoList.Length - 1; 0 <= i; --i)
        {
            if(ColPlayerInfoList[i].Col_Player_N != 0)
                return i + 1;
        }

        return 0;
    }

    /// <summary>
    /// Serializes the row in the exact order Read expects: ID, order, team id string and color int,
    /// then slots 1 through 28 as N/E pairs, then reward int, rate and story string. That is 61
    /// four-byte ints (3 + 56 + 2) plus two length-prefixed strings. Inserting, removing or
    /// reordering any line here without the same change in Read shifts every later field.
    /// </summary>
    public void Write( BinaryWriter bw )
    {
        bw.Write( Col_ID );
        bw.Write( Col_order );
        // BinaryWriter writes the string with a length prefix, which ReadString in Read consumes.
        bw.Write( Col_Team_Id );
        bw.Write( (int)Col_Color );

        // Each slot is written N first, then E, one slot after another; Read assigns them in the
        // same interleaved order.
        bw.Write( Col_Player1_N );
        bw.Write( Col_Player1_E );
        bw.Write( Col_Player2_N );
        bw.Write( Col_Player2_E );
        bw.Write( Col_Player3_N );
        bw.Write( Col_Player3_E );
        bw.Write( Col_Player4_N );
        bw.Write( Col_Player4_E );
        bw.Write( Col_Player5_N );
        bw.Write( Col_Player5_E );
        bw.Write( Col_Player6_N );
        bw.Write( Col_Player6_E );
        bw.Write( Col_Player7_N );
        bw.Write( Col_Player7_E );
        bw.Write(Col_Player8_N);
        bw.Write(Col_Player8_E);
        bw.Write(Col_Player9_N);
        bw.Write(Col_Player9_E);
        bw.Write(Col_Player10_N);
        bw.Write(Col_Player10_E);
        bw.Write(Col_Player11_N);
        bw.Write(Col_Player11_E);
        bw.Write(Col_Player12_N);
        bw.Write(Col_Player12_E);
        bw.Write(Col_Player13_N);
        bw.Write(Col_Player13_E);
        bw.Write(Col_Player14_N);
        bw.Write(Col_Player14_E);
        bw.Write(Col_Player15_N);
        bw.Write(Col_Player15_E);
        bw.Write(Col_Player16_N);
        bw.Write(Col_Player16_E);
        bw.Write(Col_Player17_N);
        bw.Write(Col_Player17_E);
        bw.Write(Col_Player18_N);
        bw.Write(Col_Player18_E);
        bw.Write(Col_Player19_N);
        bw.Write(Col_Player19_E);
        bw.Write(Col_Player20_N);
        bw.Write(Col_Player20_E);
        bw.Write(Col_Player21_N);
        bw.Write(Col_Player21_E);
        bw.Write(Col_Player22_N);
        bw.Write(Col_Player22_E);
        bw.Write(Col_Player23_N);
        bw.Write(Col_Player23_E);
        bw.Write(Col_Player24_N);
        bw.Write(Col_Player24_E);
        bw.Write(Col_Player25_N);
        bw.Write(Col_Player25_E);
        bw.Write(Col_Player26_N);
        bw.Write(Col_Player26_E);
        bw.Write(Col_Player27_N);
        bw.Write(Col_Player27_E);
        bw.Write(Col_Player28_N);
        bw.Write(Col_Player28_E);

        // Casting to int fixes this field at four bytes in the layout.
        bw.Write( (int)Col_Reword );
        bw.Write( Col_Rewordrate );
        // The story string is the last field; the final ReadString in Read consumes it.
        bw.Write( Col_Team_Story );
    }

    /// <summary>
    /// Builds a new row from the reader in the same field order Write used. A stream that ends
    /// early makes the BinaryReader throw EndOfStreamException partway through, and no partly
    /// filled row is returned.
    /// </summary>
    public static Collection Read( BinaryReader br )
    {
        // Object initializer assignments run top to bottom, which fixes the read order. The
        // Col_PlayerK setters write into the array created by the field initializer.
        return new Collection
        {
            Col_ID = br.ReadInt32(),
            Col_order = br.ReadInt32(),
            Col_Team_Id = br.ReadString(),
            Col_Color = (eColElement)br.ReadInt32(),

            Col_Player1_N = br.ReadInt32(),
            Col_Player1_E = br.ReadInt32(),

            Col_Player2_N = br.ReadInt32(),
            Col_Player2_E = br.ReadInt32(),

            Col_Player3_N = br.ReadInt32(),
            Col_Player3_E = br.ReadInt32(),

            Col_Player4_N = br.ReadInt32(),
            Col_Player4_E = br.ReadInt32(),

            Col_Player5_N = br.ReadInt32(),
            Col_Player5_E = br.ReadInt32(),

            Col_Player6_N = br.ReadInt32(),
            Col_Player6_E = br.ReadInt32(),

            Col_Player7_N = br.ReadInt32(),
            Col_Player7_E = br.ReadInt32(),
            Col_Player8_N = br.ReadInt32(),
            Col_Player8_E = br.ReadInt32(),
            Col_Player9_N = br.ReadInt32(),
            Col_Player9_E = br.ReadInt32(),
            Col_Player10_N = br.ReadInt32(),
            Col_Player10_E = br.ReadInt32(),

            Col_Player11_N = br.ReadInt32(),
            Col_Player11_E = br.ReadInt32(),
            Col_Player12_N = br.ReadInt32(),
            Col_Player12_E = br.ReadInt32(),
            Col_Player13_N = br.ReadInt32(),
            Col_Player13_E = br.ReadInt32(),
            Col_Player14_N = br.ReadInt32(),
            Col_Player14_E = br.ReadInt32(),
            Col_Player15_N = br.ReadInt32(),
            Col_Player15_E = br.ReadInt32(),
            Col_Player16_N = br.ReadInt32(),
            Col_Player16_E = br.ReadInt32(),
            Col_Player17_N = br.ReadInt32(),
            Col_Player17_E = br.ReadInt32(),
            Col_Player18_N = br.ReadInt32(),
            Col_Player18_E = br.ReadInt32(),
            Col_Player19_N = br.ReadInt32(),
            Col_Player19_E = br.ReadInt32(),
            Col_Player20_N = br.ReadInt32(),
            Col_Player20_E = br.ReadInt32(),
            Col_Player21_N = br.ReadInt32(),
            Col_Player21_E = br.ReadInt32(),
            Col_Player22_N = br.ReadInt32(),
            Col_Player22_E = br.ReadInt32(),
            Col_Player23_N = br.ReadInt32(),
            Col_Player23_E = br.ReadInt32(),
            Col_Player24_N = br.ReadInt32(),
            Col_Player24_E = br.ReadInt32(),
            Col_Player25_N = br.ReadInt32(),
            Col_Player25_E = br.ReadInt32(),
            Col_Player26_N = br.ReadInt32(),
            Col_Player26_E = br.ReadInt32(),
            Col_Player27_N = br.ReadInt32(),
            Col_Player27_E = br.ReadInt32(),
            Col_Player28_N = br.ReadInt32(),
            Col_Player28_E = br.ReadInt32(),

            Col_Reword = (eMissionRewardType)br.ReadInt32(),
            Col_Rewordrate = br.ReadInt32(),
            Col_Team_Story = br.ReadString(),
        };
    }
#endregion
}

/// <summary>
/// Container for many Collection rows with int keys. DataList has no initializer, so it stays null
/// until it is assigned.
/// </summary>
public class Collections : IDataList<Collection, int>
{
    public List<Collection> DataList { get; set; }
}
