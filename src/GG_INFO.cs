using UnityEngine;

/// <summary>
/// The info button of a game guide page: GG_Value is the category of the info page it opens (at or
/// above GameGuidePopup.c_nStartInfoCategory). The popup keeps it for its info buttons.
/// </summary>
public class GG_INFO : GG_Base
{
	public override void SetGameGuideObject(GameGuidePopup Popup, GameGuide GameGuideData)
	{
		base.SetGameGuideObject(Popup, GameGuideData);
		Popup.SetInfo(int.Parse(GameGuideData.GG_Value));
	}

	void OnClick()
	{
		m_Popup.ShowInfoPage(true, int.Parse(m_GameGuideData.GG_Value));
	}
}
