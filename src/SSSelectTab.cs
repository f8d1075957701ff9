using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the spirit stone box's combine and sell tabs share: stones picked from the list in order
/// (favourite and equipped ones cannot be), numbered in the list, up to MaxSelectCnt.
/// </summary>
public abstract class SSSelectTab : MonoBehaviour
{
	public SpiritStoneListUI m_SpiritStoneListUI;

	protected List<SpiritStone> m_SelectList = new List<SpiritStone>();

	protected abstract int MaxSelectCnt { get; }

	void OnEnable()
	{
		m_SpiritStoneListUI.OnClickContentFunc = OnClickContent;
		Clear();
		if (m_SpiritStoneListUI.IsLoaded) OnRefreshFavorite();
	}

	void OnDisable()
	{
		Clear();
		m_SpiritStoneListUI.UncheckAll();
	}

	/// <summary>
	/// Stones that became favourites leave the selection.
	/// </summary>
	public void OnRefreshFavorite()
	{
		foreach (SpiritStone stone in m_SelectList.FindAll(s => s.Favorite))
		{
			stone.SSListRenderData.SelectNum = 0;
			m_SelectList.Remove(stone);
		}
		Refresh();
		m_SpiritStoneListUI.CheckSelectedAndFavorite();
	}

	private void Clear()
	{
		foreach (SpiritStone stone in m_SelectList)
		{
			stone.SSListRenderData.SelectNum = 0;
		}
		m_SelectList.Clear();
		Refresh();
	}

	/// <summary>
	/// Numbers the picked stones in the list; the tabs show the rest of the selection.
	/// </summary>
	protected virtual void Refresh()
	{
		for (int i = 0; i < m_SelectList.Count; i++)
		{
			m_SelectList[i].SSListRenderData.SelectNum = i + 1;
		}
	}

	private void OnClickContent(SpiritStoneListUIContent content)
	{
		SpiritStone stone = content.StoneInfo;
		if (m_SelectList.Contains(stone))
		{
			m_SelectList.Remove(stone);
			stone.SSListRenderData.SelectNum = 0;
		}
		else if (!content.IsUsed && m_SelectList.Count < MaxSelectCnt)
		{
			m_SelectList.Add(stone);
		}
		Refresh();
	}

	/// <summary>
	/// After the server's answer: the selection is gone and the list is read again.
	/// </summary>
	protected void ReloadList()
	{
		m_SelectList.Clear();
		m_SpiritStoneListUI.LoadFromInven(false);
		OnRefreshFavorite();
	}
}
