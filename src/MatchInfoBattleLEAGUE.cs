using UnityEngine;

public class MatchInfoBattleLEAGUE : MatchInfoBattle
{
	// 챔피언스 글로브
	public UILabel LabelLeagueGlobe;

	// 챔피언스 포인트
	public UILabel LabelLeaguePoint;

	// 챔피언스 리그
	public UILabel LabelLeague;
	public UISprite SprLeague;

	/// <summary>
	/// Both arguments are ignored. Everything shown comes from PVPManager's PVPScore, and the globe
	/// count is always shown as 1.
	/// </summary>
	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		// 챕터 정보
		m_ChapterData = null;

		// 매치 정보
		m_MatchData = null;

		// 하드모드
		m_IsHell = false;

		// 챔피언스 글로브
		LabelLeagueGlobe.text = 1.ToString();

		// 챔피언스 포인트
		LabelLeaguePoint.text = Singleton<PVPManager>.Instance.PVPScore.ToString();

		// 챔피언스 리그
		LabelLeague.text = Singleton<PVPManager>.Instance.GetLeagueName(Singleton<PVPManager>.Instance.PVPScore);
		SprLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague(Singleton<PVPManager>.Instance.PVPScore));
	}
}
