using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The combine tab of the spirit stone box: the first stone picked is the main stone, up to four
/// more are its materials (CS_Item_Combine). Favourite and equipped stones cannot be picked. The new
/// stone is shown when the server answers.
/// </summary>
public class SSCombineTab : SSSelectTab
{
	public static SSCombineTab Instance { get; private set; }

	/// <summary>
	/// Slot 0 shows the main stone, the others the materials.
	/// </summary>
	public List<SpiritStoneBehaviour> m_SlotList = new List<SpiritStoneBehaviour>();
	public UIButton m_CombineBtn;

	protected override int MaxSelectCnt { get { return m_SlotList.Count; } }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	protected override void Refresh()
	{
		for (int i = 0; i < m_SlotList.Count; i++)
		{
			m_SlotList[i].StoneInfo = i < m_SelectList.Count ? m_SelectList[i] : null;
		}
		base.Refresh();
		m_CombineBtn.isEnabled = m_SelectList.Count >= 2;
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
		ReloadList();
		MsgBoxManager.Instance.MsgBoxReward.OpenSpiritStoneReward(newStone, "ui_item_combine_title");
	}
}
