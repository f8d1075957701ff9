/*
 * Holds one side's score and point tallies for a battle. Every value is zero, with NOTHING as the
 * turn win type, both after construction and after InitContent, so one instance can be reused.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class CBattleGameContent
{
    public CBattleGameContent()
    {
        Score = 0;
        TotalPoint = 0;
        MVPPoint = 0;
        TimePoint = 0;
        MatchPlayerPoint = 0;
        TurnWinType = eFIGHTPOINT.NOTHING;
    }

    public int Score { get; set; }
    public int TotalPoint { get; set; }
    public int MVPPoint { get; set; }
    public int TimePoint { get; set; }
    public int MatchPlayerPoint { get; set; }
    public eFIGHTPOINT TurnWinType { get; set; }

    public void InitContent()
    {
        Score = 0;
        TotalPoint = 0;
        MVPPoint = 0;
        TimePoint = 0;
        MatchPlayerPoint = 0;
        TurnWinType = eFIGHTPOINT.NOTHING;

    }
}
