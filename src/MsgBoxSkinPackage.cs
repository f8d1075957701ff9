using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A skin package of the skin store: its skins, and its price, the sum of the prices of the skins
/// not yet owned. Buying goes through the buy box; after the purchase the package is shown again.
/// </summary>
public class MsgBoxSkinPackage : MsgBoxSkinBase
{
	public List<SkinPackageListContent> m_ContentList = new List<SkinPackageListContent>();
	public UILabel m_TitleLabel;

	private int m_SkinPackageID;
	private MsgBoxSelectItem m_MsgBoxSelectItem;
	private int m_NeedCrystal;
	private int m_NeedDimensionStone;

	public void Open(int skinPackageID, MsgBoxSelectItem msgBoxSelectItem)
	{
		m_SkinPackageID = skinPackageID;
		m_MsgBoxSelectItem = msgBoxSelectItem;
		gameObject.SetActive(true);

		SkinPackage packageInfo = SingletonBehaviour<DBManager>.Instance.GetSkinPackage(skinPackageID);
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(packageInfo.Pack_dc_na);

		m_NeedCrystal = 0;
		m_NeedDimensionStone = 0;
		for (int i = 0; i < m_ContentList.Count; i++)
		{
			int skinID = i < packageInfo.Pack_skin_ids.Length ? packageInfo.Pack_skin_ids[i] : 0;
			if (m_ContentList[i].SetSpecialSkin(skinID))
			{
				m_NeedCrystal += m_ContentList[i].SkinInfo.Eb_Value1;
				m_NeedDimensionStone += m_ContentList[i].SkinInfo.Eb_Value2;
			}
		}
	}

	private void OnClickBuyBtn()
	{
		m_MsgBoxBuy.Open(m_SkinPackageID, m_NeedCrystal, m_NeedDimensionStone, this);
	}

	public override void OnBuyPackage(SC_BuySkin_Package msg)
	{
		Open(m_SkinPackageID, m_MsgBoxSelectItem);
	}

	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
