using UnityEngine;

/// <summary>
/// One cell of the spirit stone list: the stone, its selection number, favourite mark and "in use"
/// label. A used stone is dimmed. Render binds the stone's SSListRenderData to this cell.
/// </summary>
public class SpiritStoneListUIContent : MonoBehaviour
{
	public SpiritStoneBehaviour m_Stone;
	public GameObject m_SelectNumObj;
	public GameObject m_FavoriteIconObj;
	public GameObject m_DeployLabelObj;

	public SpiritStone StoneInfo { get; private set; }

	private bool m_IsUsed = false;
	public bool IsUsed
	{
		get { return m_IsUsed; }
		set
		{
			if (m_IsUsed != value)
			{
				m_IsUsed = value;
				foreach (UIWidget widget in m_Stone.GetComponentsInChildren<UIWidget>(true))
				{
					widget.alpha = value ? 0.3f : 1f;
				}
				if (!value) SelectNum = 0;
			}
		}
	}

	private int m_SelectNum = 0;
	public int SelectNum
	{
		get { return m_SelectNum; }
		set
		{
			if (m_SelectNum != value)
			{
				m_SelectNum = value;
				if (m_SelectNumObj != null)
				{
					IsUsed = (value != 0);
					m_SelectNumObj.SetActive(IsUsed);
					if (IsUsed)
						m_SelectNumObj.transform.Find("Label").GetComponent<UILabel>().text = value.ToString();
				}
			}
		}
	}

	private bool m_IsDeployed = false;
	public bool IsDeployed
	{
		get { return m_IsDeployed; }
		set
		{
			m_IsDeployed = value;
			if (m_DeployLabelObj != null)
			{
				m_DeployLabelObj.SetActive(value);
				if (value)
					m_DeployLabelObj.GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_use");
			}
		}
	}

	public void RefreshFavoriteIcon()
	{
		if (m_FavoriteIconObj != null)
			m_FavoriteIconObj.SetActive(StoneInfo != null && StoneInfo.Favorite);
	}

	/// <summary>
	/// Unbinds the previous stone's render data only if it still points at this cell. A null stone
	/// hides the cell.
	/// </summary>
	public void Render(SpiritStone stone)
	{
		if (StoneInfo != null && StoneInfo.SSListRenderData.TargetContent == this)
			StoneInfo.SSListRenderData.TargetContent = null;

		gameObject.SetActive(stone != null);
		StoneInfo = stone;
		if (stone == null)
			return;

		m_Stone.StoneInfo = stone;
		stone.SSListRenderData.TargetContent = this;

		IsUsed = false;
		SelectNum = stone.SSListRenderData.SelectNum;
		IsDeployed = stone.SSListRenderData.IsDeployed;
		if (!IsUsed) IsUsed = stone.SSListRenderData.IsUsed;
		RefreshFavoriteIcon();
	}
}
