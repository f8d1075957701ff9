/*
 * Fills one beginner package card in the shop, with its title, contents, price and bought state.
 * SetData chooses one view from the first entry of card_id, then card_box, then item_box,
 * registers box objects with the PackageItem, passes the data on, and finally applies the
 * completed state.
 */
using UnityEngine;

public class BeginnerPackageItem : MonoBehaviour
{
	#region Inspector Variables

	public UIPanel			m_ContentPanel;
	public GameObject		m_CompletedObj;
	public GameObject		m_MainItemSpinEffObj;

	public PackageItem 		m_Item;
	public UILabel 			m_TitleLabel;

	public GameObject		m_BoxObj;
	public UISprite[]		m_BoxIcons;

	public GameObject		m_CharObj;
	public UISprite[]		m_CharImgs;
	public UILabel[]		m_CharNameLabels;

	public UIButton			m_BuyBtn;

	#endregion

	#region Methods

	public void SetData(BasicCash info, bool bCompleted, System.Action<BasicCash> onBuyFunc)
	{
		// Title is set only when the purchase data exists; otherwise the previous text stays.
		crystal crystalBeginner = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash((int)info.id);
		if (crystalBeginner != null)
		{
			m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(GetTitleTxtID(crystalBeginner.crystal_beginner_id));
		}

		// Cleared on every call, so repeated SetData calls don't add the box object twice.
		m_Item.m_CardBoxObjList.Clear();
		m_Item.m_ItemBoxObjList.Clear();

		if (info.card_id[0] != 0)
		{
			m_BoxObj.SetActive(false);
			m_CharObj.SetActive(true);

			// Reads card_id[i] and card_cnt[i] for each image, so those arrays need at least
			// m_CharImgs.Length entries; unknown characters leave their slot as it was.
			for (int i = 0; i < m_CharImgs.Length; ++i)
			{
				Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter((int)info.card_id[i]);

				if (charInfo != null)
				{
					Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImgs[i], charInfo);
					m_CharNameLabels[i].text = string.Format("{0} x{1}", SingletonBehaviour<DBManager>.Instance.GetText(charInfo.Ch_Name_ID_Symbol), info.card_cnt[i]);
				}
			}
		}
		else if (info.card_box[0] != 0)
		{
			m_BoxObj.SetActive(true);
			m_CharObj.SetActive(false);

			m_Item.m_CardBoxObjList.Add(m_BoxObj);

			for (int i = 0; i < m_BoxIcons.Length; ++i)
			{
				m_BoxIcons[i].spriteName = "randomBox_card";
			}
		}
		else if (info.item_box[0] != 0)
		{
			m_BoxObj.SetActive(true);
			m_CharObj.SetActive(false);

			m_Item.m_ItemBoxObjList.Add(m_BoxObj);

			for (int i = 0; i < m_BoxIcons.Length; ++i)
			{
				m_BoxIcons[i].spriteName = "randomBox_stone";
			}
		}

		m_Item.SetData(info, onBuyFunc);

		SetCompleted(bCompleted);
	}

	public void SetCompleted(bool bCompleted)
	{
		m_CompletedObj.SetActive(bCompleted);
		// Completed packages are shown at half alpha and can't be clicked.
		m_ContentPanel.alpha = bCompleted ? 0.5f : 1f;

		m_BuyBtn.collider.enabled = !bCompleted;
		TweenColor tweenColor = m_BuyBtn.tweenTarget.GetComponent<TweenColor>();
		if (tweenColor != null)
		{
			// Stops the button's color tween and forces white, so a disabled button doesn't stay
			// tinted.
			tweenColor.enabled = false;
			tweenColor.color = Color.white;
		}
		
		m_MainItemSpinEffObj.SetActive(!bCompleted);

		if (bCompleted)
			m_Item.m_PriceLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_event_premium_complete_title");
	}

	/// <summary>
	/// Package ids 1 to 3 map to the content3 title keys; any other id gives null.
	/// </summary>
	public string GetTitleTxtID(int packageID)
	{
		switch (packageID)
		{
		case 1:
			return "ui_crystal_Beginner_package_content3";
		case 2:
			return "ui_crystal_middle_package_content3";
		case 3:
			return "ui_crystal_high_package_content3";
		}

		return null;
	}
	#endregion
}
