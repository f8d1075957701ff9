/*
 * Lists the cards a gacha box can drop, grouped into 5, 4 and 3 sections inside a draggable panel.
 * Open fills all three sections from DBManager's gacha table and stacks them top to bottom;
 * OpenBoxBySeason fills only the 5 section from a Box. Print writes one colored line per card into
 * a section's label, resizes its background and places a marker at the end of each legend card's
 * line. It keeps those markers in m_LegendTxtList so a later Print of the same section can remove
 * them.
 */
using UnityEngine;

using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

public class MsgBoxCardList : MonoBehaviour
{
	private const float GapContents = 27f;
	private const float GapTopSpace = 21f;

	public UILabel m_NoticeLabel;
	public GameObject m_Content5StarObj;
	public GameObject m_Content4StarObj;
	public GameObject m_Content3StarObj;
	public UIDraggablePanel m_ScrollPanel;
	public UIDragPanelContents m_Contents;
	public GameObject m_LegendTxtPrefab;

	/// <summary>
	/// Markers created by Print for every section; each entry's parent tells which section owns it.
	/// </summary>
	private readonly List<GameObject> m_LegendTxtList = new List<GameObject>();

	public void Open(DrawList listInfo, int boxIdx, float percent5Star, float percent4Star, string noticeTxtID = null)
	{
		gameObject.SetActive(true);
		m_ScrollPanel.ResetPositionOrigin();
		m_NoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(noticeTxtID == null ? "GachaEventSummary" : noticeTxtID);
		Print(m_Content5StarObj, new Symbol("GachaEventredt5"), SingletonBehaviour<DBManager>.Instance.GetGachaTable(listInfo, boxIdx, 5, true), percent5Star);
		Print(m_Content4StarObj, new Symbol("GachaEventredt4"), SingletonBehaviour<DBManager>.Instance.GetGachaTable(listInfo, boxIdx, 4), percent4Star);
		// The third share is whatever the other two leave: 5 and 20 give 75.
		Print(m_Content3StarObj, new Symbol("GachaEventredt3"), SingletonBehaviour<DBManager>.Instance.GetGachaTable(listInfo, boxIdx, 3), 100f - percent5Star - percent4Star);
		UIUtil.RepositionObj(m_NoticeLabel.transform, m_Content5StarObj.transform, GapContents);
		// Runs after the Print calls, so each Bg is measured as Print left it. Goes top to bottom
		// because each Sort places a section below the one just positioned.
		Sort(m_Content5StarObj, m_Content4StarObj);
		Sort(m_Content4StarObj, m_Content3StarObj);
		NGUITools.AddWidgetCollider(m_Contents.gameObject);
	}

	public void OpenBoxBySeason(Box box, string noticeTxtID = null)
	{
		if(null == box)
			return;

		gameObject.SetActive(true);
		m_ScrollPanel.ResetPositionOrigin();

		if(noticeTxtID != null)
		{
			m_NoticeLabel.gameObject.SetActive(true);
			m_NoticeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(noticeTxtID);
			UIUtil.RepositionObj(m_NoticeLabel.transform, m_Content5StarObj.transform, GapTopSpace);
		}
		m_Content3StarObj.SetActive(false);
		m_Content4StarObj.SetActive(false);
		Print(m_Content5StarObj, null, box.GetDropCharList());
		Transform TopBgTr = m_Content5StarObj.transform.Find("Bg");
		TopBgTr.gameObject.SetActive(true);
		NGUITools.AddWidgetCollider(m_Contents.gameObject);
	}

