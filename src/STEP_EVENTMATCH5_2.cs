/*
 * Declares no members; behavior comes entirely from the TutorialState base.
 */
using UnityEngine;

public class STEP_EVENTMATCH5_2 : TutorialState
{
}
