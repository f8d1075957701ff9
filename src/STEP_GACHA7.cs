/*
 * Declares no members; behavior comes entirely from the TutorialState base.
 */
using UnityEngine;

public class STEP_GACHA7 : TutorialState
{
}
