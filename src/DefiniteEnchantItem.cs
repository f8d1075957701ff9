using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the definite (guaranteed) enchant popup: the enchant step ("+N") and how many
/// material cards it takes, written under the material's column (matIdx, the column the popup's
/// own-material sprites use) or, with a material sprite, beside that card's picture. A null row
/// (past the last step) is hidden.
/// </summary>
public class DefiniteEnchantItem : MonoBehaviour
{
	public UILabel m_StepLabel;
	public UISprite m_MatSpr;
	public List<UILabel> m_MatCntLabels = new List<UILabel>();

	public void SetData(Justenc item, int matIdx = 0)
	{
		gameObject.SetActive(item != null);
		if (item == null) return;

		// Je_level is the stone level minus one, and step N is the enchant made at level N.
		m_StepLabel.text = "+" + (item.Je_level + 1);

		for (int i = 0; i < m_MatCntLabels.Count; i++)
		{
			m_MatCntLabels[i].text = i == matIdx ? string.Format("*{0}", item.Je_material_number) : string.Empty;
		}

		if (m_MatSpr != null)
		{
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_MatSpr, new InvenCard(0, item.Je_element_id, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, false));
		}
	}
}
