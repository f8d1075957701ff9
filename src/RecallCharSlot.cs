/*
 * Shows a character slot with a count, or an empty icon when there is no character, and fades the
 * slot when the count is zero or less.
 */
using UnityEngine;

public class RecallCharSlot : MonoBehaviour {
	public GameObject m_EmptyIconObj;
	public UISprite m_CharImg;
	public UILabel m_CntLabel;
	public TweenAlphaGroupCustom m_TwAlpha;

	public void SetData(Character charInfo, int cnt) {
		SetCharInfo(charInfo);
		m_CntLabel.text = string.Format("*{0}", cnt);
		SetAlpha(cnt > 0 ? 1f : 0.3f);
	}

	public void SetCharInfo(Character charInfo) {
		if (charInfo == null) {
			m_CharImg.gameObject.SetActive(false);
			m_EmptyIconObj.SetActive(true);
		}
		else {
			m_CharImg.gameObject.SetActive(true);
			m_EmptyIconObj.SetActive(false);
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, charInfo, 0, true);
		}
	}

	/// <summary>
	/// Applies the alpha to the tween group and, when the same object has a RarityStarsHelper with
	/// stars, to its stars too; a count of 0 gives 0.3.
	/// </summary>
	void SetAlpha(float alpha) {
		m_TwAlpha.alpha = alpha;

		var rarityStarHelper = GetComponent<RarityStarsHelper>();
		if (rarityStarHelper != null && rarityStarHelper.Stars != null) {
			rarityStarHelper.Stars.Alpha = alpha;
		}
	}
}
