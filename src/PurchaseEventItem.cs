/*
 * Shows one purchase-event reward: it sets the description, activates only the child whose name
 * matches the reward type (for buffs, the eBuffType named by id), and for cards loads the
 * character thumbnail.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseEventItem : MonoBehaviour
{
	public UISprite m_Thumbnail;
	public UILabel m_Desc;

	public void SetData (ePurchaseEventItemType itemType, int id, string desc)
	{
		m_Desc.text = desc;

		List<Transform> childs = Util.GetAlphaOrderChilds (transform);

		string childName = itemType.ToString ();
		if(itemType == ePurchaseEventItemType.BUFF)
			childName = ((eBuffType)id).ToString ();

		foreach (Transform child in childs) {
			child.gameObject.SetActive (child.gameObject.name.Equals (childName));
		}

		if (itemType == ePurchaseEventItemType.CARD) {
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr (m_Thumbnail, new InvenCard(0L, id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, false), true);
		}
	}
}
