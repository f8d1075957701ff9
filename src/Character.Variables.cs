/*
 * Defines the table fields of a character record and the rules derived from them. Elements, expert
 * positions, evolutions, weather immunities, skills and skins are held in lists or fixed arrays,
 * and numbered properties read and write slots in them. Evolution queries walk a chain of records:
 * each step fetches an Evolution through DBManager using a record's Ch_Evolution1, then fetches
 * the character named by its Evol_Result. The walk starts from Ch_Number or from this record.
 * Position bonuses, acquisition text and recall rewards also resolve ids through DBManager, so
 * these methods need its tables loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib;

public partial class Character
{
    /// <summary>
    /// Elements in the order they were assigned; index 0 is the primary element and the rest are
    /// read by the Suelectric properties.
    /// </summary>
    public List<eChElement> Ch_Elements = new List<eChElement>();
    /// <summary>
    /// Four expert positions: index 0 is the main one, indexes 1 to 3 the sub ones.
    /// </summary>
    public eChExpertPosition[] Positions = new eChExpertPosition[4];
    public List<int> Ch_Evolutions = new List<int>();
    public List<int> Ch_Weather_immunes = new List<int>();
    /// <summary>
    /// Acquisition route codes parsed from Ch_acquire; GetAcquisitionText maps codes 1 to 4 to text
    /// keys.
    /// </summary>
    public List<int> AcquisitionList = new List<int>();
    public int[] Skill_IDs = new int[4];
    /// <summary>
    /// Seven skin ids; GetSkinIdx and GetSkin address them with 1-based indexes.
    /// </summary>
    public int[] Ch_Skins = new int[7];

    public int Ch_ID { get; set; }
    public int Ch_Image_ID { get; set; }
    public int Ch_Sound_ID { get; set; }
    public int Ch_Number { get; set; }

    /// <summary>
    /// The name is kept only as a Symbol; the getter reads it back through GetStrSafe.
    /// </summary>
    public string Ch_Name_ID {
        get { return Ch_Name_ID_Symbol.GetStrSafe(); }
        set { Ch_Name_ID_Symbol = new Symbol(value); }
    }
    public Symbol Ch_Name_ID_Symbol { get; private set; }
    
    public int Ch_Value { get; set; }
    public eChGender Ch_Gender { get; set; }
    
    /// <summary>
    /// Every element setter, whatever its number, appends a nonzero value to Ch_Elements instead of
    /// writing a fixed slot, so the slot a value lands in depends on the order of assignments. Read
    /// assigns Ch_Element first, then 1 to 4. Getters return nothing when the list is shorter than
    /// the slot.
    /// </summary>
    public eChElement Ch_Element {
        get { return (Ch_Elements.Count > 0) ? Ch_Elements[0] : eChElement.nothing; }
        set { if (value != 0) Ch_Elements.Add(value); }
    }
    public eChElement Ch_Suelectric_Element1 {
        get { return (Ch_Elements.Count > 1) ? Ch_Elements[1] : eChElement.nothing; }
        set { if (value != 0) Ch_Elements.Add(value); }
    }
    public eChElement Ch_Suelectric_Element2 {
        get { return (Ch_Elements.Count > 2) ? Ch_Elements[2] : eChElement.nothing; }
        set { if (value != 0) Ch_Elements.Add(value); }
    }
    public eChElement Ch_Suelectric_Element3 {
        get { return (Ch_Elements.Count > 3) ? Ch_Elements[3] : eChElement.nothing; }
        set { if (value != 0) Ch_Elements.Add(value); }
    }
    public eChElement Ch_Suelectric_Element4 {
        get { return (Ch_Elements.Count > 4) ? Ch_Elements[4] : eChElement.nothing; }
        set { if (value != 0) Ch_Elements.Add(value); }
    }

    /// <summary>
    /// One slot per element beyond the first, never negative: 3 elements give 2 slots, 0 elements
    /// give 0.
    /// </summary>
    public int SpiritStoneSlotCnt { get { return Math.Max(Ch_Elements.Count - 1, 0); } }

    public eChPosition Ch_Position { get; set; }
    /// <summary>
    /// Main expert position; GetPositionBonus gives 2.0 rather than 1.5 when the matched position
    /// equals this one.
    /// </summary>
    public eChExpertPosition Ch_PositionM {
        get { return Positions[0]; }
        set { Positions[0] = value; }
    }
    public eChExpertPosition Ch_PositionS1 {
        get { return Positions[1]; }
        set { Positions[1] = value; }
    }
    public eChExpertPosition Ch_PositionS2 {
        get { return Positions[2]; }
        set { Positions[2] = value; }
    }
    public eChExpertPosition Ch_PositionS3 {
        get { return Positions[3]; }
        set { Positions[3] = value; }
    }
    
    public eChType Ch_Type { get; set; }
    
    /// <summary>
    /// Derived from Ch_Type only; any type not listed maps to NONE.
    /// </summary>
    public eChRole Ch_Role {
        get {
            switch (Ch_Type) {
            case eChType.SPD:  return eChRole.ST;
            case eChType.ABI:  return eChRole.AS;
            case eChType.BAL:  return eChRole.AT; 
            case eChType.PHY:  return eChRole.DF;
            case eChType.GK:   return eChRole.GK;
            case eChType.INT:  return eChRole.LD;
            default:           return eChRole.NONE;
            }
        }
    }

    public int Ch_Team_ID { get; set; }
    /// <summary>
    /// Plain cast with no range check.
    /// </summary>
    public eChTeamID Ch_Team_ID_Enum { get { return (eChTeamID) Ch_Team_ID; } }
    
    public int Ch_Cost { get; set; }
    public int Ch_MinPOW { get; set; }
    public int Ch_MinTEC { get; set; }
    public int Ch_MinPHY { get; set; }
    public int Ch_MinSPD { get; set; }
    public int Ch_MaxPOW { get; set; }
    public int Ch_MaxTEC { get; set; }
    public int Ch_MaxPHY { get; set; }
    public int Ch_MaxSPD { get; set; }
    public float Ch_Growtype { get; set; }
    public int Ch_Base_Exp { get; set; }
    public int Ch_Base_Gp { get; set; }
    public int Ch_Bonus_Rate { get; set; }
    /// <summary>
    /// Evolution setters append only nonzero ids, so a zero Ch_Evolution1 followed by a nonzero
    /// Ch_Evolution2 puts that id at index 0, where it reads back as Ch_Evolution1.
    /// </summary>
    public int Ch_Evolution1 {
        get { return (Ch_Evolutions.Count > 0) ? Ch_Evolutions[0] : 0; }
        set { if (value != 0) Ch_Evolutions.Add(value); }
    }
    public int Ch_Evolution2 {
        get { return (Ch_Evolutions.Count > 1) ? Ch_Evolutions[1] : 0; }
        set { if (value != 0) Ch_Evolutions.Add(value); }
    }
    /// <summary>
    /// Unlike the element and evolution setters, the weather immune setters also store zero, and
    /// they overwrite a slot that already exists. Ch_Weather_immune2 appends when fewer than two
    /// entries exist, so it lands at index 1 only if Ch_Weather_immune1 was set first.
    /// </summary>
    public int Ch_Weather_immune1 {
        get { return (Ch_Weather_immunes.Count > 0) ? Ch_Weather_immunes[0] : 0; }
        set {
            if (Ch_Weather_immunes.Count > 0)
                Ch_Weather_immunes[0] = value;
            else
                Ch_Weather_immunes.Add(value);
        }
    }
    public int Ch_Weather_immune2 {
        get { return (Ch_Weather_immunes.Count > 1) ? Ch_Weather_immunes[1] : 0; }
        set {
            if (Ch_Weather_immunes.Count > 1)
                Ch_Weather_immunes[1] = value;
            else
                Ch_Weather_immunes.Add(value);
        }
    }
    public int Ch_7 { get; set; }
    public int Ch_Legend { get; set; }
    public int Ch_Special { get; set; }
    public int Ch_Price { get; set; }
    public int Ch_none_elemental { get; set; }
    public int Ch_Chain_Id { get; set; }
    public string Ch_acquire {
        // Joins the positive codes with commas, e.g. the list [3,0,1] gives "3,1".
        get {
            if (AcquisitionList == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (var val in AcquisitionList) {
                if (val > 0) {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(val.ToString());
                }
            }
            return sb.ToString();
        }
        // Splits on commas and adds each positive integer not already present, without clearing
        // the list first: "3,,2,3,x" on an empty list adds 3 then 2.
        set {
            var vals = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var val in vals) {
                int intVal = 0;
                if (int.TryParse(val, out intVal) && intVal > 0 && !AcquisitionList.Contains(intVal))
                    AcquisitionList.Add(intVal);
            }
        }
    }

    /// <summary>
    /// Builds display text from the acquisition codes in list order, joined with " / ". Codes
    /// outside 1 to 4 are skipped, and an empty list gives an empty string. Text comes from
    /// DBManager.GetText by key.
    /// </summary>
    public string GetAcquisitionText()
    {
        StringBuilder sb = new StringBuilder();
        string key = null;
        foreach (var val in AcquisitionList)
        {
            switch (val)
            {
            case 1: key = "ui_detail_story_pull"; break;
            case 2: key = "ui_detail_story_storymode"; break;
            case 3: key = "ui_detail_story_skout"; break;
            case 4: key = "ui_detail_story_space"; break;
            default: key = null; break;
            }

            if (key != null)
            {
                if (sb.Length > 0)
                    sb.Append(" / ");
                sb.Append(DBManager.Instance.GetText(key));
            }
        }
        return sb.ToString();
    }

    public bool IsMainCharacter { get { return Ch_Number == 10101 || Ch_Number == 10201; } }
    public bool IsBonusMedium { get { return (Ch_Bonus_Rate > 0); } }
    public bool IsTradeMedium { get { return (Ch_ID == 13901 || Ch_ID == 23901); } }
    public bool IsLimitBreakMedium  { get { return (Ch_ID == 10901 || Ch_ID == 20901 || Ch_ID == 30901); } }
    public bool IsUpgradeMedium { get { return (Ch_ID == 12901 || Ch_ID == 22901); } }
    public bool IsDisassembleMedium { get { return (Ch_ID == 43951); } }
    public bool IsHighPriced { get { return (Ch_ID == 33901); } }

    /// <summary>
    /// True only for the six ids that GetRecallReward can return.
    /// </summary>
    public bool IsRecallReward {
        get {
            switch (Ch_ID)
            {
            case 11921:
            case 11922:
            case 21921:
            case 21922:
            case 31921:
            case 31922: return true;
            default: return false;
            }
        }
    }

    /// <summary>
    /// 특별 카드의 진화 단계에 따라 호출시점의 유저 캐릭터 팀 단계의 소환 보상 반환
    /// </summary>
    public Character GetRecallReward()
    {
        if (Ch_Value < 5)   // 등급이 낮음
            return null;

        // Passing true makes special cards that are not recall rewards count as step 0.
        int evolStep = GetCurEvolStep(true);
        // Grades 5 and 6 map evolution steps 0 to 2 to reward ids; any other step, or a Ch_Value
        // above 6, leaves 0, and 0 is passed to GetCharacter.
        int rewardCharId = 0;
        if (Ch_Value == 5)  // 에픽
        {
            switch (evolStep)
            {
            case 0: rewardCharId = 11921; break;
            case 1: rewardCharId = 21921; break;
            case 2: rewardCharId = 31921; break;
            }
        }
        else if (Ch_Value == 6) // 전설
        {
            switch (evolStep)
            {
            case 0: rewardCharId = 11922; break;
            case 1: rewardCharId = 21922; break;
            case 2: rewardCharId = 31922; break;
            }
        }
        return DBManager.Instance.GetCharacter(rewardCharId);
    }

    public bool IsEnchantable { get { return (Ch_Sorttype_Enum != eChSortType.SPECIAL_CARD); } }

    public bool IsEvolutionable { get { return (Ch_Evolution1 != 0); } }
    /// <summary>
    /// Ch_Number is the base form id that GetEvolChar and GetCurEvolStep start from, so a differing
    /// Ch_ID marks an evolved record.
    /// </summary>
    public bool IsEvolutioned { get { return (Ch_ID != Ch_Number); } }
    public bool IsEvolutionable7Star { get { return (Ch_7 == 1); } }

    public bool IsLegend { get { return (Ch_Legend == 1); } }
    public bool IsSpecial { get { return (Ch_Special == 1); } }
    public bool IsRecallRewardable { get { return (Ch_Who == 0); } }
    public bool IsNoneElemental { get { return (Ch_none_elemental == 1); } }
    public bool IsSeason2Char { get { return (Ch_Appear == 2); } }

    public int Skill_Ace_ID { get; set; }
    /// <summary>
    /// Skill_IDs slot 0 is the main skill; slots 1 to 3 are the talent skills.
    /// </summary>
    public int Skill_Main_ID {
        get { return Skill_IDs[0]; }
        set { Skill_IDs[0] = value; }
    }
    public int Skill_Talant_ID1 {
        get { return Skill_IDs[1]; }
        set { Skill_IDs[1] = value; }
    }
    public int Skill_Talant_ID2 {
        get { return Skill_IDs[2]; }
        set { Skill_IDs[2] = value; }
    }
    public int Skill_Talant_ID3 {
        get { return Skill_IDs[3]; }
        set { Skill_IDs[3] = value; }
    }
    public int Skill_Sub_ID { get; set; }
    public int Skill_Backup_ID { get; set; }

    public string Ch_Illust {
        get { return Ch_Illust_Symbol.GetStrSafe(); }
        set { Ch_Illust_Symbol = new Symbol(value); }
    }
    public Symbol Ch_Illust_Symbol { get; private set; }
    public string Ch_Cv {
        get { return Ch_Cv_Symbol.GetStrSafe(); }
        set { Ch_Cv_Symbol = new Symbol(value); }
    }
    public Symbol Ch_Cv_Symbol { get; private set; }
    public string Ch_Story {
        get { return Ch_Story_Symbol.GetStrSafe(); }
        set { Ch_Story_Symbol = new Symbol(value); }
    }
    public Symbol Ch_Story_Symbol { get; private set; }

    public int Ch_Season { get; set; }
    public int Ch_Sorttype { get; set; }
    public eChSortType Ch_Sorttype_Enum { get { return (eChSortType) Ch_Sorttype; } }
    public eChRotation Ch_Rotation { get; set; }
    public int Ch_Event_Type1 { get; set; }
    public int Ch_Event_Type2 { get; set; }
    public int Ch_Event_Type3 { get; set; }
    public int Ch_Event_Type4 { get; set; }
    public int Ch_Taq { get; set; }
    public int Ch_Appear { get; set; }

    public int Ch_Skin1 {
        get { return Ch_Skins[0]; }
        set { Ch_Skins[0] = value; }
    }
    public int Ch_Skin2 {
        get { return Ch_Skins[1]; }
        set { Ch_Skins[1] = value; }
    }
    public int Ch_Skin3 {
        get { return Ch_Skins[2]; }
        set { Ch_Skins[2] = value; }
    }
    public int Ch_Skin4 {
        get { return Ch_Skins[3]; }
        set { Ch_Skins[3] = value; }
    }
    public int Ch_Skin5 {
        get { return Ch_Skins[4]; }
        set { Ch_Skins[4] = value; }
    }
    public int Ch_Skin6 {
        get { return Ch_Skins[5]; }
        set { Ch_Skins[5] = value; }
    }
    public int Ch_Skin7 {
        get { return Ch_Skins[6]; }
        set { Ch_Skins[6] = value; }
    }

    public int Ch_Who { get; set; }

    /// <summary>
    /// Get skin index by skinID (IDs: 11, 12, 13, 14 ...). Don't use to skinID 0
    /// </summary>
    public int GetSkinIdx(int skinID)
    {
        // Returns a 1-based slot number, or 0 when absent. Because empty slots hold 0, passing 0
        // would return the first empty slot: skins [11,12,0,...] give 3.
        for (int i = 0; i < Ch_Skins.Length; i++)
        {
            if (Ch_Skins[i] == skinID)
                return i + 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns 2.0 when the matching expert position is the main one, 1.5 when it is a sub one, and
    /// 0.0 when none matches the given pos and idx.
    /// </summary>
    public float GetPositionBonus(eChPosition pos, int idx)
    {
        Position bonused = GetPositionBonused(pos, idx);
        if (bonused != null)
            return (Ch_PositionM == bonused.Key) ? 2.0f : 1.5f;

        return 0.0f;
    }

    public Position GetPositionBonused(eChPosition pos, int idx)
    {
        // Scans in slot order and stops at the first NONE, so sub positions after an empty slot
        // are never checked.
        foreach (var expPosId in this.Positions)
        {
            if (expPosId == eChExpertPosition.NONE) break;

            Position expPosData = DBManager.Instance.GetPosition(expPosId);
            // Matches positionH against pos and positionW against idx.
            if (expPosData.positionH == pos && expPosData.positionW == idx)
                return expPosData;
        }
        return null;
    }

    /// <summary>
    /// 진화 가능한 경우 최종 진화체의 CharId 반환. 진화 불가능하면 본인 CharId 반환
    /// </summary>
    public int GetLastEvolCharId()
    {
        if (this.IsEvolutionable)
        {
            // Follows Ch_Evolution1 links until a record cannot evolve or a lookup fails, keeping
            // the last id found. If the very first lookup fails, the result is 0, not this Ch_ID.
            int lastEvolCharId = 0;
            Character curEvolChar = this;

            while (curEvolChar != null && curEvolChar.IsEvolutionable)
            {
                Evolution evolData = DBManager.Instance.GetEvolution(curEvolChar.Ch_Evolution1);
                curEvolChar = (evolData != null) ? DBManager.Instance.GetCharacter(evolData.Evol_Result) : null;
                lastEvolCharId = (curEvolChar != null) ? curEvolChar.Ch_ID : lastEvolCharId;
            }
            return lastEvolCharId;
        }
        return this.Ch_ID;
    }

    public Character GetEvolChar(int evolStep)
    {
        // Step 0 returns the base record for Ch_Number; step n follows n Ch_Evolution1 links from
        // it. Returns null when the base cannot evolve or the chain is shorter than n.
        if (evolStep == 0)
            return DBManager.Instance.GetCharacter(this.Ch_Number);

        Character evolChar = DBManager.Instance.GetCharacter(this.Ch_Number);
        if (evolChar != null && evolChar.IsEvolutionable)
        {
            for (int i = 0; i < evolStep; i++)
            {
                Evolution evolData = DBManager.Instance.GetEvolution(evolChar.Ch_Evolution1);
                evolChar = (evolData != null) ? DBManager.Instance.GetCharacter(evolData.Evol_Result) : null;
                if (evolChar == null)
                    return null;
            }
            return evolChar;
        }
        return null;
    }
    
    public int GetCurEvolStep(bool bCheckSpecialCard = false)
    {
        // With the flag set, special cards that are not recall rewards always report step 0.
        if (bCheckSpecialCard && Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD && !IsRecallReward)
            return 0;

        int evolStep = 0;
        // Walks forward from the base record, counting one step per link, until it reaches this
        // record, a record that cannot evolve, or a failed lookup. Base to A to this gives 2.
        if (IsEvolutioned)
        {
            Character tmpChar = DBManager.Instance.GetCharacter(Ch_Number);
            while (tmpChar != null && tmpChar != this)
            {
                if (tmpChar.IsEvolutionable)
                {
                    Evolution evolData = DBManager.Instance.GetEvolution(tmpChar.Ch_Evolution1);
                    tmpChar = (evolData != null) ? DBManager.Instance.GetCharacter(evolData.Evol_Result) : null;
                    evolStep++;
                }
                else
                    break;
            }
            // If the walk ended anywhere but at this record, the step is reset to 0.
            evolStep = (tmpChar != this) ? 0 : evolStep;
        }
        return evolStep;
    }

    public void GetEvolStep(out int curStep, out int maxStep)
    {
        curStep = GetCurEvolStep();
        // curStep comes from GetCurEvolStep without the special-card check; maxStep then adds one
        // for each further evolution found from this record. With curStep 1 and one more evolution
        // beyond this, maxStep is 2.
        maxStep = curStep;
        if (IsEvolutionable)
        {
            Character tmpChar = null;
            // Holds the Evolution id passed to GetEvolution, replaced each round by the next
            // record's Ch_Evolution1.
            int lastEvolCharId = Ch_Evolution1;
            while (true)
            {
                Evolution evolData = DBManager.Instance.GetEvolution(lastEvolCharId);
                tmpChar = (evolData != null) ? DBManager.Instance.GetCharacter(evolData.Evol_Result) : null;
                if (tmpChar != null) {
                    maxStep++;
                    if (tmpChar.IsEvolutionable)
                        lastEvolCharId = tmpChar.Ch_Evolution1;
                    else
                        break;
                }
                else
                    break;
            }
        }
    }

    public bool GetSkin(byte equipBasicSkinIdx, byte equipSpecialSkinIdx, out Character outBasicSkin, out CharacterSkin outSpecialSkin)
    {
        outBasicSkin = null;
        outSpecialSkin = null;

        // equipSpecialSkinIdx is 1-based into Ch_Skins; values above 7 index past the array and
        // throw. The method returns true only when a special skin record is found; otherwise the
        // basic skin path runs.
        if (equipSpecialSkinIdx > 0)    // Use Special skin
        {
            outSpecialSkin = DBManager.Instance.GetCharacterSkin(this.Ch_Skins[equipSpecialSkinIdx-1]);
            if (outSpecialSkin != null)
                return true;
        }
        
        // equipBasicSkinIdx is a 1-based evolution step: 1 gives the base record via
        // GetEvolChar(0). The method still returns false here, so callers tell the cases apart by
        // the return value.
        if (equipBasicSkinIdx > 0)      // Use Basic skin
            outBasicSkin = this.GetEvolChar(equipBasicSkinIdx-1);

        return false;
    }
}
