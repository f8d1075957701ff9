/// <summary>
/// Trigger tutorial step of the spirit stone enchant, passed to TutorialManager.IsTriggerState.
/// </summary>
public enum eTUTORIALSTATE
{
	IDENTITY_MANAGE
}
