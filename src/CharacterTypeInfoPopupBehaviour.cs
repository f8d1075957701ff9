/*
 * Fills and shows a popup for one character type. The lowercased enum name builds the three text
 * keys, so a value named ABC reads "ui_character_type_info_abc" and its "_spec" and "_expl"
 * variants, and the icon comes from ResourceManager.
 */
using UnityEngine;
using System;

public class CharacterTypeInfoPopupBehaviour : MonoBehaviour 
{
	public UILabel m_TitleLabel;
	public UILabel m_SubTitleLabel;
	public UILabel m_DescLabel;
    public UISprite m_Icon;

	private void OnClickCacelBtn()
	{
		Close();
	}

    public void Close()
    {
        gameObject.SetActive(false);
    }

	public void Open(eChType chType)
	{
		gameObject.SetActive(true);
		string key = chType.ToString().ToLower();
		m_TitleLabel.text = DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}", key));
		m_SubTitleLabel.text = DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}_spec", key));
		m_DescLabel.text = DBManager.Instance.GetText(string.Format("ui_character_type_info_{0}_expl", key));
		m_Icon.spriteName = ResourceManager.Instance.GetChTypeIconSprName(chType);
	}
}
