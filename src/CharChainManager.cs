/*
 * Tracks chain-mission progress: the active mission's character base ID and 1-based position, and,
 * per card ID, which of up to eight chain positions are completed, stored as a bit mask. The
 * SetData overloads load or update the masks, GetData and IsFullCompleted read them, and Clear
 * empties them. CheckChainMission tests a battle line-up against the active mission and sends a
 * USE request to the server when the mission is met.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharChainManager : Singleton<CharChainManager>
{
    public int CurChainCharBaseID { get; set; }
    public int CurChainValue { get; set; }
    public byte CurChainPosition { get; set; }
    /// <summary>
    /// Resolved from the database on every read; null when the character or its chain is not found.
    /// </summary>
    public CnMissionInfo CurChainMissionInfo
    {
        get
        {
            var charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(CurChainCharBaseID);
            if (charInfo != null)
            {
                var chainInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterCh(charInfo.Ch_Chain_Id);
                if (chainInfo != null)
                {
                    return chainInfo.GetMissionInfo(CurChainPosition - 1);
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Each value is an 8-bit BitArray built from one byte; bit 0 stands for position 1 and bit 7
    /// for position 8.
    /// </summary>
    Dictionary<int, System.Collections.BitArray> m_DicCompletedCharChain = new Dictionary<int, System.Collections.BitArray>();
    
    public void Clear()
    {
        m_DicCompletedCharChain.Clear();
    }

    public void SetData(ref BasicCompletedCharChain data)
    {
        SetData(data.card_id, data.position);
    }

    public void SetData(int card_id, byte positions)
    {
        // Zero means no completed positions, so the entry is removed. Otherwise 0x05, for example,
        // marks positions 1 and 3.
        if (positions == 0)
        {
            m_DicCompletedCharChain.Remove(card_id);
        }
        else
        {
            m_DicCompletedCharChain[card_id] = new System.Collections.BitArray(new byte[] { positions });
        }
    }

    public void SetData(int card_id, byte position, bool bCompleted)
    {
        System.Collections.BitArray bitArray = null;
        if (m_DicCompletedCharChain.TryGetValue(card_id, out bitArray) == false)
        {
            // A card with no entry starts with all eight bits cleared. Position must be from 1 to
            // 8, or BitArray.Set throws.
            bitArray = new System.Collections.BitArray(new byte[1]);
            m_DicCompletedCharChain[card_id] = bitArray;
        }

        bitArray.Set(position - 1, bCompleted);
    }

    public bool[] GetData(int card_id)
    {
        System.Collections.BitArray bitArray = null;
        // Always eight entries; a card with no record gives all false.
        bool[] retBools = new bool[8];
        if (m_DicCompletedCharChain.TryGetValue(card_id, out bitArray) == true)
        {
            bitArray.CopyTo(retBools, 0);
        }

        return retBools;
    }

    public bool GetData(int card_id, byte position)
    {
        System.Collections.BitArray bitArray = null;
        if (m_DicCompletedCharChain.TryGetValue(card_id, out bitArray) == true)
        {
            return bitArray.Get(position - 1);
        }
        return false;
    }

    public bool IsFullCompleted(int card_id)
    {
        var datas = GetData(card_id);
        // Only positions 1 to 4 count: 0x0F is full, 0x07 is not, and bits above position 4 are
        // ignored.
        for (int i = 0; i < 4; ++i)
        {
            if (datas[i] == false) return false;
        }

        return true;
    }

    public bool CheckChainMission(ArrayList userCardList, InvenCard friendCard, ArrayList enemyCardList)
    {
        var missionInfo = CurChainMissionInfo;
        if(missionInfo != null)
        {
            var effectDB = SingletonBehaviour<DBManager>.Instance.GetEffectDB(missionInfo.Effect);
            if(effectDB != null)
            {
                bool bFoundChar = false;
                bool bFoundCompanion = false;
                foreach (Card member in userCardList)
                {
                    if (member != null)
                    {
                        if (bFoundChar == false && member.data.CharInfo.Ch_Number == CurChainCharBaseID)
                        {
                            bFoundChar = true;
                        }

                        // Bit 0x1 of Effect_Mission lets the partner come from the player's own
                        // party and, further down, from the friend card. Bit 0x2 lets it come from
                        // the enemy side. The list of required chain IDs ends at the first 0.
                        if(bFoundCompanion == false && (effectDB.Effect_Mission & 0x1) == 0x1)
                        {
                            foreach (var neededCharChainID in missionInfo.Characters)
                            {
                                if (neededCharChainID == 0) break;

                                if (neededCharChainID == member.data.CharInfo.Ch_Chain_Id)
                                {
                                    bFoundCompanion = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (bFoundChar == true && bFoundCompanion == true) break;
                }

                // The friend card is checked only after the whole party has been scanned and the
                // chain character was found in it.
                if (bFoundChar == true && bFoundCompanion == false)
                {
                    if((effectDB.Effect_Mission & 0x1) == 0x1 && friendCard != null)
                    {
                        foreach (var neededCharChainID in missionInfo.Characters)
                        {
                            if (neededCharChainID == 0) break;

                            if (neededCharChainID == friendCard.CharInfo.Ch_Chain_Id)
                            {
                                bFoundCompanion = true;
                                break;
                            }
                        }
                    }
                }

                if (bFoundChar == true && bFoundCompanion == false && (effectDB.Effect_Mission & 0x2) == 0x2)
                {
                    foreach (Card member in enemyCardList)
                    {
                        if (member != null)
                        {
                            foreach (var neededCharChainID in missionInfo.Characters)
                            {
                                if (neededCharChainID == 0) break;

                                if (neededCharChainID == member.data.CharInfo.Ch_Chain_Id)
                                {
                                    bFoundCompanion = true;
                                    break;
                                }
                            }
                        }

                        if (bFoundCompanion == true) break;
                    }
                }

                // Suppose the active character is in the party, Characters is {7, 0},
                // Effect_Mission is 0x2 and an enemy has chain ID 7: this sends USE for
                // CurChainPosition and returns true. With neither bit set, no partner can be found
                // and false is returned.
                if(bFoundChar == true && bFoundCompanion == true)
                {
                    var cs = new CS_CharacterChain();
                    cs.chain_command = (byte)eCHAINCOMMAND.USE;
                    cs.chain_position = CurChainPosition;
                    cs.card_base_id = CurChainCharBaseID;
                    SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(cs, false); 

                    return true;
                }
            }
        }
        return false;
    }
}
