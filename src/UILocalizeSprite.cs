using UnityEngine;

/// <summary>
/// A sprite whose name is given without language: it shows that name's version for the current
/// language (through UIUtil.ConvertToLocalizeSpriteName) and switches when the language changes.
/// </summary>
public class UILocalizeSprite : UISprite
{
	[SerializeField] private bool mIsFullLocalizeImage = false;

	private string m_BaseSpriteName;

	public override string spriteName
	{
		get { return base.spriteName; }
		set
		{
			m_BaseSpriteName = value;
			base.spriteName = string.IsNullOrEmpty(value) ? value : UIUtil.ConvertToLocalizeSpriteName(value, mIsFullLocalizeImage);
		}
	}

	void OnLocalize()
	{
		if (m_BaseSpriteName != null) spriteName = m_BaseSpriteName;
	}
}
