/*
 * Declares the reward tab kinds, whose values index the tab lists in the popups, and one league's
 * season reward: card id, count and cost.
 */
using UnityEngine;

public enum PVPRewardType
{
    WIN     = 0,
    PROMOTE = 1,
    SEASON  = 2,
    MAX
}

public struct PVPSeasonReward
{
    public int CardId;
    public int Cnt;
    public int CostCnt;

    public PVPSeasonReward(int ci, int c, int cc) 
    {
        this.CardId = ci;
        this.Cnt = c;
        this.CostCnt = cc;
    }
}
