/// <summary>
/// One caption object of a story scene, with its line's data (who speaks it: CardID).
/// </summary>
public class SP_Caption : SP_Common
{
	public Caption m_CaptionData;
}
