using UnityEngine;

public class MatchInfoBattlePVP : MatchInfoBattle
{
	// 챔피언스/아레나 
	public Transform ParentLeague;
	public Transform ParentArena;

	// 챔피언스 글로브
	public UILabel LabelLeagueGlobe;

	// 챔피언스 포인트
	public UILabel LabelLeaguePoint;

	// 챔피언스 리그
	public UILabel LabelLeague;
	public UISprite SprLeague;

	// 아레나 글로브
	public UILabel LabelArenaGlobe;

	// 아레나 승리
	public UILabel LabelArenaVictories;

	// 아레나 등급
	public UISprite SprArenaRank;

	/// <summary>
	/// This only clears inherited state. None of the declared labels or sprites are filled here.
	/// </summary>
	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		// 챕터 정보
		m_ChapterData = null;

		// 매치 정보
		m_MatchData = null;
		
		// 하드모드
		m_IsHell = false;
	}
}
