/*
 * Fills a deck card thumbnail: it stores the card and flags on the base class, toggles the ace
 * mark and sets the card image. It also shows a weather-immunity badge with the match weather's
 * icon when the card is immune to that weather.
 */
using UnityEngine;

public class MenuCardThumb : MenuCardThumbBase
{
    public override void Init(InvenCard InvenCardData, int pos, int nIdx, bool bAce, bool friend, bool bUser, eWEATHER eMatchWeather, bool bForum = true, Match match = null)
    {
        m_InvenCard = InvenCardData;
        m_MatchInfo = match;
        m_nPos      = pos;
        m_nIndex    = nIdx;
        m_bAce      = bAce;
        m_bFriend   = friend;
        m_bUser     = bUser;
        m_bForum    = bForum;

        AceMarkObject.SetActive(m_bAce);

        ResourceManager.Instance.SetCharThumbnailImgSpr(SprTexCard.GetComponent<UISprite>(), m_InvenCard);

        bool bShow = MatchManager.Instance.IsWeatherImmunity(m_InvenCard.CharInfo, eMatchWeather);

        ParentWeatherImmunity.gameObject.SetActive(bShow);
        // The icon is set even when the badge is hidden.
        SprWeatherImmunity.spriteName = string.Format("weatherCon_{0}", (int)eMatchWeather);
    }
}
