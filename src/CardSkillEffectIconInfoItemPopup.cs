/*
 * A detail popup for one effect icon, showing a title, a description and the icon. Both text keys
 * are built from the enum's int value. While enabled, the popup is registered with the back button
 * manager, so pressing back closes it.
 */
using UnityEngine;

public class CardSkillEffectIconInfoItemPopup : MonoBehaviour
{
	public UILabel LabelTitle;
	public UILabel LabelDesc;

	public UISprite SprIcon;

	private eSKEFFECT_ICON m_eEffectIcon;

	private void OnEnable ()
	{
		AppBackButtonManager.Instance.AddObject (this);
	}

	private void OnDisable ()
	{
		AppBackButtonManager.Instance.RemoveObject (this);
	}

	public void SetInfoItemPopup (eSKEFFECT_ICON eEffectIcon)
	{
		m_eEffectIcon = eEffectIcon;

		LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText (string.Format ("ui_ch_game_passive_effect_use_{0}", (int)m_eEffectIcon));
		LabelDesc.text = SingletonBehaviour<DBManager>.Instance.GetText (string.Format ("ui_ch_game_passive_effect_content_{0}", (int)m_eEffectIcon));

		BattleSkillManager.Instance.SetCardSkillEffectIcon (SprIcon, m_eEffectIcon);
	}

	private void OnClickCacelBtn ()
	{
		// Deactivating fires OnDisable, which unregisters the popup from the back button manager.
		gameObject.SetActive (false);
	}

	public void AppBackButtonClick ()
	{
		OnClickCacelBtn ();
	}
}
