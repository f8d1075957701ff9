/*
 * Fills the purchase event popup from a server SC_FirstInfo message. If no event time remains, the
 * handler saves today's date so the popup is suppressed for the day, then shows a notice or just
 * runs the close callback. Otherwise it sets the remaining-time bar, reward counts and the sample
 * price table, and picks one of four reward panels by whether first-purchase and cumulative
 * rewards exist. One PlayerPrefs key holds a year, month, day string that IsDontShowToday and the
 * don't-show checkbox share.
 */
using UnityEngine;

public class MsgBoxPurcEvent : MonoBehaviour 
{
	const string c_SavePCToday = "PurchaseEventToday";
	const float c_Disable_alpha = 0.3f;
	const float c_Enable_alpha = 1.0f;
	/// <summary>
	/// Base vertical position of the description block; one-reward layouts shift it further down.
	/// </summary>
	const float m_descpoxy = -175f;

	public UICheckbox	m_DontShowBtn;

	public UISlider		m_SliderTime;
	public UILabel		m_SliderTimeLabel;

	public UILabel		m_AccCount;
	public UILabel		m_FCount;
	public UILabel		m_AccPoint;

	public Transform	m_PointSampleGrid;

	public PurchaseEventItemUI m_First;
	public PurchaseEventItemUI m_Accum;
	public PurchaseEventItemUI m_FirstOnly;
	public PurchaseEventItemUI m_AccumOnly;

	public UILabel[]	m_EventDescs;

	bool m_ForceOpen = false;
	System.Action m_OnClose = null;

	/// <summary>
	/// Runs the supplied callback at once. Open does not change m_ForceOpen, m_OnClose or the
	/// popup's visibility.
	/// </summary>
	public void Open(bool forceOpen = false, System.Action onCloseAction = null)
	{
		if(onCloseAction != null)
			onCloseAction();
	}

