/*
 * Adds no members; all behavior comes from the TutorialState base.
 */
using UnityEngine;

public class STEP_FORMAION12 : TutorialState
{
}
