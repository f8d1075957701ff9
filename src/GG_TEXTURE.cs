using UnityEngine;

/// <summary>
/// A picture piece of the game guide: the sprite named GG_Value, from the guide atlas that holds it
/// (none while its atlas is still loading).
/// </summary>
public class GG_TEXTURE : GG_Base
{
	public UISprite m_Sprite;

	public override void SetGameGuideObject(GameGuidePopup Popup, GameGuide GameGuideData)
	{
		base.SetGameGuideObject(Popup, GameGuideData);
		m_Sprite.atlas = Popup.GetAtlas(GameGuideData.GG_Value);
		m_Sprite.spriteName = GameGuideData.GG_Value;
		m_Sprite.MakePixelPerfect();
	}
}
