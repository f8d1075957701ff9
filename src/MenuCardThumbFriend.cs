/*
 * Fills the friend card thumbnail in the same way as the deck thumbnail. It sets the card image
 * and the weather-immunity badge for the match weather, but it nulls the AceMarkObject reference
 * instead of toggling the mark.
 */
using UnityEngine;

public class MenuCardThumbFriend : MenuCardThumbBase
{
    public GameObject m_NoticeLabelObj;

    public override void Init(InvenCard InvenCardData, int pos, int nIdx, bool bAce, bool friend, bool bUser, eWEATHER eMatchWeather, bool bForum = true, Match match = null)
    {
        m_InvenCard = InvenCardData;
        m_MatchInfo = match;
        m_nPos = pos;
        m_nIndex = nIdx;
        m_bAce = bAce;
        m_bFriend = friend;
        m_bUser = bUser;
        m_bForum = bForum;

        // The field is set to null; the mark object itself is not hidden here.
        AceMarkObject = null;

        ResourceManager.Instance.SetCharThumbnailImgSpr(SprTexCard.GetComponent<UISprite>(), m_InvenCard);

        bool bShow = MatchManager.Instance.IsWeatherImmunity(m_InvenCard.CharInfo, eMatchWeather);

        ParentWeatherImmunity.gameObject.SetActive(bShow);
        // As in the deck thumbnail, the icon is set even when the badge is hidden.
        SprWeatherImmunity.spriteName = string.Format("weatherCon_{0}", (int)eMatchWeather);
    }
}
