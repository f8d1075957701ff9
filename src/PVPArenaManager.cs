/*
 * Holds the client's PvP arena state: the win streak, the buff end time, the opponent list and the
 * current target's team and managers. SetPVPArenaInfo rebuilds the opponent list from structs
 * packed in the network receive buffer. SetPVPArenaTargetInfo loads the target team and fills
 * empty slots with substitute cards. GetValuePVPTargetByAllManager sums one skill effect across
 * the target's managers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PVPArenaManager : Singleton<PVPArenaManager>
{
    /// <summary> 이긴 횟수 </summary>
    public int Victories { get; set; }

    /// <summary> 버프 타임 </summary>
    public DateTime EndBuffTime { get; set; }

    public byte TargetAceIndex { get; set; }

    public List<BasicArenaPlayer> ArenaPlayerList = new List<BasicArenaPlayer>();

    /// <summary>
    /// Eleven card slots indexed by position; TargetAceIndex points into this array.
    /// </summary>
    public InvenCard[] TargetTeam = new InvenCard[11];
    public List<InvenCard> ManagerList = new List<InvenCard>();

    public int ArenaMatchTargetSID { get; set; }    //더미카드생성할때 List Set용 SID값. 특별한 의미 X

    public SC_ArenaMatchComplete ArenaMatchCompleteMsg { get; set; }

    public const int c_nWinGP = 1;
    public const int c_nNeedEnterGlobe = 1;

    public void Initialize()
    {
        // Only the opponent list and the streak are reset.
        ArenaPlayerList.Clear();
        Victories = 0;
    }

    public void SetPVPArenaInfo(SC_ArenaInfo msg, int attachedInfoStartOffset)
    {
        ArenaPlayerList.Clear();
        Victories = msg.con_win;
        // remain_buff_time is a count of seconds from now.
        EndBuffTime = System.DateTime.Now.AddSeconds(msg.remain_buff_time);

        var size = CNetConverter.GetSize<BasicArenaPlayer>();

        // Opponents lie back to back after attachedInfoStartOffset, with opponent i at offset + i
        // * size. An offset of 40 and a size of 64 put the second opponent at 104.
        for (int i = 0; i < msg.target_count; i++)
        {
            BasicArenaPlayer opponent = CNetConverter.ByteArrayToObject<BasicArenaPlayer>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + i * size);
            ArenaPlayerList.Add(opponent);
        }
    }

    public void SetPVPArenaTargetInfo(SC_ArenaTargetInfo ArenaTargetInfoMsg)
    {
        // Managers are rebuilt from scratch, while TargetTeam slots are overwritten in place.
        ManagerList.Clear();

        TargetAceIndex = ArenaTargetInfoMsg.target_ace_index;

        //적 정보 TargetTeam
        for (int i = 0; i < ArenaTargetInfoMsg.target_team.Length; i++)
        {
            TargetTeam[i] = new InvenCard(ref ArenaTargetInfoMsg.target_team[i], eINVENCARD_OWN.RIVAL);
            Debug.Log(string.Format("ArenaMatchTargetInfo Index : {0}, ID : {1}", i, ArenaTargetInfoMsg.target_team[i].basic_card.iId));
        }

        ////적 매니저 리스트
        InvenCard manager = null;
        for (int i = 0; i < ArenaTargetInfoMsg.manager.Length; i++)
        {
            // Manager entries with iId 0 are empty and are skipped.
            if (ArenaTargetInfoMsg.manager[i].iId == 0)
                continue;

            manager = new InvenCard(ref ArenaTargetInfoMsg.manager[i], eINVENCARD_OWN.RIVAL);

            Debug.Log(string.Format("ArenaMatchTargetInfo Manager Index : {0}, ID : {1}", i, ArenaTargetInfoMsg.manager[i].iId));
            ManagerList.Add(manager);
        }
        Debug.Log(string.Format("MatchTargetInfo Ace Index : {0}", TargetAceIndex));

        //덱이 비어있다면 팀장을 닮은 카드로 변경
        InvenCard teamLeader = GetTargetAceInfo();
        eChPosition curpos = eChPosition.NONE;
        int pos = 0;
        // The first ten slots are walked in rows of three, with the position stepping up at i = 0,
        // 3, 6 and 9. Slots 0-2 get NONE+1, 3-5 get NONE+2, 6-8 get NONE+3 and slot 9 gets NONE+4.
        // An empty slot gets a substitute card at the ace's level and first element, so the ace
        // slot must hold a character.
        for (int i = 0; i < 10; i++)
        {
            pos = i % 3;

            if (pos == 0)
                curpos = (eChPosition)((int)curpos + 1);

            if (TargetTeam[i].CharInfo == null || TargetTeam[i].CharInfo.Ch_ID == 0)
            {
                this.TargetTeam[i] = Singleton<TeamFormationManager>.Instance.CreateExceptitonExtra(
                                            curpos, teamLeader.Lv, teamLeader.CharInfo.Ch_Elements[0]);
            }
        }
    }

    public InvenCard GetTargetAceInfo()
    {
        return TargetTeam[TargetAceIndex];
    }

    /// <summary>
    /// Adds the computed value of every effect entry matching eEffect in each manager's
    /// Skill_Talant_ID1 skill. A manager without that skill adds nothing, and the result is 0 when
    /// nothing matches.
    /// </summary>
    public int GetValuePVPTargetByAllManager(eSKEFFECT eEffect)
    {
        int value = 0;

        foreach (var manager in ManagerList)
        {
            Skill curSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(manager.CharInfo.Skill_Talant_ID1);
            if (curSkill != null)
            {
                for (int i = 0; i < curSkill.SkEffectInfoList.Length; i++)
                {
                    if (curSkill.SkEffectInfoList[i].Sk_Effect == (int)eEffect)
                    {
                        value += (int)NumValCalculator.CalcSkillEffectValue(curSkill, i, manager.Lv, manager.ManagerPassiveSkLv);
                    }
                }
            }
        }

        return value;
    }
}
