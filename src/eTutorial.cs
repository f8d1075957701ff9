/// <summary>
/// Trigger tutorial step of the chain popup, passed to TutorialManager.IsTriggerState.
/// </summary>
public enum eTutorial
{
	clubchain
}
