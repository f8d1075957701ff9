/*
 * Fills one row of a league ranking: the name, points, win/draw/loss record, and either a live
 * rank or a final outcome. Awake caches the child groups by name and writes the fixed promotion
 * texts, so SetRank must come after Awake. SetRecord works out the row state from the number of
 * games played. SetIngAndResult branches on that state, so the two must run in that order.
 */
using UnityEngine;

public class MatchRankListItem : MonoBehaviour
{
	enum eType
	{
		ING,
		END,
	}

	Transform m_transform;

	Transform m_ParentIng;
	Transform m_ParentEnd;
	Transform m_ParentRecord;

	CMatchRank m_MatchRank;
	eType m_Type;

	/// <summary>
	/// These name colors tell the player's row apart from rows built from match data.
	/// </summary>
	private static Color m_PlayerNameLabelColor = new Color(0.996078431372549f, 0.886274509803922f, 0.372549019607843f);
	private static Color m_NpcNameLabelColor =Color.white; 
		
	void Awake()
	{
		m_transform = transform;

		// Children are looked up once, by fixed names, so the prefab must keep GroupIng, GroupEnd
		// and Record.
		m_ParentIng = m_transform.Find("GroupIng");
		m_ParentEnd = m_transform.Find("GroupEnd");
		m_ParentRecord = m_transform.Find("Record");

		SetStaticText();
	}

	private void SetStaticText()
	{
		m_ParentEnd.Find("Fail").Find("LabelResult").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_promotion_fail");
		m_ParentEnd.Find("Success").Find("LabelResult").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_promotion_success");
	}

	public void SetRank(CMatchRank MatchRankInfo, Match MatchData, int nRank)
	{
		m_MatchRank = MatchRankInfo;

		// 캐릭명
		UILabel labelName = m_transform.Find("LabelNameParent").Find("LabelName").GetComponent<UILabel>();
		// A null MatchData also falls back to the player's nickname, so the DB text lookup never
		// runs without a match row.
		if (MatchRankInfo.m_bIsPlayer || MatchData == null)
		{
			labelName.text = SingletonBehaviour<PlayerAssetManager>.Instance.NickName;
			labelName.color = m_PlayerNameLabelColor;
		}
		else
		{
			labelName.text = SingletonBehaviour<DBManager>.Instance.GetText(MatchData.match_na_id_Symbol);
			labelName.color = m_NpcNameLabelColor;
		}


		// 포인트
		UILabel labelPoint = m_transform.Find("LabelPoint").GetComponent<UILabel>();
		// Points are the thousands part of the packed result: 3210 gives 3, while the lower digits
		// hold the record.
		labelPoint.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_point"), MatchRankInfo.m_nResult / 1000);

		SetRecord(MatchRankInfo);

		SetIngAndResult(MatchRankInfo, nRank);
	}

	private void SetRecord(CMatchRank MatchRankInfo)
	{
		int nWin = GetRecordValue(MatchRankInfo.m_nResult, 100);
		UILabel labelWin = m_ParentRecord.Find("LabelWin").GetComponent<UILabel>();
		labelWin.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_win"), nWin);
		
		int nDraw = GetRecordValue(MatchRankInfo.m_nResult, 10);
		UILabel labelDraw = m_ParentRecord.Find("LabelDraw").GetComponent<UILabel>();
		labelDraw.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_draw"), nDraw);
		
		int nLose = GetRecordValue(MatchRankInfo.m_nResult, 1);
		UILabel labelLose = m_ParentRecord.Find("LabelLose").GetComponent<UILabel>();
		labelLose.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_match_ui_lose"), nLose);

		// Must run before SetIngAndResult, which branches on m_Type.
		m_Type = GetType(nWin + nDraw + nLose);
	}

	private int GetRecordValue(int Result, int Divide)
	{
		return ((Result / Divide) % 10);
	}

	/* 진행 중 랭킹과 결과 표시하기 */
	private void SetIngAndResult(CMatchRank MatchRankInfo, int Rank)
	{
		if (m_Type == eType.ING)
		{
			m_ParentIng.gameObject.SetActive(true);
			m_ParentEnd.gameObject.SetActive(false);

			UILabel Ing1st = m_ParentIng.Find("LabelIng1st").GetComponent<UILabel>();
			UILabel IngEtc = m_ParentIng.Find("LabelIngEtc").GetComponent<UILabel>();
			UISprite Rank1BG = m_ParentIng.Find("SprRank1BG").GetComponent<UISprite>();
			UISprite RankEtcBG = m_ParentIng.Find("SprRankEtcBG").GetComponent<UISprite>();

			Ing1st.gameObject.SetActive(false);
			IngEtc.gameObject.SetActive(false);
			Rank1BG.gameObject.SetActive(false);
			RankEtcBG.gameObject.SetActive(false);

			// Rank is zero-based. Index 0 gets the first-place label and background, other indices
			// get the general ones, and each shows Rank + 1.
			if (Rank == 0)
			{
				Ing1st.gameObject.SetActive(true);
				Rank1BG.gameObject.SetActive(true);
				Ing1st.text = (Rank + 1).ToString();
			}
			else
			{
				IngEtc.gameObject.SetActive(true);
				RankEtcBG.gameObject.SetActive(true);
				IngEtc.text = (Rank + 1).ToString();
			}
		}
		else
		{
			m_ParentIng.gameObject.SetActive(false);
			m_ParentEnd.gameObject.SetActive(true);

			Transform Nothing = m_ParentEnd.Find("Nothing");
			Transform Success = m_ParentEnd.Find("Success");
			Transform Fail = m_ParentEnd.Find("Fail");

			Nothing.gameObject.SetActive(false);
			Success.gameObject.SetActive(false);
			Fail.gameObject.SetActive(false);

			// Only the player's row shows promotion success or failure, and success means first
			// place (index 0 or below).
			if (MatchRankInfo.m_bIsPlayer)
			{
				var isSuccess = Rank <= 0;

				if (isSuccess)
				{
					Success.gameObject.SetActive(true);
				}
				else
				{
					Fail.gameObject.SetActive(true);
				}
			}
			else
			{
				// Other rows in a finished league show only their 1-based position.
				Nothing.gameObject.SetActive(true);
				Nothing.Find("LabelResult").GetComponent<UILabel>().text = (Rank + 1).ToString();
			}
		}
	}

	private eType GetType(int PlayCount)
	{
		// Fewer than three games played counts as in progress. A 2-1-0 record sums to 3 and is
		// finished; 1-0-0 is still in progress.
		return (PlayCount < 3) ? eType.ING : eType.END;
	}
}
