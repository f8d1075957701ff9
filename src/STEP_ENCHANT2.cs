/// <summary>
/// Tutorial step with no behaviour of its own beyond TutorialState.
/// </summary>
public class STEP_ENCHANT2 : TutorialState
{
}
