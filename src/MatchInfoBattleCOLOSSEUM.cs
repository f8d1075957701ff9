/*
 * Shows the entry cost and rank panel for a colosseum battle, and checks before the battle starts
 * that the player holds enough BP. SetMatchInfoBattle must run first. It loads the match named by
 * ColosseumManager into m_MatchData, which IsValidBattleGO then reads. The ChapterData and
 * MatchData arguments are not read.
 */
using UnityEngine;

public class MatchInfoBattleCOLOSSEUM : MatchInfoBattle
{
	public Transform	ParentRank;
	public UILabel		LabelRank;
	public UILabel		LabelRankTitle;
	
	public Transform	m_ParentBPNormal;
	public Transform	m_ParentBPDec;
	public UILabel		LabelBPNormal;
	public UILabel		LabelBPDec;
	public UILabel		LabelBPLine;

	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		// 챕터 정보
		m_ChapterData = null;

		// 매치 정보
		m_MatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match);

		// 하드모드
		m_IsHell = false;

		// The localized ranking text is a format string whose first placeholder receives the rank
		// from ColosseumManager.
		LabelRank.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), Singleton<ColosseumManager>.Instance.Rank);
		string rankTitleKey = (Singleton<OptionManager>.Instance.IsGlobalServer) ? "ui_global_pvp_ranking_world" : "ui_arena_ranking_high";
		LabelRankTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(rankTitleKey);


		CMatch matchInfo = m_MatchData as CMatch;
		
		LabelBPNormal.gameObject.SetActive(true);
		LabelBPDec.gameObject.SetActive(false);
		LabelBPLine.gameObject.SetActive(false);
		
		// Opacity is reset and both tweens rewound on every call, so a reused panel starts opaque
		// and still.
		m_ParentBPNormal.GetComponent<UIPanel>().alpha = 1f;
		m_ParentBPNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentBPDec.GetComponent<TweenAlpha>().Initialize();
		
		LabelBPNormal.text = matchInfo.match_req_bp.ToString();
		int DecBP = Singleton<MatchManager>.Instance.GetConsumeBP(matchInfo.match_req_bp);
		if (matchInfo.match_req_bp != DecBP)
		{
			LabelBPDec.gameObject.SetActive(true);
			LabelBPLine.gameObject.SetActive(true);

			LabelBPLine.transform.localScale = new Vector3(LabelBPNormal.text.Length * LabelBPNormal.transform.localScale.x * 2f, LabelBPLine.transform.localScale.y, 1f);
			LabelBPDec.text = DecBP.ToString();

			m_ParentBPNormal.GetComponent<TweenAlpha>().Play();
			m_ParentBPDec.GetComponent<TweenAlpha>().Play();
		}
	}

	public override bool IsValidBattleGO()
	{
		CMatch matchInfo = m_MatchData as CMatch;
		// Spirit equal to the cost passes. Only a cost above Spirit blocks the battle, and the
		// notice's callback offers the BP shop.
		if (Singleton<MatchManager>.Instance.GetConsumeBP(matchInfo.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail");

			return false;
		}
		
		return true;
	}

	void MsgBoxShopBP()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP);
	}
}
