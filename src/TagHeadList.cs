using System.Collections.Generic;

/// <summary>
/// Root of a tree table whose children are ScenarioMatch rows (ExtXmlDBHandler fills it).
/// </summary>
public class TagHeadList
{
	public List<ScenarioMatch> HeadDataList = new List<ScenarioMatch>();
}
