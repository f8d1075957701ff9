/// <summary>
/// Trigger tutorial steps of the management screen, passed to TutorialManager.IsTriggerState.
/// </summary>
public enum eTTPlace
{
	TAP_POS_TR,
	ON_CLOSE_MANAGER_SELECTION
}
