using UnityEngine;

/// <summary>
/// SWF state while no effect plays.
/// </summary>
public class BattleSWFState_Normal : BattleSWFState
{
}