	private void Print(GameObject contentObj, Symbol titleTxtId, List<Character> dropCardList, float? percent = null, bool bCheckLegend = true)
	{
		var contentTr = contentObj.transform;

		var titleLabel = contentTr.Find("TitleLabel").GetComponent<UILabel>();
		var listLabel = contentTr.Find("ListLabel").GetComponent<UILabel>();

		var listBuilder = new StringBuilder();

		var pos = listLabel.transform.localPosition;
		pos.y = titleLabel.transform.localPosition.y;
		listLabel.transform.localPosition = pos;
		titleLabel.gameObject.SetActive(false);

		// OrderBy is stable, so legend cards move to the front and keep their table order within
		// each group.
		dropCardList = dropCardList.OrderBy(o => !o.IsLegend).ToList();

		var legendTxtArrayIdx = new List<int>();

		int preRarity = 0;
		for (var i = 0; i < dropCardList.Count; i++)
		{
			var card = dropCardList[i];
			if (listBuilder.Length > 0)
			{
				listBuilder.Append('\n');
				// With bCheckLegend set, an extra blank line separates runs of different Ch_Value.
				if(bCheckLegend && preRarity != card.Ch_Value)
				{
					listBuilder.Append('\n');
				}
			}
			preRarity = card.Ch_Value;
			listBuilder.AppendFormat("{0}{1}[-] {2}[CBFE00]{3}[-]",
				GetColorStr(card.Ch_Value),
				string.Format(SingletonBehaviour<DBManager>.Instance.GetText("Gacha_info_grade"), card.Ch_Value),
				SingletonBehaviour<DBManager>.Instance.GetText(card.Ch_Name_ID_Symbol),
				card.IsEvolutionable7Star ? SingletonBehaviour<DBManager>.Instance.GetText("Gacha_info_Evol") : string.Empty);

			// Stores the 1-based card position, later passed to CalculateLineEndPos to place the
			// marker.
			if(card.IsLegend)
				legendTxtArrayIdx.Add(i + 1);
		}
		listLabel.text = listBuilder.ToString();

		UIUtil.ResizeTextBoxBg(contentTr.Find("Bg").GetComponent<UISprite>(), listLabel, GapTopSpace);

		// Walks backward so RemoveAt doesn't shift entries still to be checked. Only markers under
		// this section, or already destroyed ones, are removed, so other sections keep theirs.
		for (int j = m_LegendTxtList.Count - 1; j >= 0; j--)
		{
			if (m_LegendTxtList[j] != null && m_LegendTxtList[j].transform.parent != contentTr)
				continue;
			if (m_LegendTxtList[j] != null)
				Destroy(m_LegendTxtList[j]);
			m_LegendTxtList.RemoveAt(j);
		}

		foreach (int idx in legendTxtArrayIdx)
		{
			Vector2 resultLineEndPos = listLabel.CalculateLineEndPos(idx);
			GameObject legendTxt = Instantiate(m_LegendTxtPrefab) as GameObject;
			m_LegendTxtList.Add(legendTxt);
			legendTxt.transform.parent = contentTr;
			legendTxt.transform.localPosition = new Vector3(resultLineEndPos.x, resultLineEndPos.y, -0.2f);
			legendTxt.transform.localScale = Vector3.one;
		}
	}

	public static string GetColorStr(int rarity)
	{
		var result = string.Empty;
		switch (rarity)
		{
			case 6:
			result = "[FF834D]";
			break;
			default:
			result = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("GachaEventredt{0}", rarity));
			// Keeps the 8 characters starting at the first '[' of the localized text, so that text
			// must contain a tag at least that long.
			result = result.Substring(result.IndexOf('['), 8);
			break;
		}
		return result;
	}

	private void Sort(GameObject topObj, GameObject bottomObj)
	{
		var topTr = topObj.transform;
		var botTr = bottomObj.transform;
		// The gap uses the top section's Bg height: top at y 0 with Bg scale y 200 puts the bottom
		// section at 0 - 200 - 27 = -227.
		var botSize = topTr.Find("Bg").localScale.y;

		var botPos = botTr.localPosition;
		botPos.y = topTr.localPosition.y - botSize - GapContents;
		botTr.localPosition = botPos;
	}

	// nguiEvent
	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
