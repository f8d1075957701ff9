/// <summary>
/// Per-stone cell state kept while the spirit stone list's cells are reused (the stone's
/// SSListRenderData). When IsImmediatelyApply is on, each setter also pushes the value to the
/// bound cell.
/// </summary>
public class SpiritStoneListUIContentData
{
	/// <summary>
	/// Static, so the switch applies to every instance at once.
	/// </summary>
	private static bool m_IsImmediatelyApply = true;
	public static bool IsImmediatelyApply
	{
		get { return m_IsImmediatelyApply; }
		set { m_IsImmediatelyApply = value; }
	}

	private int m_SelectNum;
	public int SelectNum
	{
		get { return m_SelectNum; }
		set
		{
			m_SelectNum = value;
			if (IsImmediatelyApply && TargetContent != null)
				TargetContent.SelectNum = value;
			// A non-zero selection implies used.
			m_IsUsed = (value != 0);
		}
	}

	private bool m_IsDeployed;
	public bool IsDeployed
	{
		get { return m_IsDeployed; }
		set
		{
			m_IsDeployed = value;
			if (IsImmediatelyApply && TargetContent != null)
				TargetContent.IsDeployed = value;
		}
	}

	private bool m_IsUsed;
	public bool IsUsed
	{
		get { return m_IsUsed; }
		set
		{
			m_IsUsed = value;
			// Clearing IsUsed also clears the selection.
			if (!value) SelectNum = 0;
			if (IsImmediatelyApply && TargetContent != null)
				TargetContent.IsUsed = value;
		}
	}

	public SpiritStoneListUIContent TargetContent { get; set; }
}
