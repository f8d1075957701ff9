using UnityEngine;

/// <summary>
/// A category tab of the game guide: shows the row's text (GG_Value), is as wide as the popup
/// gives it, is lit while its category is shown, and opens its category when clicked.
/// </summary>
public class GG_CATEGORYBTN : GG_Base
{
	public UILabel m_Label;
	public UISprite m_SprBG;
	public GameObject m_OnObj;

	public int CategoryValue { get { return m_GameGuideData.GG_Category; } }

	public override void SetGameGuideObject(GameGuidePopup Popup, GameGuide GameGuideData)
	{
		base.SetGameGuideObject(Popup, GameGuideData);
		m_Label.text = SingletonBehaviour<DBManager>.Instance.GetText(GameGuideData.GG_Value);
	}

	public void SetCategoryBtn(float fWidth)
	{
		Vector3 scale = m_SprBG.transform.localScale;
		m_SprBG.transform.localScale = new Vector3(fWidth, scale.y, scale.z);
	}

	public void EnableBtn()
	{
		m_OnObj.SetActive(true);
	}

	public void DisableBtn()
	{
		m_OnObj.SetActive(false);
	}

	void OnClick()
	{
		m_Popup.SetCategory(CategoryValue);
	}
}
