/*
 * BattleCard subtype whose Awake override just runs the base Awake.
 */
using UnityEngine;

public class UserPlayerCard : BattleCard
{
    public override void Awake()
    {
        base.Awake();
    }
}
