using System.Collections.Generic;

/// <summary>
/// One step of a story (a child of ScenarioMatch). Parts left out of the XML stay null.
/// </summary>
public class Scene
{
	public int Order { get; set; }
	public int EffScreen { get; set; }
	public Title Title { get; set; }
	public Background Background { get; set; }
	public BGM BGM { get; set; }
	public List<Caption> Caption { get; set; }
	public List<Addition> Addition { get; set; }
	public List<SceneCard> SceneCard { get; set; }
}
