/// <summary>
/// A card shown in a story scene.
/// </summary>
public class SceneCard
{
	public int ID { get; set; }
	public eSE_SCENECARD_POS Pos { get; set; }
}
