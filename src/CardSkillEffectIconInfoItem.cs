/*
 * A list entry for one effect icon. It shows the icon and a localized name whose text key is built
 * from the enum's int value, and a click passes the icon to the parent popup.
 */
using UnityEngine;

public class CardSkillEffectIconInfoItem : MonoBehaviour
{
	public UISprite SprIcon;
	public UILabel Label;

	private eSKEFFECT_ICON m_eEffectIcon;

	private CardSkillEffectIconInfoPopup ParentPopup;

	public void SetItem (CardSkillEffectIconInfoPopup popup, eSKEFFECT_ICON eEffectIcon)
	{
		ParentPopup = popup;

		m_eEffectIcon = eEffectIcon;
		BattleSkillManager.Instance.SetCardSkillEffectIcon (SprIcon, m_eEffectIcon);
		Label.text = SingletonBehaviour<DBManager>.Instance.GetText (string.Format ("ui_ch_game_passive_effect_use_{0}", (int)m_eEffectIcon));
	}

	private void ItemClick ()
	{
		ParentPopup.ShowItemInfoPopup (m_eEffectIcon);
	}
}
