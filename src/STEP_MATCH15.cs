/*
 * Tutorial step that adds nothing to the base TutorialState behaviour.
 */
using UnityEngine;

public class STEP_MATCH15 : TutorialState
{
}
