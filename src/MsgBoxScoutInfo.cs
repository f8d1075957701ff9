/*
 * Shows a weekly scout event popup. Open looks up the event for a season id and keeps two end
 * times, and Render fills two banner panels, each with a card image, up to as many text lines as
 * it has slots, and a remaining time slider. The first slider counts against a one-week span and
 * the second against a two-week span. If no event is found for the season, the popup hides itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxScoutInfo : MsgBoxYNBehaviour {

	public CardListUIContent m_CardContent1;
	public List<GameObject> m_TextObjs1;
	public UISlider m_SliderTime1;
	public UILabel m_SliderTimeLabel1;
	public CardListUIContent m_CardContent2;
	public List<GameObject> m_TextObjs2;
	public UISlider m_SliderTime2;
	public UILabel m_SliderTimeLabel2;

	public StEvent Info { get; private set; }
	
	DateTime m_EndTime;
	DateTime m_EndTimeForManager;

	/// <summary>
	/// Info must be set before Render, which hides the popup when the lookup returns null.
	/// </summary>
	public void Open(int season_id, DateTime endTime, DateTime endTimeForManager) {
		this.Info = SingletonBehaviour<DBManager>.Instance.GetStEvent(season_id);
		m_EndTime = endTime;
		m_EndTimeForManager = endTimeForManager;
		gameObject.SetActive(true);
		this.Render();
	}

	protected override void Render ()
	{
		// The title is set before the null check, so it is filled even when the popup then hides
		// itself.
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_transfer_weekly_info");

		if (Info == null) {
			base.gameObject.SetActive(false);
			return;
		}

		this.RenderInfo(Info.ST_banner1, Info.ST_texts1, m_CardContent1, m_TextObjs1);
		this.RenderInfo(Info.ST_banner2, Info.ST_texts2, m_CardContent2, m_TextObjs2);

		UIUtil.SetRemainTime(m_SliderTime1, m_EndTime, 604800);		// 주간 기준 60*60*24*7 = 604800
		UIUtil.SetRemainTime(m_SliderTime2, m_EndTimeForManager, 1209600);	// 격주 기준 60*60*24*14 = 1209600
		m_SliderTimeLabel1.text = UIUtil.ConvertToRemainTimeForReset(m_EndTime);
		m_SliderTimeLabel2.text = UIUtil.ConvertToRemainTimeForReset(m_EndTimeForManager);
	}

	private void RenderInfo(int charID, List<Symbol> textIDs, CardListUIContent cardContent, List<GameObject> textObjs) {
		// Builds a display-only card from the banner value as its card id at level 1, with every
		// other field zero or null.
		cardContent.CardInfo = new InvenCard(0, charID, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0, false);

		for (int i=0; i<textObjs.Count; ++i) {
			if (textIDs.Count > i) {
				string text = SingletonBehaviour<DBManager>.Instance.GetText(textIDs[i]);
				// Slots with empty text or beyond textIDs are hidden.
				if (string.IsNullOrEmpty(text) == false) {
					GameObject textObj = textObjs[i];
					textObj.SetActive(true);
					textObj.GetComponentInChildren<UILabel>().text = text;
					continue;
				}
			}
			
			textObjs[i].SetActive(false);
		}
	}
}
