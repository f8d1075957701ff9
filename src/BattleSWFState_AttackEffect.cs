/*
 * Declares an attack-effect state with no members beyond BattleSWFState.
 */
using UnityEngine;

public class BattleSWFState_AttackEffect : BattleSWFState 
{ 
}
