using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A box listing goods (Select rows) to pick one from: a VIP store category's goods, the recall's
/// rewards, the skin store's characters. The pick goes to the caller with the store row it was
/// opened for (null when opened with a title). It closes itself on a pick unless told not to, and
/// answers the back button unless told not to.
/// </summary>
public class MsgBoxSelectItem : MonoBehaviour
{
	public UILabel m_TitleLabel;
	public UIGrid m_Grid;
	public GameObject m_ItemPrefab;

	private Vipstore m_StoreInfo;
	private System.Action<Vipstore, Select> m_OnSelectFunc;
	private bool m_IsCloseOnSelect;

	public void Open(Vipstore storeInfo, List<Select> items, System.Action<Vipstore, Select> onSelectFunc, bool isCloseOnSelect = true, bool isBackButton = true)
	{
		Open(SingletonBehaviour<DBManager>.Instance.GetText(storeInfo.Vip_category_name), items, onSelectFunc, isCloseOnSelect, isBackButton);
		m_StoreInfo = storeInfo;
	}

	public void Open(string title, List<Select> items, System.Action<Vipstore, Select> onSelectFunc, bool isCloseOnSelect = true, bool isBackButton = true)
	{
		m_StoreInfo = null;
		m_OnSelectFunc = onSelectFunc;
		m_IsCloseOnSelect = isCloseOnSelect;
		m_TitleLabel.text = title;

		// The old entries are hidden at once (Destroy waits for the end of the frame), so the grid
		// lays out only the new ones.
		foreach (Transform child in m_Grid.transform)
		{
			child.gameObject.SetActive(false);
			Destroy(child.gameObject);
		}
		foreach (Select item in items)
		{
			NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab).GetComponent<VipStoreSelectItem>().SetData(item);
		}

		gameObject.SetActive(true);
		m_Grid.Reposition();

		if (isBackButton)
			AppBackButtonManager.Instance.AddObject(this);
	}

	public void OnClickItem(Select item)
	{
		if (m_IsCloseOnSelect)
			OnClickCloseBtn();

		if (m_OnSelectFunc != null)
			m_OnSelectFunc(m_StoreInfo, item);
	}

	public void OnClickCloseBtn()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		gameObject.SetActive(false);
	}

	public void AppBackButtonClick()
	{
		OnClickCloseBtn();
	}
}
