/*
 * Shows how many free market refreshes are left, as up to three icons, and counts down to the next
 * free one from a local end time. A count is added each time that time passes.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

public class TransferMarketRefresh : MonoBehaviour
{
	const int RefreshFreeMaxCnt = 3;
	const int RefreshFreeCntChargeCoolTimeHour = 2;

	public List<GameObject> m_CntIconObjList;

	public UILabel m_TimeLabel;
	public GameObject m_FindObj;
	public GameObject m_CashObj;

	public GameObject m_RefreshBtn;

	int m_RefreshFreeCnt;

	public int RefreshFreeCnt
	{
		get 
		{
			return m_RefreshFreeCnt;
		}
		set
		{
			// Values above 3 are capped, and icon i shows while i is below the count, so
			// m_CntIconObjList needs at least three entries.
			m_RefreshFreeCnt = Mathf.Min(value, RefreshFreeMaxCnt);

			for (int i = 0; i < RefreshFreeMaxCnt; ++i)
			{
				m_CntIconObjList[i].SetActive(i < m_RefreshFreeCnt);
			}

			m_FindObj.SetActive(m_RefreshFreeCnt > 0);
			m_CashObj.SetActive(m_RefreshFreeCnt <= 0);
		}
	}

	public DateTime? ChargeCompleteTime { get; private set; }

	void UpdateCoolTime(bool bInit)
	{
		if (ChargeCompleteTime.HasValue == false)
			return;

		TimeSpan diff = (TimeSpan)(ChargeCompleteTime - DateTime.Now);

		if (diff.TotalSeconds > 0)
		{
			// At Init a full count shows 0:00:00 and clears the timer. Otherwise a positive
			// remainder shows as hours, minutes and seconds, for example 1:05:09.
			if (bInit == false || this.RefreshFreeCnt < RefreshFreeMaxCnt)
			{
				m_TimeLabel.text = string.Format("{0}:{1:d2}:{2:d2}", diff.Hours, diff.Minutes, diff.Seconds);

				m_TimeLabel.alpha = 1.0f;

				return;
			}
		}
		
		m_TimeLabel.text = "0:00:00";

		m_TimeLabel.alpha = 0.4f;

		// When the time passes, one count is added. The next charge starts two hours out unless
		// the count is full, which ends the routine.
		if (!bInit)
			++this.RefreshFreeCnt;

		if (this.RefreshFreeCnt >= RefreshFreeMaxCnt)
			ChargeCompleteTime = null;
		else
			ChargeCompleteTime = DateTime.Now.AddHours(RefreshFreeCntChargeCoolTimeHour);
	}

	public void Init(int refreshFreeCnt, DateTime chargeCompleteTime)
	{
		this.RefreshFreeCnt = refreshFreeCnt;
		this.ChargeCompleteTime = chargeCompleteTime;

		UpdateCoolTime(true);

		// Stops any earlier routine so only one countdown runs.
		StopAllCoroutines();
		StartCoroutine(UpdateCoolTimeRoutine());
	}

	IEnumerator UpdateCoolTimeRoutine()
	{
		while (true)
		{
			if (ChargeCompleteTime.HasValue == false)
				yield break;

			UpdateCoolTime(false);

			yield return new WaitForFixedUpdate();
		}
	}
}
