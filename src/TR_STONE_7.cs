/*
 * Tutorial step that adds nothing to the base TutorialState behaviour.
 */
using UnityEngine;

public class TR_STONE_7 : TutorialState
{
}
