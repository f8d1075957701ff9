/*
 * Defines binary records for several game data tables: missions with eighteen goal slots,
 * single-goal missions, per-character groups of four mission entries, effect stat bonuses and
 * tutorial steps. Each record type pairs a Write, which serializes its fields to a BinaryWriter in
 * a fixed order, with a static Read, which rebuilds an instance by reading the same fields back in
 * the same order. The stream carries no field tags or counts, so the two methods of each type must
 * stay in step. Several types keep their values in arrays and expose them through numbered or
 * lettered properties that index into those arrays, so the properties and the arrays are two views
 * of one state. The IData types return one of their fields as Key, and the IDataList classes only
 * hold a List of records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Mission record with eighteen goal slots. Each slot is a type, target, reward type and reward
/// rate, and slot n lives at index n-1 of four parallel arrays. This class declares slots 4 to 18;
/// slots 1 to 3 and the id, name, sponsor and manager values are members inherited from Mission.
/// </summary>
public class SMission : Mission
{
    /// <summary>
    /// The arrays must exist before any slot property is touched, because every slot accessor
    /// indexes into them. Read relies on this: in an object initializer the constructor runs first,
    /// and only then are the property setters called.
    /// </summary>
    public SMission()
    {
        // All four arrays get the same length of 18, so each slot index is valid in every array.
        // Shrinking any of them would make the higher slot properties throw
        // IndexOutOfRangeException.
        arMissionType = new eMissionType[18];
        arMissionTarget = new int[18];
        arMissionRewardType = new eMissionRewardType[18];
        arMissionRewardRate = new int[18];
    }

    /// <summary>
    /// Second name id, kept only as a Symbol. Assigning a string replaces the Symbol with a new
    /// one, and reading converts it back through SymbolExt.GetStrSafe. Only the Symbol is stored,
    /// so reading back returns whatever GetStrSafe produces from it.
    /// </summary>
    public string mission_na_id2
    {
        get { return SymbolExt.GetStrSafe(mission_na_id2_Symbol); }
        set { mission_na_id2_Symbol = new Symbol(value); }
    }
    /// <summary>
    /// The setter is private, so the Symbol can only change by assigning the mission_na_id2 string
    /// property.
    /// </summary>
    public Symbol mission_na_id2_Symbol { get; private set; }
    public int mission_start_day { get; set; }
    public int mission_end_day { get; set; }
    /// <summary>
    /// The slot properties keep no fields of their own. For example, mission_type4 reads and writes
    /// arMissionType[3], and mission_rewordrate18 uses arMissionRewardRate[17]. Setting a property
    /// changes the shared array that other code may also read.
    /// </summary>
    public eMissionType mission_type4 { get { return arMissionType[3]; } set { arMissionType[3] = value; } }
    public int mission_target4 { get { return arMissionTarget[3]; } set { arMissionTarget[3] = value; } }
    public eMissionRewardType mission_reword4 { get { return arMissionRewardType[3]; } set { arMissionRewardType[3] = value; } }
    public int mission_rewordrate4 { get { return arMissionRewardRate[3]; } set { arMissionRewardRate[3] = value; } }
    public eMissionType mission_type5 { get { return arMissionType[4]; } set { arMissionType[4] = value; } }
    public int mission_target5 { get { return arMissionTarget[4]; } set { arMissionTarget[4] = value; } }
    public eMissionRewardType mission_reword5 { get { return arMissionRewardType[4]; } set { arMissionRewardType[4] = value; } }
    public int mission_rewordrate5 { get { return arMissionRewardRate[4]; } set { arMissionRewardRate[4] = value; } }
    public eMissionType mission_type6 { get { return arMissionType[5]; } set { arMissionType[5] = value; } }
    public int mission_target6 { get { return arMissionTarget[5]; } set { arMissionTarget[5] = value; } }
    public eMissionRewardType mission_reword6 { get { return arMissionRewardType[5]; } set { arMissionRewardType[5] = value; } }
    public int mission_rewordrate6 { get { return arMissionRewardRate[5]; } set { arMissionRewardRate[5] = value; } }
    public eMissionType mission_type7 { get { return arMissionType[6]; } set { arMissionType[6] = value; } }
    public int mission_target7 { get { return arMissionTarget[6]; } set { arMissionTarget[6] = value; } }
    public eMissionRewardType mission_reword7 { get { return arMissionRewardType[6]; } set { arMissionRewardType[6] = value; } }
    public int mission_rewordrate7 { get { return arMissionRewardRate[6]; } set { arMissionRewardRate[6] = value; } }
    public eMissionType mission_type8 { get { return arMissionType[7]; } set { arMissionType[7] = value; } }
    public int mission_target8 { get { return arMissionTarget[7]; } set { arMissionTarget[7] = value; } }
    public eMissionRewardType mission_reword8 { get { return arMissionRewardType[7]; } set { arMissionRewardType[7] = value; } }
    public int mission_rewordrate8 { get { return arMissionRewardRate[7]; } set { arMissionRewardRate[7] = value; } }
    public eMissionType mission_type9 { get { return arMissionType[8]; } set { arMissionType[8] = value; } }
    public int mission_target9 { get { return arMissionTarget[8]; } set { arMissionTarget[8] = value; } }
    public eMissionRewardType mission_reword9 { get { return arMissionRewardType[8]; } set { arMissionRewardType[8] = value; } }
    public int mission_rewordrate9 { get { return arMissionRewardRate[8]; } set { arMissionRewardRate[8] = value; } }
    public eMissionType mission_type10 { get { return arMissionType[9]; } set { arMissionType[9] = value; } }
    public int mission_target10 { get { return arMissionTarget[9]; } set { arMissionTarget[9] = value; } }
    public eMissionRewardType mission_reword10 { get { return arMissionRewardType[9]; } set { arMissionRewardType[9] = value; } }
    public int mission_rewordrate10 { get { return arMissionRewardRate[9]; } set { arMissionRewardRate[9] = value; } }
    public eMissionType mission_type11 { get { return arMissionType[10]; } set { arMissionType[10] = value; } }
    public int mission_target11 { get { return arMissionTarget[10]; } set { arMissionTarget[10] = value; } }
    public eMissionRewardType mission_reword11 { get { return arMissionRewardType[10]; } set { arMissionRewardType[10] = value; } }
    public int mission_rewordrate11 { get { return arMissionRewardRate[10]; } set { arMissionRewardRate[10] = value; } }
    public eMissionType mission_type12 { get { return arMissionType[11]; } set { arMissionType[11] = value; } }
    public int mission_target12 { get { return arMissionTarget[11]; } set { arMissionTarget[11] = value; } }
    public eMissionRewardType mission_reword12 { get { return arMissionRewardType[11]; } set { arMissionRewardType[11] = value; } }
    public int mission_rewordrate12 { get { return arMissionRewardRate[11]; } set { arMissionRewardRate[11] = value; } }
    public eMissionType mission_type13 { get { return arMissionType[12]; } set { arMissionType[12] = value; } }
    public int mission_target13 { get { return arMissionTarget[12]; } set { arMissionTarget[12] = value; } }
    public eMissionRewardType mission_reword13 { get { return arMissionRewardType[12]; } set { arMissionRewardType[12] = value; } }
    public int mission_rewordrate13 { get { return arMissionRewardRate[12]; } set { arMissionRewardRate[12] = value; } }
    public eMissionType mission_type14 { get { return arMissionType[13]; } set { arMissionType[13] = value; } }
    public int mission_target14 { get { return arMissionTarget[13]; } set { arMissionTarget[13] = value; } }
    public eMissionRewardType mission_reword14 { get { return arMissionRewardType[13]; } set { arMissionRewardType[13] = value; } }
    public int mission_rewordrate14 { get { return arMissionRewardRate[13]; } set { arMissionRewardRate[13] = value; } }
    public eMissionType mission_type15 { get { return arMissionType[14]; } set { arMissionType[14] = value; } }
    public int mission_target15 { get { return arMissionTarget[14]; } set { arMissionTarget[14] = value; } }
    public eMissionRewardType mission_reword15 { get { return arMissionRewardType[14]; } set { arMissionRewardType[14] = value; } }
    public int mission_rewordrate15 { get { return arMissionRewardRate[14]; } set { arMissionRewardRate[14] = value; } }
    public eMissionType mission_type16 { get { return arMissionType[15]; } set { arMissionType[15] = value; } }
    public int mission_target16 { get { return arMissionTarget[15]; } set { arMissionTarget[15] = value; } }
    public eMissionRewardType mission_reword16 { get { return arMissionRewardType[15]; } set { arMissionRewardType[15] = value; } }
    public int mission_rewordrate16 { get { return arMissionRewardRate[15]; } set { arMissionRewardRate[15] = value; } }
    public eMissionType mission_type17 { get { return arMissionType[16]; } set { arMissionType[16] = value; } }
    public int mission_target17 { get { return arMissionTarget[16]; } set { arMissionTarget[16] = value; } }
    public eMissionRewardType mission_reword17 { get { return arMissionRewardType[16]; } set { arMissionRewardType[16] = value; } }
    public int mission_rewordrate17 { get { return arMissionRewardRate[16]; } set { arMissionRewardRate[16] = value; } }
    public eMissionType mission_type18 { get { return arMissionType[17]; } set { arMissionType[17] = value; } }
    public int mission_target18 { get { return arMissionTarget[17]; } set { arMissionTarget[17] = value; } }
    public eMissionRewardType mission_reword18 { get { return arMissionRewardType[17]; } set { arMissionRewardType[17] = value; } }
    public int mission_rewordrate18 { get { return arMissionRewardRate[17]; } set { arMissionRewardRate[17] = value; } }

    /// <summary>
    /// Writes one mission in this order: id, the two name strings, start day, end day, then slots 1
    /// to 18 as type, target, reward, rate, and finally the sponsor string and the manager value.
    /// Read consumes exactly this sequence. Read takes 76 values with ReadInt32 and 3 with
    /// ReadString, so the ints alone come to 304 bytes. Each string adds its own length prefix.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(this.mission_id);
        bw.Write(this.mission_na_id1);
        bw.Write(this.mission_na_id2);
        bw.Write(this.mission_start_day);
        bw.Write(this.mission_end_day);
        // Enums are cast to Int32 so each one takes four bytes. Read turns them back with
        // ReadInt32 and an enum cast, which also accepts numbers that no enum member defines.
        bw.Write((Int32)this.mission_type1);
        bw.Write(this.mission_target1);
        bw.Write((Int32)this.mission_reword1);
        bw.Write(this.mission_rewordrate1);
        bw.Write((Int32)this.mission_type2);
        bw.Write(this.mission_target2);
        bw.Write((Int32)this.mission_reword2);
        bw.Write(this.mission_rewordrate2);
        bw.Write((Int32)this.mission_type3);
        bw.Write(this.mission_target3);
        bw.Write((Int32)this.mission_reword3);
        bw.Write(this.mission_rewordrate3);
        bw.Write((Int32)this.mission_type4);
        bw.Write(this.mission_target4);
        bw.Write((Int32)this.mission_reword4);
        bw.Write(this.mission_rewordrate4);
        bw.Write((Int32)this.mission_type5);
        bw.Write(this.mission_target5);
        bw.Write((Int32)this.mission_reword5);
        bw.Write(this.mission_rewordrate5);
        bw.Write((Int32)this.mission_type6);
        bw.Write(this.mission_target6);
        bw.Write((Int32)this.mission_reword6);
        bw.Write(this.mission_rewordrate6);
        bw.Write((Int32)this.mission_type7);
        bw.Write(this.mission_target7);
        bw.Write((Int32)this.mission_reword7);
        bw.Write(this.mission_rewordrate7);
        bw.Write((Int32)this.mission_type8);
        bw.Write(this.mission_target8);
        bw.Write((Int32)this.mission_reword8);
        bw.Write(this.mission_rewordrate8);
        bw.Write((Int32)this.mission_type9);
        bw.Write(this.mission_target9);
        bw.Write((Int32)this.mission_reword9);
        bw.Write(this.mission_rewordrate9);
        bw.Write((Int32)this.mission_type10);
        bw.Write(this.mission_target10);
        bw.Write((Int32)this.mission_reword10);
        bw.Write(this.mission_rewordrate10);
        bw.Write((Int32)this.mission_type11);
        bw.Write(this.mission_target11);
        bw.Write((Int32)this.mission_reword11);
        bw.Write(this.mission_rewordrate11);
        bw.Write((Int32)this.mission_type12);
        bw.Write(this.mission_target12);
        bw.Write((Int32)this.mission_reword12);
        bw.Write(this.mission_rewordrate12);
        bw.Write((Int32)this.mission_type13);
        bw.Write(this.mission_target13);
        bw.Write((Int32)this.mission_reword13);
        bw.Write(this.mission_rewordrate13);
        bw.Write((Int32)this.mission_type14);
        bw.Write(this.mission_target14);
        bw.Write((Int32)this.mission_reword14);
        bw.Write(this.mission_rewordrate14);
        bw.Write((Int32)this.mission_type15);
        bw.Write(this.mission_target15);
        bw.Write((Int32)this.mission_reword15);
        bw.Write(this.mission_rewordrate15);
        bw.Write((Int32)this.mission_type16);
        bw.Write(this.mission_target16);
        bw.Write((Int32)this.mission_reword16);
        bw.Write(this.mission_rewordrate16);
        bw.Write((Int32)this.mission_type17);
        bw.Write(this.mission_target17);
        bw.Write((Int32)this.mission_reword17);
        bw.Write(this.mission_rewordrate17);
        bw.Write((Int32)this.mission_type18);
        bw.Write(this.mission_target18);
        bw.Write((Int32)this.mission_reword18);
        bw.Write(this.mission_rewordrate18);
        // The sponsor string is written after all eighteen slots. Moving it would shift every
        // value that Read takes after it.
        bw.Write(this.mission_sponser_info);
        bw.Write(this.mission_manager); 
    }

    /// <summary>
    /// Rebuilds a mission by reading values in the order Write emits them. A stream that ends early
    /// throws EndOfStreamException from BinaryReader, so a partly read record is never returned.
    /// </summary>
    public static SMission Read(BinaryReader br)
    {
        // Within an object initializer the assignments run top to bottom, so the textual order of
        // these members is the order values come off the stream. Reordering them changes the file
        // format.
        return new SMission
        {
            mission_id = br.ReadInt32(),
            mission_na_id1 = br.ReadString(),
            mission_na_id2 = br.ReadString(),
            mission_start_day = br.ReadInt32(),
            mission_end_day = br.ReadInt32(),
            
            mission_type1 = (eMissionType)br.ReadInt32(),
            mission_target1 = br.ReadInt32(),
            mission_reword1 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate1 = br.ReadInt32(),

            mission_type2 = (eMissionType)br.ReadInt32(),
            mission_target2 = br.ReadInt32(),
            mission_reword2 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate2 = br.ReadInt32(),

            mission_type3 = (eMissionType)br.ReadInt32(),
            mission_target3 = br.ReadInt32(),
            mission_reword3 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate3 = br.ReadInt32(),

            mission_type4 = (eMissionType)br.ReadInt32(),
            mission_target4 = br.ReadInt32(),
            mission_reword4 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate4 = br.ReadInt32(),

            mission_type5 = (eMissionType)br.ReadInt32(),
            mission_target5 = br.ReadInt32(),
            mission_reword5 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate5 = br.ReadInt32(),

            mission_type6 = (eMissionType)br.ReadInt32(),
            mission_target6 = br.ReadInt32(),
            mission_reword6 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate6 = br.ReadInt32(),

            mission_type7 = (eMissionType)br.ReadInt32(),
            mission_target7 = br.ReadInt32(),
            mission_reword7 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate7 = br.ReadInt32(),

            mission_type8 = (eMissionType)br.ReadInt32(),
            mission_target8 = br.ReadInt32(),
            mission_reword8 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate8 = br.ReadInt32(),

            mission_type9 = (eMissionType)br.ReadInt32(),
            mission_target9 = br.ReadInt32(),
            mission_reword9 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate9 = br.ReadInt32(),

            mission_type10 = (eMissionType)br.ReadInt32(),
            mission_target10 = br.ReadInt32(),
            mission_reword10 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate10 = br.ReadInt32(),

            mission_type11 = (eMissionType)br.ReadInt32(),
            mission_target11 = br.ReadInt32(),
            mission_reword11 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate11 = br.ReadInt32(),

            mission_type12 = (eMissionType)br.ReadInt32(),
            mission_target12 = br.ReadInt32(),
            mission_reword12 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate12 = br.ReadInt32(),

            mission_type13 = (eMissionType)br.ReadInt32(),
            mission_target13 = br.ReadInt32(),
            mission_reword13 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate13 = br.ReadInt32(),

            mission_type14 = (eMissionType)br.ReadInt32(),
            mission_target14 = br.ReadInt32(),
            mission_reword14 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate14 = br.ReadInt32(),

            mission_type15 = (eMissionType)br.ReadInt32(),
            mission_target15 = br.ReadInt32(),
            mission_reword15 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate15 = br.ReadInt32(),

            mission_type16 = (eMissionType)br.ReadInt32(),
            mission_target16 = br.ReadInt32(),
            mission_reword16 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate16 = br.ReadInt32(),

            mission_type17 = (eMissionType)br.ReadInt32(),
            mission_target17 = br.ReadInt32(),
            mission_reword17 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate17 = br.ReadInt32(),

            mission_type18 = (eMissionType)br.ReadInt32(),
            mission_target18 = br.ReadInt32(),
            mission_reword18 = (eMissionRewardType)br.ReadInt32(),
            mission_rewordrate18 = br.ReadInt32(),

            mission_sponser_info = br.ReadString(),
            mission_manager = br.ReadInt32()
        };
    }
}




/// <summary>
/// Container for the full SMission table. The list property has a public setter and no initializer,
/// so it stays null until a caller assigns it.
/// </summary>
public class SMissions : IDataList<SMission, int>
{
    public List<SMission> DataList { get; set; }
}

/// <summary>
/// Single-goal mission record. It holds one type, target, reward and rate plus two integer values,
/// and its Key is cmission_id.
/// </summary>
public class CMission : IData<int>
{
    public int cmission_id { get; set; }
    /// <summary>
    /// Stored as a Symbol in the same way as SMission's name ids. Assigning the string creates a
    /// new Symbol, and reading goes through SymbolExt.GetStrSafe.
    /// </summary>
    public string cmission_na_id1
    {
        get { return SymbolExt.GetStrSafe(cmission_na_id1_Symbol); }
        set { cmission_na_id1_Symbol = new Symbol(value); }
    }
    public Symbol cmission_na_id1_Symbol { get; private set; }
    public eCMISSION_TYPE cmission_type1 { get; set; }
    public int cmission_target1 { get; set; }
    public eMissionRewardType cmission_reword1 { get; set; }
    public int cmission_rewordrate1 { get; set; }
    public int cmission_open { get; set; }
    public int cmission_start { get; set; }

    /// <summary>
    /// Lookup key for IData, taken straight from cmission_id. Two records with the same id share a
    /// key.
    /// </summary>
    public int Key { get { return cmission_id; } }

    /// <summary>
    /// Layout: id, name string, type as Int32, target, reward as Int32, rate, the open value, then
    /// the start value. That is seven Int32 values and one length-prefixed string, and Read expects
    /// exactly this order.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(this.cmission_id);
        bw.Write(this.cmission_na_id1);
        bw.Write((Int32)this.cmission_type1);
        bw.Write(this.cmission_target1);
        bw.Write((Int32)this.cmission_reword1);
        bw.Write(this.cmission_rewordrate1);
        bw.Write(this.cmission_open);
        bw.Write(this.cmission_start);
    }

    /// <summary>
    /// Mirrors Write field for field. The type is cast to eCMISSION_TYPE and the reward to
    /// eMissionRewardType without any range check.
    /// </summary>
    public static CMission Read(BinaryReader br)
    {
        return new CMission
        {
            cmission_id = br.ReadInt32(),
            cmission_na_id1 = br.ReadString(),
            cmission_type1 = (eCMISSION_TYPE)br.ReadInt32(),
            cmission_target1 = br.ReadInt32(),
            cmission_reword1 = (eMissionRewardType)br.ReadInt32(),
            cmission_rewordrate1 = br.ReadInt32(),
            cmission_open = br.ReadInt32(),
            cmission_start = br.ReadInt32()
        };
    }
}

/// <summary>
/// Container for the CMission table. Like SMissions, its list is null until assigned.
/// </summary>
public class CMissions : IDataList<CMission, int>
{
    public List<CMission> DataList { get; set; }
}

/// <summary>
/// One lettered mission entry of a CharacterCh. It holds a target, an effect and five character
/// ints.
/// </summary>
public class CnMissionInfo
{
    /// <summary>
    /// The array is allocated with the object and always has length 5, matching the five numbered
    /// character properties per letter in CharacterCh.
    /// </summary>
    public int[] Characters = new int[5];

    public int MissionTarget { get; set; }
    public eCnEffect Effect { get; set; }
}

/// <summary>
/// Per-character record with four mission entries, A to D, stored in arCnMissionInfo[0] to [3].
/// Each entry is exposed through seven flat properties so the record can be written and read as a
/// flat list of ints.
/// </summary>
public class CharacterCh : IData<int>
{
    /// <summary>
    /// The slots start out null and are filled lazily by GetMissionInfo. Code that reads this array
    /// directly can still see null for entries that no property has touched yet.
    /// </summary>
    public CnMissionInfo[] arCnMissionInfo = new CnMissionInfo[4];

    public int Cn_ID { get; set; }
    public int Cn_Character { get; set; }
    
    /// <summary>
    /// Every lettered property goes through GetMissionInfo. Reading or writing any of them creates
    /// that letter's entry if it is missing, so even a getter can change arCnMissionInfo.
    /// </summary>
    public int Cn_Mission_Target_A
    {
        get { return GetMissionInfo(0).MissionTarget; }
        set { GetMissionInfo(0).MissionTarget = value; }
    }
    public eCnEffect Cn_Effect_A
    {
        get { return GetMissionInfo(0).Effect; }
        set { GetMissionInfo(0).Effect = value; }
    }
    public int Cn_Character_A1
    {
        get { return GetMissionInfo(0).Characters[0]; }
        set { GetMissionInfo(0).Characters[0] = value; }
    }
    public int Cn_Character_A2
    {
        get { return GetMissionInfo(0).Characters[1]; }
        set { GetMissionInfo(0).Characters[1] = value; }
    }
    public int Cn_Character_A3
    {
        get { return GetMissionInfo(0).Characters[2]; }
        set { GetMissionInfo(0).Characters[2] = value; }
    }
    public int Cn_Character_A4
    {
        get { return GetMissionInfo(0).Characters[3]; }
        set { GetMissionInfo(0).Characters[3] = value; }
    }
    public int Cn_Character_A5
    {
        get { return GetMissionInfo(0).Characters[4]; }
        set { GetMissionInfo(0).Characters[4] = value; }
    }

    public int Cn_Mission_Target_B
    {
        get { return GetMissionInfo(1).MissionTarget; }
        set { GetMissionInfo(1).MissionTarget = value; }
    }
    public eCnEffect Cn_Effect_B
    {
        get { return GetMissionInfo(1).Effect; }
        set { GetMissionInfo(1).Effect = value; }
    }
    public int Cn_Character_B1
    {
        get { return GetMissionInfo(1).Characters[0]; }
        set { GetMissionInfo(1).Characters[0] = value; }
    }
    public int Cn_Character_B2
    {
        get { return GetMissionInfo(1).Characters[1]; }
        set { GetMissionInfo(1).Characters[1] = value; }
    }
    public int Cn_Character_B3
    {
        get { return GetMissionInfo(1).Characters[2]; }
        set { GetMissionInfo(1).Characters[2] = value; }
    }
    public int Cn_Character_B4
    {
        get { return GetMissionInfo(1).Characters[3]; }
        set { GetMissionInfo(1).Characters[3] = value; }
    }
    public int Cn_Character_B5
    {
        get { return GetMissionInfo(1).Characters[4]; }
        set { GetMissionInfo(1).Characters[4] = value; }
    }


    public int Cn_Mission_Target_C
    {
        get { return GetMissionInfo(2).MissionTarget; }
        set { GetMissionInfo(2).MissionTarget = value; }
    }
    public eCnEffect Cn_Effect_C
    {
        get { return GetMissionInfo(2).Effect; }
        set { GetMissionInfo(2).Effect = value; }
    }
    public int Cn_Character_C1
    {
        get { return GetMissionInfo(2).Characters[0]; }
        set { GetMissionInfo(2).Characters[0] = value; }
    }
    public int Cn_Character_C2
    {
        get { return GetMissionInfo(2).Characters[1]; }
        set { GetMissionInfo(2).Characters[1] = value; }
    }
    public int Cn_Character_C3
    {
        get { return GetMissionInfo(2).Characters[2]; }
        set { GetMissionInfo(2).Characters[2] = value; }
    }
    public int Cn_Character_C4
    {
        get { return GetMissionInfo(2).Characters[3]; }
        set { GetMissionInfo(2).Characters[3] = value; }
    }
    public int Cn_Character_C5
    {
        get { return GetMissionInfo(2).Characters[4]; }
        set { GetMissionInfo(2).Characters[4] = value; }
    }


    public int Cn_Mission_Target_D
    {
        get { return GetMissionInfo(3).MissionTarget; }
        set { GetMissionInfo(3).MissionTarget = value; }
    }
    public eCnEffect Cn_Effect_D
    {
        get { return GetMissionInfo(3).Effect; }
        set { GetMissionInfo(3).Effect = value; }
    }
    public int Cn_Character_D1
    {
        get { return GetMissionInfo(3).Characters[0]; }
        set { GetMissionInfo(3).Characters[0] = value; }
    }
    public int Cn_Character_D2
    {
        get { return GetMissionInfo(3).Characters[1]; }
        set { GetMissionInfo(3).Characters[1] = value; }
    }
    public int Cn_Character_D3
    {
        get { return GetMissionInfo(3).Characters[2]; }
        set { GetMissionInfo(3).Characters[2] = value; }
    }
    public int Cn_Character_D4
    {
        get { return GetMissionInfo(3).Characters[3]; }
        set { GetMissionInfo(3).Characters[3] = value; }
    }
    public int Cn_Character_D5
    {
        get { return GetMissionInfo(3).Characters[4]; }
        set { GetMissionInfo(3).Characters[4] = value; }
    }	

    /// <summary>
    /// Returns the entry at idx, creating an empty CnMissionInfo on first use. Indexes outside 0 to
    /// 3 return null, and the lettered properties then throw NullReferenceException when they
    /// dereference it. Every lettered property uses a constant index from 0 to 3, so it always gets
    /// a non-null entry.
    /// </summary>
    public CnMissionInfo GetMissionInfo(int idx)
    {
        // The bound is the array length, 4. For example, idx 4 or -1 gets null back instead of an
        // exception from the array.
        if (idx < 0 || idx >= arCnMissionInfo.Length) return null;
        // Lazy creation here means a CharacterCh built by Read ends up with all four entries,
        // because the initializer sets a property of every letter.
        if (arCnMissionInfo[idx] == null) arCnMissionInfo[idx] = new CnMissionInfo();
        return arCnMissionInfo[idx];
    }

    /// <summary>
    /// Key for IData, taken from Cn_ID.
    /// </summary>
    public int Key { get { return Cn_ID; } }

    /// <summary>
    /// Writes 30 Int32 values, 120 bytes: id, character, then for each of A to D the target, the
    /// effect and the five characters (7 values times 4 letters is 28). The getters create any
    /// missing entry, so writing a fresh record stores zeros rather than failing.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(this.Cn_ID);
        bw.Write(this.Cn_Character);
        
        // Letter A is written before B, C and D, and inside a letter the target comes before the
        // effect and the characters. Read assumes this same nesting.
        bw.Write(this.Cn_Mission_Target_A);
        bw.Write((Int32)this.Cn_Effect_A);
		bw.Write(this.Cn_Character_A1);
		bw.Write(this.Cn_Character_A2);
		bw.Write(this.Cn_Character_A3);
		bw.Write(this.Cn_Character_A4);
		bw.Write(this. Cn_Character_A5);

        bw.Write(this.Cn_Mission_Target_B);
        bw.Write((Int32)this.Cn_Effect_B);
		bw.Write(this.Cn_Character_B1);
		bw.Write(this.Cn_Character_B2);
		bw.Write(this.Cn_Character_B3);
		bw.Write(this.Cn_Character_B4);
		bw.Write(this. Cn_Character_B5);	

        bw.Write(this.Cn_Mission_Target_C);
        bw.Write((Int32)this.Cn_Effect_C);
		bw.Write(this.Cn_Character_C1);
		bw.Write(this.Cn_Character_C2);
		bw.Write(this.Cn_Character_C3);
		bw.Write(this.Cn_Character_C4);
		bw.Write(this. Cn_Character_C5);	

        bw.Write(this.Cn_Mission_Target_D);
        bw.Write((Int32)this.Cn_Effect_D);
		bw.Write(this.Cn_Character_D1);
		bw.Write(this.Cn_Character_D2);
		bw.Write(this.Cn_Character_D3);
		bw.Write(this.Cn_Character_D4);
		bw.Write(this. Cn_Character_D5);
    }

    /// <summary>
    /// Reads the 30 values in the order Write produces them. Each letter's first assignment creates
    /// its CnMissionInfo through GetMissionInfo.
    /// </summary>
    public static CharacterCh Read(BinaryReader br)
    {
        // The initializer fills A1 to A5 after target and effect. Because the assignments run in
        // textual order, this matches the writer's per-letter sequence.
        return new CharacterCh
        {
            Cn_ID = br.ReadInt32(),
            Cn_Character = br.ReadInt32(),
            
            Cn_Mission_Target_A = br.ReadInt32(),
            Cn_Effect_A = (eCnEffect)br.ReadInt32(),
            Cn_Character_A1 = br.ReadInt32(),
            Cn_Character_A2 = br.ReadInt32(),
            Cn_Character_A3 = br.ReadInt32(),
            Cn_Character_A4 = br.ReadInt32(),
            Cn_Character_A5 = br.ReadInt32(),

            Cn_Mission_Target_B = br.ReadInt32(),
            Cn_Effect_B = (eCnEffect)br.ReadInt32(),
            Cn_Character_B1 = br.ReadInt32(),
            Cn_Character_B2 = br.ReadInt32(),
            Cn_Character_B3 = br.ReadInt32(),
            Cn_Character_B4 = br.ReadInt32(),
            Cn_Character_B5 = br.ReadInt32(),

            Cn_Mission_Target_C = br.ReadInt32(),
            Cn_Effect_C = (eCnEffect)br.ReadInt32(),
            Cn_Character_C1 = br.ReadInt32(),
            Cn_Character_C2 = br.ReadInt32(),
            Cn_Character_C3 = br.ReadInt32(),
            Cn_Character_C4 = br.ReadInt32(),
            Cn_Character_C5 = br.ReadInt32(),

            Cn_Mission_Target_D = br.ReadInt32(),
            Cn_Effect_D = (eCnEffect)br.ReadInt32(),
            Cn_Character_D1 = br.ReadInt32(),
            Cn_Character_D2 = br.ReadInt32(),
            Cn_Character_D3 = br.ReadInt32(),
            Cn_Character_D4 = br.ReadInt32(),
            Cn_Character_D5 = br.ReadInt32()
        };
    }
}


/// <summary>
/// Effect definition keyed by its eCnEffect type. It has two integer values, name and description
/// ids, and six float stat bonuses that can be zeroed or summed with other effects.
/// </summary>
public class EffectDB : IData<eCnEffect>
{
    public eCnEffect Effect_Type { get; set; }
    public int Effect_Condition { get; set; }
    public int Effect_Mission { get; set; }
    /// <summary>
    /// Name and description ids are held as Symbols, and their private setters mean they change
    /// only through these string properties.
    /// </summary>
    public string Effect_Na_ID
    {
        get { return SymbolExt.GetStrSafe(Effect_Na_ID_Symbol); }
        set { Effect_Na_ID_Symbol = new Symbol(value); }
    }
    public Symbol Effect_Na_ID_Symbol { get; private set; }
    public string Effect_De_ID
    {
        get { return SymbolExt.GetStrSafe(Effect_De_ID_Symbol); }
        set { Effect_De_ID_Symbol = new Symbol(value); }
    }
    public Symbol Effect_De_ID_Symbol { get; private set; }

    // Stat Bonus
    public float HP { get; set; }
    /// <summary>
    /// The stat floats are serialized with Write(float) and read with ReadSingle, four bytes each,
    /// in the order HP, DEF, SWIFT, ATK, COUNTER, SPD.
    /// </summary>
    public float DEF { get; set; }
    public float SWIFT { get; set; }
    public float ATK { get; set; }
    public float COUNTER { get; set; }
    public float SPD { get; set; }
    /// <summary>
    /// STEAL has no storage of its own and always returns ATK. It is not serialized, and ClearBonus
    /// and CombineBonus change it whenever they change ATK.
    /// </summary>
    public float STEAL { get { return ATK; } }
    
    /// <summary>
    /// Key is the effect type itself. A table holding two records of the same eCnEffect has two
    /// records with one key.
    /// </summary>
    public eCnEffect Key { get { return Effect_Type; } }

    /// <summary>
    /// Zeros only the six stat bonuses and leaves type, condition, mission and the name ids alone.
    /// This lets an EffectDB serve as an accumulator that is reset and then filled with
    /// CombineBonus.
    /// </summary>
    public void ClearBonus()
    {
        // The chained assignment sets all six stats to 0f in one statement.
        HP = DEF = SWIFT = ATK = COUNTER = SPD = 0f;
    }
    /// <summary>
    /// Adds each of other's six stats onto this one, so repeated calls give a running total. For
    /// example, ATK 0.1 plus 0.05 gives about 0.15 as a float. A null other throws
    /// NullReferenceException at the first line, before any stat changes.
    /// </summary>
    public void CombineBonus(EffectDB other)
    {
        // The stats are added one by one and nothing is capped or normalized, so totals can exceed
        // any per-effect value.
        HP += other.HP;
        DEF += other.DEF;
        SWIFT += other.SWIFT;
        ATK += other.ATK;
        COUNTER += other.COUNTER;
        SPD += other.SPD;
    }

	/// <summary>
	/// Layout: type as Int32, condition, mission, the name string, the description string, then the
	/// six floats. That makes 12 bytes of ints, two length-prefixed strings and 24 bytes of floats.
	/// </summary>
	public void Write(BinaryWriter bw)
	{
        bw.Write((Int32)this.Effect_Type);
        bw.Write(this.Effect_Condition);
        bw.Write(this.Effect_Mission);
        bw.Write(this.Effect_Na_ID);
        bw.Write(this.Effect_De_ID);
        bw.Write(this.HP);
        bw.Write(this.DEF);
        bw.Write(this.SWIFT);
        bw.Write(this.ATK);
        bw.Write(this.COUNTER);
        bw.Write(this.SPD);
	}

    /// <summary>
    /// Reads fields in Write's order. The strings go back through the Symbol properties, so the
    /// Symbols are rebuilt on load.
    /// </summary>
    public static EffectDB Read(BinaryReader br)
	{
		return new EffectDB
        {
            Effect_Type = (eCnEffect)br.ReadInt32(),
            Effect_Condition = br.ReadInt32(),
            Effect_Mission = br.ReadInt32(),
            Effect_Na_ID = br.ReadString(),
            Effect_De_ID = br.ReadString(),
            HP = br.ReadSingle(),
            DEF = br.ReadSingle(),
            SWIFT = br.ReadSingle(),
            ATK = br.ReadSingle(),
            COUNTER = br.ReadSingle(),
            SPD = br.ReadSingle()
        };
	}
}

/// <summary>
/// One tutorial step keyed by TT_Step. It holds a type, a float delay and five free-form string
/// values whose meaning depends on the type.
/// </summary>
public class Tutorial : IData<int>
{
    public int TT_Step { get; set; }
    public eTT_Type TT_Type { get; set; }
    /// <summary>
    /// The delay is a float written with Write(float) and read with ReadSingle.
    /// </summary>
    public float TT_Delay { get; set; }
    /// <summary>
    /// The five value strings are plain auto-properties with no Symbol conversion, so whatever
    /// string is assigned is stored and written as is.
    /// </summary>
    public string TT_TValue1 { get; set; }
    public string TT_TValue2 { get; set; }
    public string TT_TValue3 { get; set; }
    public string TT_TValue4 { get; set; }
    public string TT_TValue5 { get; set; }

    /// <summary>
    /// Key is the step number, so each step number identifies one tutorial record.
    /// </summary>
    public int Key { get { return TT_Step; } }

    /// <summary>
    /// Layout: step, type as Int32, delay as float, then five length-prefixed strings.
    /// BinaryWriter.Write(string) throws ArgumentNullException on null, so all five values must be
    /// set before writing.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(this.TT_Step);
        bw.Write((Int32)this.TT_Type);
        bw.Write(this.TT_Delay);
        // The five strings are written in numeric order, 1 to 5. Read assigns them back by
        // position, so swapping two lines here swaps the values on load.
        bw.Write(this.TT_TValue1);
        bw.Write(this.TT_TValue2);
        bw.Write(this.TT_TValue3);
        bw.Write(this.TT_TValue4);
        bw.Write(this.TT_TValue5);
    }

    /// <summary>
    /// Reads the step, type and delay, then the five strings, in the same order Write uses.
    /// </summary>
    public static Tutorial Read(BinaryReader br)
    {
        return new Tutorial
        {
            TT_Step = br.ReadInt32(),
            TT_Type = (eTT_Type)br.ReadInt32(),
            TT_Delay = br.ReadSingle(),
            TT_TValue1 = br.ReadString(),
            TT_TValue2 = br.ReadString(),
            TT_TValue3 = br.ReadString(),
            TT_TValue4 = br.ReadString(),
            TT_TValue5 = br.ReadString()
        };
    }
}

/// <summary>
/// Container for the Tutorial table. Its list is null until assigned.
/// </summary>
public class Tutorials : IDataList<Tutorial, int>
{
    public List<Tutorial> DataList { get; set; }
}
