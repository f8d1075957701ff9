/// <summary>
/// Hands out handles for cards made on the client (rivals, helpers, tutorial cards). Server handles
/// are positive and 0 means "no card", so these count down from -1 and never meet either.
/// </summary>
public class HandleGenerator : Singleton<HandleGenerator>
{
	private long m_LastHandle = 0;

	public long Gen()
	{
		return --m_LastHandle;
	}

	public void Refresh()
	{
		m_LastHandle = 0;
	}
}