	void OnRecv_SC_FirstInfo(SC_FirstInfo msg)
	{
		// Deregistering first means the handler reacts to a single message only.
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_FIRST_INFO, this);
		if (msg.remain_second == 0)
		{ // 현재 진행중인 PTE가 없다.
			// The callback is taken and cleared before it runs, so one stored callback fires at
			// most once.
			System.Action sendOnClose = m_OnClose;
			m_OnClose = null;

			// Builds year plus two-digit month and day, so month 3 becomes 03 and every day yields
			// an eight-digit string.
			string saveDate = string.Format("{0}{1:d2}{2:d2}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
			PlayerPrefs.SetString(c_SavePCToday, saveDate);
			
			if (MsgBoxManager.Instance != null && m_ForceOpen)
				MsgBoxManager.Instance.MsgBoxNotice.Open(sendOnClose, "ui_store_purchase_event_title", "ui_store_purchase_event_none");
			else if (sendOnClose != null)
				sendOnClose();
			return;
		}

		// 최대 획득 포인트를 위한 계산
		int maxUnitPoint = (msg.unit_point == 0 ? 0 : (msg.max_point / msg.unit_point));

		// The end time is taken as now plus the remaining seconds, and the full bar span is the
		// event's total seconds.
		UIUtil.SetRemainTime(m_SliderTime, System.DateTime.Now.AddSeconds(msg.remain_second),  (uint)msg.total_second);
		m_SliderTimeLabel.text = UIUtil.ConvertToRemainTime(System.DateTime.Now.AddSeconds(msg.remain_second),
														"ui_store_purchase_event_remain_days",
														"ui_store_purchase_event_remain_hours",
														"ui_store_purchase_event_remain_minutes");


		// Points are capped at max_point before whole units are counted by integer division. For
		// example, with cumulative 5500, max 11000 and unit 3300, accumPoint is 5500,
		// accumUnitPoint is 1 and maxUnitPoint is 3. A zero unit gives 0 instead of dividing.
		int accumPoint = Mathf.Min(msg.cumulative_price, msg.max_point);
		int accumUnitPoint = (msg.unit_point == 0 ? 0 : (accumPoint / msg.unit_point));

		SetPointSampleText();

		// Only the first entry of each type array decides whether that reward kind exists.
		bool isFirst = !(msg.first_type[0] == 0);
		bool isAccum = !(msg.cumulative_type[0] == 0);

		m_First.gameObject.SetActive(false);
		m_Accum.gameObject.SetActive(false);
		m_FirstOnly.gameObject.SetActive(false);
		m_AccumOnly.gameObject.SetActive(false);

		// Label groups for a reward kind that does not exist are dimmed to 0.3 alpha rather than
		// hidden.
		SetAlphaGroup(m_FCount.transform.parent.gameObject, isFirst);
		SetAlphaGroup(m_AccCount.transform.parent.gameObject, isAccum);

		if (isFirst)
		{
			// The first-purchase count shows 1 once any cumulative price exists, otherwise 0.
			m_FCount.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_reward"), msg.cumulative_price > 0 ? 1 : 0);
		}
		else
		{
			m_FCount.text = string.Empty;
		}

		if (isAccum)
		{
			m_AccCount.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_reward"), accumUnitPoint);
			m_AccPoint.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_pt"), UIUtil.ConvertToNumStrWithComma(accumPoint));
		}
		else
		{
			m_AccCount.text = string.Empty;
			m_AccPoint.text = string.Empty;
		}

		float offset = m_descpoxy;
		// Both rewards keep the base offset of -175, first-only moves it to -206 and
		// cumulative-only to -191. With neither, no panel is shown and the description labels keep
		// their earlier text.
		if (isFirst && isAccum)
		{
			m_First.gameObject.SetActive(true);
			m_First.SetData(msg.first_type, msg.first_id, msg.first_count, true);

			m_Accum.gameObject.SetActive(true);
			m_Accum.SetData(msg.cumulative_type, msg.cumulative_id, msg.cumulative_count, false, msg.unit_point, maxUnitPoint);

			m_EventDescs[0].text = SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_info1");
			// The text gets one more than the number of whole units the point cap allows, so a cap
			// of 3 units shows 4.
			m_EventDescs[1].text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_info2"), maxUnitPoint + 1);
			m_EventDescs[2].text = SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_info3");
		}
		else if (isFirst)
		{
			m_FirstOnly.gameObject.SetActive(true);
			m_FirstOnly.SetData(msg.first_type, msg.first_id, msg.first_count, true);
			offset = offset - 31f;

			m_EventDescs[0].text =	SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_info1");
			m_EventDescs[1].text = string.Empty; 
			m_EventDescs[2].text = string.Empty; 
		}
		else if (isAccum)
		{
			m_AccumOnly.gameObject.SetActive(true);
			m_AccumOnly.SetData(msg.cumulative_type, msg.cumulative_id, msg.cumulative_count, false,	msg.unit_point, maxUnitPoint);
			offset = offset - 16f;

			m_EventDescs[0].text = SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_renewal_info2");
			m_EventDescs[1].text = SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_info3");
			m_EventDescs[2].text = string.Empty;
		}

		Transform parent = m_EventDescs[0].transform.parent;
		Vector3 pos = parent.localPosition;
		pos.y = offset;
		parent.localPosition= pos;
		// The don't-show checkbox is hidden when the popup was forced open.
		m_DontShowBtn.gameObject.SetActive(m_ForceOpen == false);

		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Writes six fixed sample rows. The grid must have children Pt0 to Pt5, each with APrice and
	/// APoint UILabels, and price index n+1 is paired with its point amount.
	/// </summary>
	void SetPointSampleText()
	{
		int[] arrPrice = new int[] { 1, 2, 3, 4, 5, 6 };
		int[] arrPoint = new int[] { 3300, 5500, 11000, 33000, 55000, 110000 };

		for (int n = 0; n < arrPrice.Length; n++)
		{
			Transform parent = m_PointSampleGrid.Find(string.Format("Pt{0}", n));
			parent.Find("APrice").GetComponent<UILabel>().text = UIUtil.GetPriceTextForEventPt(arrPrice[n]);
			parent.Find("APoint").GetComponent<UILabel>().text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_store_purchase_event_pt"), UIUtil.ConvertToNumStrWithComma(arrPoint[n]));
		}
	}

	/// <summary>
	/// True only when the saved string equals today's; a missing key reads as empty and cannot
	/// match.
	/// </summary>
	public static bool IsDontShowToday()
	{
		string curDate		= string.Format("{0}{1:d2}{2:d2}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
		string savedDate	= PlayerPrefs.GetString(c_SavePCToday, string.Empty);

		return (curDate.Equals(savedDate));
	}

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	/// <summary>
	/// A checked box saves today's date before hiding, so IsDontShowToday returns true for the rest
	/// of the day.
	/// </summary>
	void OnClickCloseBtn()
	{
		if (m_DontShowBtn.isChecked)
		{
			string saveDate = string.Format("{0}{1:d2}{2:d2}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
			PlayerPrefs.SetString(c_SavePCToday, saveDate);
		}

		gameObject.SetActive(false);

		System.Action onClosed = m_OnClose;
		m_OnClose = null;
		if (onClosed != null)
			onClosed();
	}

	void AppBackButtonClick()
	{
		OnClickCloseBtn();
		AppBackButtonManager.Instance.Waiting = false;
	}

	void SetAlphaGroup(GameObject obj, bool alp)
	{
		// Passing true includes inactive children, so widgets hidden now also get the alpha when
		// shown later.
		UIWidget[] widgets = obj.GetComponentsInChildren<UIWidget>(true);

		foreach (UIWidget widget in widgets)
			widget.alpha = (alp ? c_Enable_alpha : c_Disable_alpha);
	}
}
