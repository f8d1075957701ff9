using UnityEngine;

/// <summary>
/// The rows of the VIP store list. Each child is one row named after its Vipstore id; it shows the
/// row's name and cost (its "Name" and "Cost" labels), and a click on it buys through the store.
/// </summary>
public class VipStoreItems : MonoBehaviour
{
	private MsgBoxMainStore m_Store;

	public void Reset(MsgBoxMainStore store)
	{
		m_Store = store;
		foreach (Transform child in transform)
		{
			Vipstore info = SingletonBehaviour<DBManager>.Instance.GetVipStore(int.Parse(child.name));
			child.gameObject.SetActive(info != null);
			if (info == null) continue;

			child.Find("Name").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(info.Vip_category_name);
			child.Find("Cost").GetComponent<UILabel>().text = UIUtil.ConvertToNumStrWithComma(info.Vip_cost);
		}
	}

	void OnClickItem(GameObject btnObj)
	{
		m_Store.OnClickVipStoreBuyBtn(int.Parse(btnObj.name));
	}
}
