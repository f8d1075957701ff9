using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The combine tab of the spirit stone box: the first stone picked is the main stone, up to four
/// more are its materials (CS_Item_Combine). Favourite and equipped stones cannot be picked. The new
/// stone is shown when the server answers.
/// </summary>
public class SSCombineTab : MonoBehaviour
{
	public static SSCombineTab Instance { get; private set; }

	public SpiritStoneListUI m_SpiritStoneListUI;
	/// <summary>
	/// Slot 0 shows the main stone, the others the materials.
	/// </summary>
	public List<SpiritStoneBehaviour> m_SlotList = new List<SpiritStoneBehaviour>();
	public UIButton m_CombineBtn;

	private List<SpiritStone> m_SelectList = new List<SpiritStone>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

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

	private void Refresh()
	{
		for (int i = 0; i < m_SlotList.Count; i++)
		{
			m_SlotList[i].StoneInfo = i < m_SelectList.Count ? m_SelectList[i] : null;
		}
		for (int i = 0; i < m_SelectList.Count; i++)
		{
			m_SelectList[i].SSListRenderData.SelectNum = i + 1;
		}
		m_CombineBtn.isEnabled = m_SelectList.Count >= 2;
	}

	private void OnClickContent(SpiritStoneListUIContent content)
	{
		SpiritStone stone = content.StoneInfo;
		if (m_SelectList.Contains(stone))
		{
			m_SelectList.Remove(stone);
			stone.SSListRenderData.SelectNum = 0;
		}
		else if (!content.IsUsed && m_SelectList.Count < m_SlotList.Count)
		{
			m_SelectList.Add(stone);
		}
		Refresh();
	}

	private void OnClickCombineBtn()
	{
		CS_Item_Combine msg = new CS_Item_Combine();
		msg.main_item_sid = m_SelectList[0].Handle;
		for (int i = 1; i < m_SelectList.Count; i++)
		{
			msg.resource_item_sid[i - 1] = m_SelectList[i].Handle;
		}
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	public void OnRecvCombine(SpiritStone newStone)
	{
		m_SelectList.Clear();
		m_SpiritStoneListUI.LoadFromInven(false);
		OnRefreshFavorite();
		MsgBoxManager.Instance.MsgBoxReward.OpenSpiritStoneReward(newStone, "ui_item_combine_title");
	}
}
