/// <summary>
/// Trigger tutorial steps of the scout page; each value is the step number in its name.
/// </summary>
public enum eTutorialStepTrigger
{
	TS_8_ScoutPage_Button = 8,
	TS_9_ScoutPage_Initial_MessageBox = 9,
	TS_10_ScoutPage_Update = 10,
	TS_13_ScoutPage_2 = 13
}
