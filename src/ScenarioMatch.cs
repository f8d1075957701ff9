using System.Collections.Generic;

/// <summary>
/// One story of the scenario table: the match base id it belongs to, the point of the match it
/// plays at (EventTime) and its scenes in order. Key is the match base id, as with the other rows.
/// The XML reader sets these by name.
/// </summary>
public class ScenarioMatch
{
	public int ID { get; set; }
	public int EventTime { get; set; }
	public List<Scene> Scene { get; set; }

	public int Key { get { return ID; } }
}
