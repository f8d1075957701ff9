/*
 * Shows the child named after the reward's Type and hides the others. It passes the data to that
 * child's MainMatchRewardItemBASE component, which also handles clicks.
 */
using UnityEngine;

public class MainMatchRewardItem : MonoBehaviour
{
	private Transform m_transform;

	private MainMatchRewardItemData m_data;

	public void SetRewardItem(MainMatchRewardItemData data)
	{
		m_transform = base.transform;
		m_data = data;
		foreach (Transform item in m_transform)
		{
			item.gameObject.SetActive(false);
		}
		Transform transform = m_transform.Find(m_data.Type.ToString());
		transform.gameObject.SetActive(true);
		transform.GetComponent<MainMatchRewardItemBASE>().SetReward(m_data);
	}

	private void RewardItemClick()
	{
		// The child is looked up again by Type on every click. This needs SetRewardItem to have
		// run first, because that call sets m_transform and m_data.
		m_transform.Find(m_data.Type.ToString()).GetComponent<MainMatchRewardItemBASE>().RewardItemClick();
	}
}
