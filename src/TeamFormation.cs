/*
 * Holds one team lineup: three forward, three midfield and three defence slots, one goalkeeper and
 * one PVP support slot, plus the ace card with its cached line and slot. Lineups move to and from
 * the server as eleven card handles in that order, and the handle-list properties resolve handles
 * through the inventory. Team sums for attack, defence, hit points, capacity and value walk every
 * slot, and AutoDeploy fills the lineup from the inventory within the player's cost limit. The
 * ace's cached line and slot are set when the Ace setter runs, so lines must be in place before
 * the ace is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamFormation : IData<sbyte>
{
    private InvenCard m_Ace;
    /// <summary>
    /// Slot of the ace within m_AcePosition's line. It is -1 when there is no ace or the ace isn't
    /// in the lineup.
    /// </summary>
    private int m_AceFormationIdx = -1;
    private eChPosition m_AcePosition;
    /// <summary>
    /// Maps each line to its slot array. The sizes come from the constructor, and SetLineInfo may
    /// replace whole arrays.
    /// </summary>
    private Dictionary<eChPosition, InvenCard[]> m_LineList = new Dictionary<eChPosition, InvenCard[]>();

    public TeamFormation()
    {
        this.m_LineList.Add(eChPosition.FW, new InvenCard[3]);
        this.m_LineList.Add(eChPosition.MF, new InvenCard[3]);
        this.m_LineList.Add(eChPosition.DF, new InvenCard[3]);
        this.m_LineList.Add(eChPosition.GK, new InvenCard[1]);
        this.m_LineList.Add(eChPosition.PVP, new InvenCard[1]);
    }

    /// <summary>
    /// Clears the ace first, then empties every slot in place, keeping the existing arrays.
    /// </summary>
    private void Clear()
    {
        this.Ace = null;
        foreach (eChPosition position in m_Positions)
        {
            InvenCard[] cardLine = this.m_LineList[position];
            for (int i = 0; i < cardLine.Length; i++)
            {
                cardLine[i] = null;
            }
        }
    }

    /// <summary>
    /// Replaces the whole array for a line rather than writing into it, and leaves the ace cache
    /// untouched.
    /// </summary>
    private void SetLineInfo(eChPosition pos, InvenCard[] lineInfo)
    {
        this.m_LineList[pos] = lineInfo;
    }

    /// <summary>
    /// Makes two passes over cards in deploy-priority order, skipping any whose character number is
    /// already on the team. The first pass places each card that fits the remaining cost into the
    /// first free slot of its own positions, and keeps aside cards that fit but have no free
    /// matching slot. The second pass puts those kept cards into the first empty slots in line
    /// order. Deployment stops as soon as the cost exactly equals the limit.
    /// </summary>
    public void AutoDeploy()
    {
        this.Clear();
        int maxCost = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost;
        int costDeployed = 0;
        List<InvenCard> outpopulatedCardList = new List<InvenCard>();
        foreach (InvenCard card in Singleton<Inventory>.Instance.GetCardListSortedByDeployPriority())
        {
            if (this.HasSameNumCard(card.CharInfo.Ch_Number))
            {
                continue;
            }
            // With a limit of 20 and costs 8, 7 and 6 in that order, 8 and 7 are placed for a
            // total of 15. The 6 is skipped and not kept, because 21 is over the limit.
            if ((costDeployed + card.CharInfo.Ch_Cost) <= maxCost)
            {
                eChPosition pos;
                int idx;
                this.GetFirstAvailablePosIdx(card.CharInfo, out pos, out idx, true);
                if ((pos != eChPosition.NONE) && (idx != -1))
                {
                    this.SetCard(card, pos, idx);
                    costDeployed += card.CharInfo.Ch_Cost;
                    // The first card placed becomes the ace. It is set after SetCard so the setter
                    // finds its slot.
                    if (this.Ace == null)
                    {
                        this.Ace = card;
                    }
                    if (costDeployed == maxCost)
                    {
                        return;
                    }
                }
                else
                {
                    outpopulatedCardList.Add(card);
                }
            }
        }
        eChPosition outPos;
        int outIdx;
        this.GetFirstEmptyPosIdx(out outPos, out outIdx);
        if ((outPos == eChPosition.NONE) || (outIdx == -1))
        {
            return;
        }
        foreach (InvenCard card in outpopulatedCardList)
        {
            if (this.HasSameNumCard(card.CharInfo.Ch_Number))
            {
                continue;
            }
            // The PVP slot is last in line order, so this branch is reached only when every other
            // slot is full. That card is placed regardless of cost and adds nothing to it.
            if ((outPos == eChPosition.PVP) || ((costDeployed + card.CharInfo.Ch_Cost) <= maxCost))
            {
                this.SetCard(card, outPos, outIdx);
                if (outPos != eChPosition.PVP)
                {
                    costDeployed += card.CharInfo.Ch_Cost;
                }
                if (this.Ace == null)
                {
                    this.Ace = card;
                }
                if (costDeployed == maxCost)
                {
                    return;
                }
                this.GetFirstEmptyPosIdx(out outPos, out outIdx);
                if ((outPos == eChPosition.NONE) || (outIdx == -1))
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Sums card costs over every line except PVP, matching AutoDeploy's rule that the support slot
    /// costs nothing.
    /// </summary>
    public int CalcCurCost()
    {
        int ret = 0;
        foreach (eChPosition position in m_Positions)
        {
            InvenCard[] cardLine = this.m_LineList[position];
            if (position == eChPosition.PVP)
            {
                continue;
            }
            foreach (InvenCard card in cardLine)
            {
                if (card != null)
                {
                    ret += card.CharInfo.Ch_Cost;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Recomputes each placed card with only its position bonus. Chain effects are reset rather
    /// than calculated, and game stats are recalculated after both.
    /// </summary>
    public void CheckAllOnlyPositionBonus()
    {
        foreach (KeyValuePair<eChPosition, InvenCard[]> line in this.m_LineList)
        {
            eChPosition pos = line.Key;
            for (int i = 0; i < line.Value.Length; i++)
            {
                InvenCard card = line.Value[i];
                if (card != null)
                {
                    card.CheckPositionBonus(pos, i);
                    card.ResetChainEff();
                    card.CalcGameStats();
                }
            }
        }
    }

    /// <summary>
    /// Same walk, but each card's chain effect is calculated against this team, the friend card and
    /// the enemy list. bIncludePVP is passed through to that calculation, and bRecalcGameStat false
    /// leaves game stats as they were.
    /// </summary>
    public void CheckAllPositionBonusAndChainEff(InvenCard friendCard, ArrayList enemyCardList, bool bRecalcGameStat = true, bool bIncludePVP = true)
    {
        foreach (KeyValuePair<eChPosition, InvenCard[]> line in this.m_LineList)
        {
            eChPosition pos = line.Key;
            for (int i = 0; i < line.Value.Length; i++)
            {
                InvenCard card = line.Value[i];
                if (card != null)
                {
                    card.CheckPositionBonus(pos, i);
                    card.CalcChainEff(this, friendCard, enemyCardList, true, bIncludePVP);
                    if (bRecalcGameStat)
                    {
                        card.CalcGameStats();
                    }
                }
            }
        }
    }

    public int CalcTeamAttack()
    {
        int total = 0;
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard item in line)
            {
                if (item != null)
                {
                    total += item.Attack;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Sums capacity over cards that have character info and a DB character. Cards whose id,
    /// position and element mark them as extra cards are skipped.
    /// </summary>
    public int CalcTeamCapacity()
    {
        int ret = 0;
        foreach(var line in this.m_LineList.Values)
        {
            foreach(var item in line)
            {
                if (item == null) continue;
                var card = item.CharInfo;
                if (card == null) continue;
                var chr = SingletonBehaviour<DBManager>.Instance.GetCharacter(card.Ch_Number);
                if (chr == null) continue;
                if (InvenCard.IsExtraCardID(chr.Ch_ID, chr.Ch_Position, chr.Ch_Element)) continue;
                ret += UIUtil.GetCardCapacity(item);
            }
        }

        return ret;
    }

    /// <summary>
    /// Applies the same filters as CalcTeamCapacity but sums UIUtil.GetCardCapcacityExceptManager.
    /// </summary>
    public int CalcTeamCapacityExceptManager()
    {
        int ret = 0;
        foreach (var line in m_LineList.Values)
        {
            foreach (var item in line)
            {
                if (item == null) continue;
                var card = item.CharInfo;
                if (card == null) continue;
                var chr = SingletonBehaviour<DBManager>.Instance.GetCharacter(card.Ch_Number);
                if (chr == null) continue;
                if (InvenCard.IsExtraCardID(chr.Ch_ID, chr.Ch_Position, chr.Ch_Element)) continue;
                ret += UIUtil.GetCardCapcacityExceptManager(item);
            }
        }
        return ret;
    }

    public int CalcTeamDefence()
    {
        int total = 0;
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard item in line)
            {
                if (item != null)
                {
                    total += item.Defence;
                }
            }
        }
        return total;
    }

    public int CalcTeamHitPoint()
    {
        int total = 0;
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard item in line)
            {
                if (item != null)
                {
                    total += item.HitPoint;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Divides by all eleven slots, not by the number filled. Two cards valued 50 and 60 give 110 /
    /// 11 = 10.
    /// </summary>
    public float CalcTeamCardValue()
    {
        float val = 0f;
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard item in line)
            {
                if (item != null)
                {
                    val += item.CharInfo.Ch_Value;
                }
            }
        }
        return val / 11f;
    }

    /// <summary>
    /// Throws for a line that isn't a key or an index past the line's length. NONE is never a key.
    /// </summary>
    public InvenCard GetCard(eChPosition pos, int idx = 0)
    {
        return this.m_LineList[pos][idx];
    }

    public int GetCardCntWithElement(eChElement element)
    {
        int count = 0;
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard item in line)
            {
                if ((item != null) && (item.CharInfo.Ch_Element == element))
                {
                    count++;
                }
            }
        }
        return count;
    }

    public int GetValidCardsCount()
    {
        int count = 0;
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard item in line)
            {
                if (item != null)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// With no ace set, falls back to the first placed card in dictionary enumeration order.
    /// Returns null for an empty lineup.
    /// </summary>
    public InvenCard GetExceptionAceCard()
    {
        if (this.Ace != null)
        {
            return this.Ace;
        }
        foreach (InvenCard[] line in this.m_LineList.Values)
        {
            foreach (InvenCard card in line)
            {
                if (card != null)
                {
                    return card;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Tries the character's expert positions in order up to the first NONE, taking the first one
    /// whose DB position (line positionH, slot positionW) is empty. If none is free and
    /// isMustMatchPos is false, any empty slot is taken; otherwise the outputs stay NONE and -1.
    /// </summary>
    public void GetFirstAvailablePosIdx(Character charInfo, out eChPosition outPos, out int outIdx, bool isMustMatchPos = false)
    {
        outPos = eChPosition.NONE;
        outIdx = -1;
        foreach (eChExpertPosition expPos in charInfo.Positions)
        {
            if (expPos == eChExpertPosition.NONE)
            {
                break;
            }
            Position checkPos = SingletonBehaviour<DBManager>.Instance.GetPosition(expPos);
            if ((checkPos != null) && (this.GetCard(checkPos.positionH, checkPos.positionW) == null))
            {
                outPos = checkPos.positionH;
                outIdx = checkPos.positionW;
                return;
            }
        }
        if (!isMustMatchPos)
        {
            this.GetFirstEmptyPosIdx(out outPos, out outIdx);
        }
    }

    /// <summary>
    /// Scans lines in m_Positions order and slots from 0, so PVP is returned only when every other
    /// slot is full. NONE and -1 mean the lineup is full.
    /// </summary>
    public void GetFirstEmptyPosIdx(out eChPosition outPos, out int outIdx)
    {
        outPos = eChPosition.NONE;
        outIdx = -1;
        int lineCounter = 0;
        foreach (eChPosition line in m_Positions)
        {
            lineCounter = 0;
            foreach (InvenCard card in this.GetLineInfo(line))
            {
                if (card == null)
                {
                    outPos = line;
                    outIdx = lineCounter;
                    return;
                }
                lineCounter++;
            }
        }
    }

    public void GetFirstExistedCardPosIdx(out eChPosition outPos, out int outIdx)
    {
        outPos = eChPosition.NONE;
        outIdx = -1;
        foreach (eChPosition line in m_Positions)
        {
            int lineCounter = 0;
            foreach (InvenCard card in this.GetLineInfo(line))
            {
                if (card != null)
                {
                    outPos = line;
                    outIdx = lineCounter;
                    return;
                }
                lineCounter++;
            }
        }
    }

    /// <summary>
    /// Matches by reference, not by handle, so a separate card object for the same handle isn't
    /// found. A null card gives NONE and -1.
    /// </summary>
    public void GetFormationPosIdx(InvenCard card, out eChPosition outPos, out int outIdx)
    {
        outPos = eChPosition.NONE;
        outIdx = -1;
        if (card != null)
        {
            foreach (eChPosition line in m_Positions)
            {
                int lineCounter = 0;
                foreach (InvenCard teamCard in this.GetLineInfo(line))
                {
                    if (ReferenceEquals(teamCard, card))
                    {
                        outPos = line;
                        outIdx = lineCounter;
                        return;
                    }
                    lineCounter++;
                }
            }
        }
    }

    /// <summary>
    /// An empty slot (or one past the line, as the tutorial's extra midfielder asks) yields a new
    /// placeholder card built for that line. It is not stored in the lineup.
    /// </summary>
    public InvenCard GetCardExceptionExtra(eChPosition pos, int idx = 0, ushort level = 1, eChElement element = eChElement.nothing)
    {
        InvenCard ret = idx < this.m_LineList[pos].Length ? this.m_LineList[pos][idx] : null;
        if (ret == null)
        {
            int chID = InvenCard.GetIDByPosition(pos, element);
            // Apart from the id and level, every argument is zero, null or false, and a new card
            // is built on each call.
            ret = new InvenCard(0L, chID, level, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0, false);
        }
        return ret;
    }

    public InvenCard[] GetLineInfo(eChPosition pos)
    {
        return this.m_LineList[pos];
    }

    /// <summary>
    /// When bIncludePVP is false, the support slot is left out of the check.
    /// </summary>
    public bool HasSameChainIDCard(int chain_id, bool bIncludePVP = true)
    {
        foreach (eChPosition line in m_Positions)
        {
            if (bIncludePVP || (line != eChPosition.PVP))
            {
                foreach (InvenCard card in this.GetLineInfo(line))
                {
                    if ((card != null) && (card.CharInfo.Ch_Chain_Id == chain_id))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Copies by handle, so each card is looked up again in this client's inventory. The ace is
    /// assigned last so its position is found in the new lines. A card with no handle (from an
    /// all-star room's places, other players' cards among them) is in no inventory and is kept as it is.
    /// </summary>
    public void Copy(TeamFormation team)
    {
        this.TeamIdx = team.TeamIdx;
        this.FwHandleList = team.FwHandleList;
        this.MfHandleList = team.MfHandleList;
        this.DfHandleList = team.DfHandleList;
        this.GkHandle = team.GkHandle;
        this.PVPSupportHandle = team.PVPSupportHandle;
        foreach (eChPosition pos in m_Positions)
            for (int i = 0; i < this.m_LineList[pos].Length; i++)
                if (team.m_LineList[pos][i] != null && team.m_LineList[pos][i].Handle == 0)
                    this.m_LineList[pos][i] = team.m_LineList[pos][i];
        this.AceHandle = team.AceHandle;
        // A handle-less ace can't come from the inventory lookup above, so it is taken directly
        // from the source.
        if (team.Ace != null && team.Ace.Handle == 0)
            this.Ace = team.Ace;
    }

    /// <summary>
    /// aryTeam is in server slot order (0 to 2 FW, 3 to 5 MF, 6 to 8 DF, 9 GK, 10 PVP), and aceIdx
    /// indexes into it. The three lines get new arrays, while GK and PVP are written into the
    /// existing ones. The ace is set last so its slot is found.
    /// </summary>
    public void FromArrayData(InvenCard[] aryTeam, byte aceIdx)
    {
        this.TeamIdx = 0;
        this.SetLineInfo(eChPosition.FW, new InvenCard[] { aryTeam[0], aryTeam[1], aryTeam[2] });
        this.SetLineInfo(eChPosition.MF, new InvenCard[] { aryTeam[3], aryTeam[4], aryTeam[5] });
        this.SetLineInfo(eChPosition.DF, new InvenCard[] { aryTeam[6], aryTeam[7], aryTeam[8] });
        this.SetCard(aryTeam[9], eChPosition.GK, 0);
        this.SetCard(aryTeam[10], eChPosition.PVP, 0);
        this.Ace = aryTeam[aceIdx];
    }

    /// <summary>
    /// Server team ids are zero-based and TeamIdx is one-based, so iTeamId 0 becomes 1. The ace is
    /// looked up only for a non-negative iAceIndex, after the lines are in place.
    /// </summary>
    public void FromServerData(ref Team teamData)
    {
        this.TeamIdx = (sbyte)(teamData.iTeamId + 1);
        this.FwHandleList = new long[]
        {
            teamData.iCardHandle[0],
            teamData.iCardHandle[1],
            teamData.iCardHandle[2]
        };
        this.MfHandleList = new long[]
        {
            teamData.iCardHandle[3],
            teamData.iCardHandle[4],
            teamData.iCardHandle[5]
        };
        this.DfHandleList = new long[]
        {
            teamData.iCardHandle[6],
            teamData.iCardHandle[7],
            teamData.iCardHandle[8]
        };
        this.GkHandle = teamData.iCardHandle[9];
        this.PVPSupportHandle = teamData.iCardHandle[10];
        if (teamData.iAceIndex >= 0)
        {
            this.AceHandle = teamData.iCardHandle[(int)teamData.iAceIndex];
        }
    }

    /// <summary>
    /// Maps a server slot to a line and slot. For example, 7 gives DF slot 1 and 9 gives GK slot 0.
    /// Values of 10 and above give NONE, with the slot still computed as serverIdx % 3.
    /// </summary>
    public static void ToFormationPosIdxFromServerIdx(byte serverIdx, out eChPosition outPos, out int outIdx)
    {
        switch (serverIdx)
        {
            case 0:
            case 1:
            case 2:
                outPos = eChPosition.FW;
                break;
            case 3:
            case 4:
            case 5:
                outPos = eChPosition.MF;
                break;
            case 6:
            case 7:
            case 8:
                outPos = eChPosition.DF;
                break;
            case 9:
                outPos = eChPosition.GK;
                break;
            default:
                outPos = eChPosition.NONE;
                break;
        }
        outIdx = serverIdx % 3;
    }

    /// <summary>
    /// Reverse of the mapping above. It takes the line's enum value less one as its block of three,
    /// then adds the slot index.
    /// </summary>
    public static byte ToServerIdxFromFormationPosIdx(eChPosition pos, int idx)
    {
        return (byte)(((int)(pos - 1) * 3) + idx);
    }

    /// <summary>
    /// Matches by reference through GetFormationPosIdx.
    /// </summary>
    public bool HasCard(InvenCard card)
    {
        eChPosition pos = eChPosition.NONE;
        int idx = -1;
        this.GetFormationPosIdx(card, out pos, out idx);
        return ((pos != eChPosition.NONE) && (idx != -1));
    }

    /// <summary>
    /// Compares character numbers, so two different cards of the same character count as a match.
    /// AutoDeploy uses this to keep one card per character.
    /// </summary>
    public bool HasSameNumCard(int num)
    {
        foreach (eChPosition pos in m_Positions)
        {
            foreach (InvenCard card in this.GetLineInfo(pos))
            {
                if ((card != null) && (card.CharInfo.Ch_Number == num))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsAce(InvenCard card)
    {
        return ReferenceEquals(card, this.Ace);
    }

    /// <summary>
    /// Re-resolves every slot from its current handle through the inventory, so the lineup holds
    /// the inventory's current card objects. The ace handle is read first, because the GK and PVP
    /// setters go through SetCard, which clears the ace when its slot is overwritten. Restoring it
    /// last lets the ace's slot be found in the new lines.
    /// </summary>
    public void ReloadFromInven()
    {
        long aceHandle = this.AceHandle;
        this.FwHandleList = this.FwHandleList;
        this.MfHandleList = this.MfHandleList;
        this.DfHandleList = this.DfHandleList;
        this.GkHandle = this.GkHandle;
        this.PVPSupportHandle = this.PVPSupportHandle;
        this.AceHandle = aceHandle;
    }

    /// <summary>
    /// Clears the ace when the slot being overwritten holds it. An empty slot while there is no ace
    /// also matches, which just leaves the ace null. The ace cache isn't updated for the new card.
    /// </summary>
    public void SetCard(InvenCard card, eChPosition pos, int idx = 0)
    {
        if (ReferenceEquals(this.m_LineList[pos][idx], this.Ace))
        {
            this.Ace = null;
        }
        this.m_LineList[pos][idx] = card;
    }

    /// <summary>
    /// Builds a handle-less card from an all-star slot and places it at the slot's server index.
    /// The owner's card becomes the ace after placement so its slot is found.
    /// </summary>
    public void SetCardFromBasicAllStarSlotInfo(BasicAllStarSlotInfo info)
    {
        ushort genlevel = info.iPOWplusCnt;
        ushort catchlevel = info.iTECplusCnt;

        InvenCard card = new InvenCard(0L, info.card_id, info.card_lv, 0, (ushort)0, genlevel, catchlevel, info.iPHYplusCnt, info.iSPDplusCnt, (byte)0, info.passive_lv, (long[])null, (byte)0, (byte)0, (ushort)0, 0, 0L, false);
        card.UserHandle = info.user_handle;

        eChPosition pos = eChPosition.NONE;
        int idx = -1;
        ToFormationPosIdxFromServerIdx(info.joined_pos, out pos, out idx);
        this.SetCard(card, pos, idx);
        if (info.is_owner_card == 1)
        {
            this.Ace = card;
        }
    }

    /// <summary>
    /// Refreshes the ace cache only when the swap involves the ace's slot in that line. After the
    /// swap, the ace is found by reference at its new slot.
    /// </summary>
    public void SwapCard(eChPosition pos, int idxA, int idxB)
    {
        this.m_LineList[pos].Swap<InvenCard>(idxA, idxB);
        if ((this.m_AcePosition == pos) && ((idxA == this.m_AceFormationIdx) || (idxB == this.m_AceFormationIdx)))
        {
            this.GetFormationPosIdx(this.Ace, out this.m_AcePosition, out this.m_AceFormationIdx);
        }
    }

    /// <summary>
    /// Writes the eleven handles in server slot order and converts TeamIdx back to the zero-based
    /// id. iAceIndex stays 0 when the ace isn't placed; otherwise it uses the same formula as
    /// ToServerIdxFromFormationPosIdx.
    /// </summary>
    public void ToServerData(out Team outTeamData)
    {
        outTeamData = new Team();
        outTeamData.iTeamId = (sbyte)(this.TeamIdx - 1);
        outTeamData.iCardHandle = new long[11];
        long[] handles = this.FwHandleList;
        for (int i = 0; i < 3; i++)
        {
            outTeamData.iCardHandle[i] = handles[i];
        }
        handles = this.MfHandleList;
        for (int j = 0; j < 3; j++)
        {
            outTeamData.iCardHandle[j + 3] = handles[j];
        }
        handles = this.DfHandleList;
        for (int k = 0; k < 3; k++)
        {
            outTeamData.iCardHandle[k + 6] = handles[k];
        }
        outTeamData.iCardHandle[9] = this.GkHandle;
        outTeamData.iCardHandle[10] = this.PVPSupportHandle;

        outTeamData.iAceIndex = 0;
        if ((this.AcePosition != eChPosition.NONE) && (this.AceFormationIdx != -1))
        {
            outTeamData.iAceIndex = (sbyte)((((int)(this.AcePosition - 1) * 3) + this.AceFormationIdx));
        }
    }

    public InvenCard Ace
    {
        get
        {
            return this.m_Ace;
        }
        // Setting the ace also caches its line and slot. A null or unplaced card caches NONE and
        // -1.
        set
        {
            this.m_Ace = value;
            this.GetFormationPosIdx(value, out this.m_AcePosition, out this.m_AceFormationIdx);
        }
    }

    public int AceFormationIdx
    {
        get
        {
            return this.m_AceFormationIdx;
        }
        set
        {
            this.m_AceFormationIdx = value;
        }
    }

    public eChPosition AcePosition
    {
        get
        {
            return this.m_AcePosition;
        }
    }

    /// <summary>
    /// The getter gives the ace's handle. The setter looks the handle up in the inventory and
    /// assigns it through Ace, so the lineup must already hold that card for its slot to be found.
    /// </summary>
    public long AceHandle
    {
        get
        {
            return InvenCardExt.GetHandleSafe(this.Ace);
        }
        set
        {
            this.Ace = Singleton<Inventory>.Instance.GetCard(value);
        }
    }

    /// <summary>
    /// The getter builds a new array of the line's three handles on each call, so writing into it
    /// changes nothing. The setter reads three entries and replaces the line with a new array of
    /// inventory lookups.
    /// </summary>
    public long[] DfHandleList
    {
        get
        {
            InvenCard[] df = this.GetLineInfo(eChPosition.DF);
            return new long[] { InvenCardExt.GetHandleSafe(df[0]), InvenCardExt.GetHandleSafe(df[1]), InvenCardExt.GetHandleSafe(df[2]) };
        }
        set
        {
            this.SetLineInfo(eChPosition.DF, new InvenCard[]
            {
                Singleton<Inventory>.Instance.GetCard(value[0]),
                Singleton<Inventory>.Instance.GetCard(value[1]),
                Singleton<Inventory>.Instance.GetCard(value[2])
            });
        }
    }

    /// <summary>
    /// Works the same way as DfHandleList, for the forward line.
    /// </summary>
    public long[] FwHandleList
    {
        get
        {
            InvenCard[] fw = this.GetLineInfo(eChPosition.FW);
            return new long[] { InvenCardExt.GetHandleSafe(fw[0]), InvenCardExt.GetHandleSafe(fw[1]), InvenCardExt.GetHandleSafe(fw[2]) };
        }
        set
        {
            this.SetLineInfo(eChPosition.FW, new InvenCard[]
            {
                Singleton<Inventory>.Instance.GetCard(value[0]),
                Singleton<Inventory>.Instance.GetCard(value[1]),
                Singleton<Inventory>.Instance.GetCard(value[2])
            });
        }
    }

    /// <summary>
    /// The GK and PVP setters go through SetCard, so replacing the ace's slot here clears the ace.
    /// </summary>
    public long GkHandle
    {
        get
        {
            return InvenCardExt.GetHandleSafe(this.GetCard(eChPosition.GK, 0));
        }
        set
        {
            this.SetCard(Singleton<Inventory>.Instance.GetCard(value), eChPosition.GK, 0);
        }
    }

    /// <summary>
    /// Works the same way as DfHandleList, for the midfield line.
    /// </summary>
    public long[] MfHandleList
    {
        get
        {
            InvenCard[] mf = this.GetLineInfo(eChPosition.MF);
            return new long[] { InvenCardExt.GetHandleSafe(mf[0]), InvenCardExt.GetHandleSafe(mf[1]), InvenCardExt.GetHandleSafe(mf[2]) };
        }
        set
        {
            this.SetLineInfo(eChPosition.MF, new InvenCard[]
            {
                Singleton<Inventory>.Instance.GetCard(value[0]),
                Singleton<Inventory>.Instance.GetCard(value[1]),
                Singleton<Inventory>.Instance.GetCard(value[2])
            });
        }
    }

    public long PVPSupportHandle
    {
        get
        {
            return InvenCardExt.GetHandleSafe(this.GetCard(eChPosition.PVP, 0));
        }
        set
        {
            this.SetCard(Singleton<Inventory>.Instance.GetCard(value), eChPosition.PVP, 0);
        }
    }

    public sbyte Key { get { return this.TeamIdx; } }

    /// <summary>
    /// One-based: FromServerData adds one to the server id, and ToServerData subtracts it.
    /// </summary>
    public sbyte TeamIdx { get; set; }

    /// <summary>
    /// Fixed scan order for clearing, cost and slot searches. PVP comes last, so first-empty
    /// searches reach it only after every other line.
    /// </summary>
    private static eChPosition[] m_Positions = new eChPosition[]
    {
        eChPosition.FW,
        eChPosition.MF,
        eChPosition.DF,
        eChPosition.GK,
        eChPosition.PVP
    };
}
