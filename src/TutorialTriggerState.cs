/// <summary>
/// Trigger tutorial step of the chain list, passed to TutorialManager.IsTriggerState.
/// </summary>
public enum TutorialTriggerState
{
	ChainPopup
}
