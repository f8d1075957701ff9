/*
 * Shows one active buff. It shows only the ParentType child that matches the buff's type, plus the
 * remaining time and an "x" multiplier label. A fade tween runs again and again, with a one-second
 * coroutine pause between runs.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainBuffItem : MonoBehaviour
{
	public Transform ParentType;

	public TweenAlphaGroup TwAlphaGroup;

	public UILabel LabelDay;

	public UILabel LabelDouble;

	public BasicBuffInfo m_BuffInfo;

	public void CreateBuffItem(BasicBuffInfo _BuffInfo)
	{
		m_BuffInfo = _BuffInfo;
		TwAlphaGroup.Reset();
		TwAlphaGroup.enabled = true;
		// The finish callback starts the pause-and-restart cycle in ReEnableTwAlpha.
		TwAlphaGroup.onFinished = EndAlpha;
		BasicBuff buffInfo = _BuffInfo.BuffInfo;
		BuffItem buffItem = SingletonBehaviour<DBManager>.Instance.GetBuffItem(buffInfo.buff_id);
		// If DBManager has no entry for this buff_id, the icon and labels stay as they were. The
		// tween still starts.
		if (buffItem != null)
		{
			foreach (Transform item in ParentType)
			{
				item.gameObject.SetActive(false);
			}
			// A ParentType child must be named exactly like buff_type's string.
			ParentType.Find(buffItem.buff_type.ToString()).gameObject.SetActive(true);
			// The remaining time is measured against local DateTime.Now. For example, an EndTime 2
			// hours ahead gives 02:00:00.
			TimeSpan remainTime = _BuffInfo.EndTime - DateTime.Now;
			UpdateRemainTime(remainTime);
			LabelDouble.text = $"x{buffItem.buff_multiple}";
		}
	}

	public void UpdateRemainTime(TimeSpan RemainTime)
	{
		LabelDay.text = UIUtil.ConvertToRemainTimeBuff(RemainTime, "ui_buffevent_day_title");
	}

	private void EndAlpha(UITweener tween)
	{
		StartCoroutine(ReEnableTwAlpha());
	}

	private IEnumerator ReEnableTwAlpha()
	{
		// The callback is cleared during the wait and set again only after Reset. So only the
		// restarted run calls EndAlpha again.
		TwAlphaGroup.onFinished = null;
		yield return new WaitForSeconds(1f);
		TwAlphaGroup.Reset();
		TwAlphaGroup.enabled = true;
		TwAlphaGroup.onFinished = EndAlpha;
	}

	private void BuffItemClick()
	{
		// Opens the buff popup with the data stored by the last CreateBuffItem call.
		MsgBoxManager.Instance.MsgBoxBuffPopup.SetMsgBoxBuff(m_BuffInfo);
	}
}
