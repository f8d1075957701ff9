using System.Collections.Generic;

/// <summary>
/// Root of a tree table holding ScenarioMatch rows by key.
/// </summary>
public class TagHeadDictionary
{
	public Dictionary<int, ScenarioMatch> HeadDataDictionary = new Dictionary<int, ScenarioMatch>();
}
