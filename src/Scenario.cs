/// <summary>
/// Root tag of the story files (jp_MainStoryK / N / C): a list of ScenarioMatch.
/// </summary>
public class Scenario : TagHeadList
{
}
