/*
 * Shows how much time is left on a buff. SetMsgBoxBuff activates the box, looks up the buff's item
 * data, fills the day, multiplier and time labels, and shows the top icon child that matches the
 * buff type. A screen click or the back button hides it.
 */
using System;
using UnityEngine;

public class MsgBoxBuff : MonoBehaviour
{
	public UILabel LabelDay = null;
	public UILabel LabelDouble = null;
	public UILabel LabelHourMin = null;
	public UILabel LabelTopDay = null;
	public Transform ParentTopType = null;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void SetMsgBoxBuff(BasicBuffInfo _BuffInfo)
	{
		gameObject.SetActive(true);
		BuffItem _BuffItem = null;
		_BuffItem = DBManager.Instance.GetBuffItem(_BuffInfo.BuffInfo.buff_id);
		if (_BuffItem != null)
		{
			// Remaining time is split across labels: 1 day 3 h 5 min shows "1" in LabelDay and
			// "03:05" in LabelHourMin.
			TimeSpan _RestTime = _BuffInfo.EndTime - DateTime.Now;

			LabelDay.text = _RestTime.Days.ToString();
			if (_BuffItem.buff_type == 1)
			{
				LabelDouble.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_buffevent_exp_title"), _BuffItem.buff_multiple);
			}
			else if (_BuffItem.buff_type == 2)
			{
				LabelDouble.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_buffevent_gold_title"), _BuffItem.buff_multiple);
			}
			LabelHourMin.text = string.Format("{0:d2}:{1:d2}", _RestTime.Hours, _RestTime.Minutes);
			// buff_time is divided by 24 for the day count, so 72 shows 3.
			LabelTopDay.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_buffevent_day_title"), _BuffItem.buff_time / 24);

			foreach (Transform child in ParentTopType)
			{
				child.gameObject.SetActive(false);
			}

			// The child is found by name, so for buff_type 2 a child named "2" must exist under
			// ParentTopType.
			ParentTopType.Find(_BuffItem.buff_type.ToString()).gameObject.SetActive(true);
		}
	}

	// nguiEvent
	void ScreenClick()
	{
		gameObject.SetActive(false);
	}

	public void AppBackButtonClick()
	{
		ScreenClick();
	}
}
