using UnityEngine;

/// <summary>
/// One match row of a game list. A tap hands the row to the GameList of its content, which opens
/// the match info; rows of matches without player info (DISABLE) do nothing.
/// </summary>
public class MenuMatchListItem : MonoBehaviour
{
	private eCONTENT m_ContentType;
	private eNORMALMATCH m_MatchType;
	public Chapter m_ChapterInfo { get; private set; }
	public Match m_MatchInfo { get; private set; }

	/// <summary>
	/// The row needs a "LabelName" child; it shows the match name.
	/// </summary>
	public void InitMatchListItem(eCONTENT eContentType, Chapter chapter, Match match, eCHAPTER ChapterType, eNORMALMATCH MatchType, int nStatus)
	{
		m_ContentType = eContentType;
		m_ChapterInfo = chapter;
		m_MatchInfo = match;
		m_MatchType = MatchType;

		transform.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(match.match_na_id_Symbol);
	}

	void ItemClick()
	{
		if (m_MatchType == eNORMALMATCH.DISABLE)
			return;

		// The GameList child must be named after the content type value.
		GameList gameList = MenuMain.instance.gameList.transform.Find(m_ContentType.ToString()).GetComponent<GameList>();
		if (gameList != null)
			gameList.ItemClick(this, string.Empty);
	}
}
