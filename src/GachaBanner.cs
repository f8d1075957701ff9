using UnityEngine;

/// <summary>
/// One banner of the draw screen: its picture, the featured card (CharInfo, none for 0) and an
/// optional notice text, tinted with the colour tab's element.
/// </summary>
public class GachaBanner : MonoBehaviour
{
	public UISprite m_BannerSpr;
	public UILabel m_NoticeLabel;

	public Character CharInfo { get; private set; }

	public void SetData(GachaSceneTab.eTabType tabType, int charId, string bannerSprName, string noticeTxtID, eChElement element)
	{
		CharInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(charId);
		m_BannerSpr.spriteName = bannerSprName;

		if (m_NoticeLabel != null)
		{
			m_NoticeLabel.gameObject.SetActive(noticeTxtID != null);
			if (noticeTxtID != null)
			{
				m_NoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(noticeTxtID);
				if (element != eChElement.nothing)
					m_NoticeLabel.color = Singleton<ResourceManager>.Instance.GetElementColor(element);
			}
		}
	}
}
