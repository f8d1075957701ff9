/*
 * Adds no members; all behavior comes from the TutorialState base.
 */
using UnityEngine;

public class STEP_EVENTMATCH5_1 : TutorialState
{
}
