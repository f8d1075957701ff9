using UnityEngine;

/// <summary>
/// A text piece of the game guide: shows the row's text (GG_Value is its text id).
/// </summary>
public class GG_TEXT : GG_Base
{
	public UILabel m_Label;

	public override void SetGameGuideObject(GameGuidePopup Popup, GameGuide GameGuideData)
	{
		base.SetGameGuideObject(Popup, GameGuideData);
		m_Label.text = SingletonBehaviour<DBManager>.Instance.GetText(GameGuideData.GG_Value);
	}
}
