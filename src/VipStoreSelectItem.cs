using UnityEngine;

/// <summary>
/// One goods of a select box: a character's thumbnail or a spirit stone, with its name. In a
/// select box (MsgBoxSelectItem) a click picks it.
/// </summary>
public class VipStoreSelectItem : MonoBehaviour
{
	public UISprite m_CharSpr;
	public SpiritStoneBehaviour m_Stone;
	public UILabel m_NameLabel;

	private Select m_Select;

	public void SetData(Select selectItem)
	{
		m_Select = selectItem;

		bool isItem = selectItem.Sl_category_type == eSlCategoryType.item;
		m_CharSpr.gameObject.SetActive(!isItem);
		m_Stone.StoneInfo = isItem ? new SpiritStone(0, selectItem.Sl_goods_id) : null;

		if (isItem)
		{
			m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_Stone.StoneInfo.ItemInfo.It_na_id_Symbol);
		}
		else
		{
			Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(selectItem.Sl_goods_id);
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharSpr, charInfo);
			m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(charInfo.Ch_Name_ID_Symbol);
		}
	}

	void OnClick()
	{
		MsgBoxSelectItem selectBox = NGUITools.FindInParents<MsgBoxSelectItem>(gameObject);
		if (selectBox != null) selectBox.OnClickItem(m_Select);
	}
}
