/*
 * Shows a normal story match's stamina cost and the player's win, draw and loss record for the
 * chapter's story mode, and checks stamina before battle. The record comes from MatchManager's
 * per-mode league result. It is packed as decimal digits, and GetRecordValue unpacks it.
 */
using UnityEngine;

public class MatchInfoBattleNORMAL : MatchInfoBattle
{
	public Transform	m_ParentSTNormal;
	public Transform	m_ParentSTDec;
	public UILabel		LabelSTNormal;
	public UILabel		LabelSTDec;
	public UILabel		LabelSTLine;
	public UILabel		LabelWin;
	public UILabel		LabelDraw;
	public UILabel		LabelLose;
	
	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		base.SetMatchInfoBattle(ChapterData, MatchData);

		LabelSTNormal.gameObject.SetActive(true);
        LabelSTDec.gameObject.SetActive(false);
        LabelSTLine.gameObject.SetActive(false);

        m_ParentSTNormal.GetComponent<UIPanel>().alpha = 1f;
        m_ParentSTNormal.GetComponent<TweenAlpha>().Initialize();
        m_ParentSTDec.GetComponent<TweenAlpha>().Initialize();

        LabelSTNormal.text = MatchData.match_req_st.ToString();
        int DecST = Singleton<MatchManager>.Instance.GetConsumeST(MatchData.match_req_st);
        // A differing consume value reveals the second number and the strike line, and starts both
        // fade tweens.
        if (MatchData.match_req_st != DecST)
        {
            LabelSTDec.gameObject.SetActive(true);
            LabelSTLine.gameObject.SetActive(true);

			LabelSTLine.transform.localScale = new Vector3(LabelSTNormal.text.Length * LabelSTNormal.transform.localScale.x * 2f, LabelSTLine.transform.localScale.y, 1f);
			LabelSTDec.text = DecST.ToString();

            m_ParentSTNormal.GetComponent<TweenAlpha>().Play();
            m_ParentSTDec.GetComponent<TweenAlpha>().Play();
        }

		// ChapterData must not be null here. Its story mode indexes PlayerStoryModeLeagueResult,
		// and the result is wrapped as the player's entry.
		eSTORYMODE mode = ChapterData.GetChapterStoryMode();
		CMatchRank currentResult = new CMatchRank(1, Singleton<MatchManager>.Instance.PlayerStoryModeLeagueResult[(int)mode], true);
		SetRecord(currentResult);

	}

	private void SetRecord(CMatchRank MatchRankInfo)
	{
		int nWin = GetRecordValue(MatchRankInfo.m_nResult, 100);
		LabelWin.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_win"), nWin);
		
		int nDraw = GetRecordValue(MatchRankInfo.m_nResult, 10);
		LabelDraw.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_draw"), nDraw);
		
		int nLose = GetRecordValue(MatchRankInfo.m_nResult, 1);
		LabelLose.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_lose"), nLose);
	}
	
	/// <summary>
	/// Returns one decimal digit of Result: Divide 100 gives wins, 10 gives draws and 1 gives
	/// losses. For 3210 that is 2 wins, 1 draw and 0 losses.
	/// </summary>
	private int GetRecordValue(int Result, int Divide)
	{
		return ((Result / Divide) % 10);
	}

	public override bool IsValidBattleGO()
	{
		// A consume value equal to the player's Stamina still passes. Only a shortage blocks the
		// battle and offers the stamina shop.
		if (Singleton<MatchManager>.Instance.GetConsumeST(m_MatchData.match_req_st) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopST, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
			return false;
		}
		
		return true;
	}
	
	void MsgBoxShopST()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
	}
}
