/*
 * Shows a club's ranking medal, emblem, name, score and rank text when that club is among the top
 * clubs. SetData creates the medal icon from the prefab once and reuses it, then hides the medal
 * and high rank objects. It looks the club up in ClubManager's top list by id or by trimmed name
 * and calls Render on the first match. With no id and no name it only sets a plain rank text when
 * a rank is given, and a club missing from the list stays without a medal.
 */
using UnityEngine;

public class ClubRankingHelper : MonoBehaviour
{
	public GameObject ClubRankingPrefab;
	public Transform m_ClubRankIconParent;
	public GameObject[] HighRanking;

	public UILabel m_Clubname;
	public EmblemBehaviour m_Emblem;
	public UILabel m_Score;
	public UILabel m_Rankingtext;
	public bool m_BgEffect;														// 메달 배경 이펙트 키기
	public bool m_TwAlpha;														// 메달 알파 가지기

	/// <summary>
	/// Instance of ClubRankingPrefab, created on the first SetData and reused afterwards.
	/// </summary>
	Transform m_RankingTr;

	public void SetData(string clubname = "", int club_sid = 0, int rank = 0)
	{
		if (m_RankingTr == null)
		{
			GameObject prefab = Instantiate(ClubRankingPrefab) as GameObject;
			Transform tr = prefab.transform;
			tr.parent = m_ClubRankIconParent;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.back * 0.1f;
			m_RankingTr = tr;
		}

		if (HighRanking != null)
		{
			foreach (var item in HighRanking)
			{
				item.SetActive(false);
			}
		}

		// Stays hidden unless Render finds the club.
		m_ClubRankIconParent.gameObject.SetActive(false);

		// With no club given, only the rank text can be set.
		if (club_sid == 0 && string.IsNullOrEmpty(clubname))
		{
			if (rank != 0)
			{
				if (m_Emblem != null)
				{
					m_Emblem.gameObject.SetActive(false);
				}

				if (m_Rankingtext != null)
				{
					// The "ui_arena_ranking" text is a format string that takes the rank as its
					// first argument.
					m_Rankingtext.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), rank);
				}
			}
			return;
		}


		ClubPvp_Rank[] topClubs = Singleton<ClubManager>.Instance.GetTopClubRanks;
		if (topClubs == null)
		{
			return;
		}

		for (int i = 0; i < topClubs.Length; i++)
		{
			// The id match is checked first for each entry, and a zero id never matches, leaving
			// the name comparison.
			if (club_sid != 0 && club_sid == topClubs[i].club_sid)
			{
				Render(topClubs[i]);
				break;
			}
			else if (!string.IsNullOrEmpty(clubname) && clubname.Equals(Util.GetStringTrimNull(topClubs[i].club_name)))
			{
				Render(topClubs[i]);
				break;
			}
		}
	}

	void Render(ClubPvp_Rank rank)
	{
		// Image & Ranking
		if (HighRanking != null)
		{
			foreach (var item in HighRanking)
			{
				item.SetActive(true);
			}
		}
		m_ClubRankIconParent.gameObject.SetActive(true);
		// The prefab must have children named "RankIcon" and "Effect" and a TweenAlphaGroup.
		UISprite image = m_RankingTr.Find("RankIcon").GetComponent<UISprite>();
		string spriteName = null;
		switch (rank.rank)
		{
			case 1: spriteName = "club_ranking_1st"; break;
			case 2: spriteName = "club_ranking_2nd"; break;
			case 3: spriteName = "club_ranking_3rd"; break;
			default: break;
		}
		// Ranks above 3 get a null sprite name, so no medal image shows.
		image.spriteName = spriteName;

		TweenAlphaGroup tween = m_RankingTr.GetComponent<TweenAlphaGroup>();
		// Reset before playing so repeated calls restart the fade; when fading is off, the group
		// is set fully opaque instead.
		tween.ResetAndStop();
		if (m_TwAlpha)
		{
			tween.Play(true);
		}
		else
		{
			tween.alpha = 1f;
		}
		m_RankingTr.Find("Effect").gameObject.SetActive(m_BgEffect);

		// Club Mark
		if (m_Emblem != null)
		{
			m_Emblem.gameObject.SetActive(true);
			m_Emblem.SetData(rank.emblem);
		}

		// Club 
		if (m_Clubname != null)
		{
			m_Clubname.text = Util.GetStringTrimNull(rank.club_name);
		}

		// Score
		if (m_Score != null)
		{
			m_Score.text = UIUtil.ConvertToNumStrWithComma(rank.score);
		}

		// rank
		if (m_Rankingtext != null)
		{
			m_Rankingtext.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_ranking"), rank.rank);
		}
	}
}
