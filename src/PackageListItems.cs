/*
 * Initializes every package entry in the store, then repositions the grid and shows the
 * empty-state object when no entry stayed active.
 */
using UnityEngine;

public class PackageListItems : MonoBehaviour
{
	public PackageListItem[] m_Items;
	public UIGrid m_Grid;
	public GameObject m_NotExistObj;

	public void Reset(MsgBoxMainStore parent)
	{
		bool is_not_exist = true;

		for (int i = 0; i < m_Items.Length; i++)
		{
			m_Items[i].Init(parent);

			// Relies on each entry's Init having set its GameObject active or inactive.
			if (m_Items[i].gameObject.activeSelf)
				is_not_exist = false;
		}

		m_Grid.Reposition();
		m_NotExistObj.SetActive(is_not_exist);
	}
}
