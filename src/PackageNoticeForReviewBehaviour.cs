/*
 * Package notice used on the review server. Refresh shows each package object whose ID is set,
 * whose purchases remain and whose end time has not passed. It also refreshes the one-year and
 * beginner notices and repositions the grid. StopAndReqInfo hides the notice, then either sends
 * the default package request or refreshes at once. The click handlers open the bonus or beginner
 * popup, or the monthly package box with the clicked package's ID and end time.
 */
using UnityEngine;
using System;

public class PackageNoticeForReviewBehaviour : MonoBehaviour
{
	#region Editable Var
	public GameObject m_BonusPackageObj;
	public BeginnerPackageNoticeBehaviour m_BeginnerPackageNotice;
	public GameObject m_SuperbPackageObj;
	public GameObject m_LegendPackageObj;
	public GameObject m_PowerupPackageObj;
	public OneYearPackageNoticeBehaviour m_1YearPackageNotice;
	public UIGrid m_Grid;
	#endregion

	public void Refresh()
	{
		// Outside the review server nothing changes, so the object keeps whatever visibility it
		// had.
		if (Singleton<OptionManager>.Instance.IsReviewServer == false)
			return;

		#region for 2013.02 event review
		Vector3 pos = m_1YearPackageNotice.transform.localPosition;
		pos.y = 0;
		m_1YearPackageNotice.transform.localPosition = pos;
		m_1YearPackageNotice.Refresh();

		gameObject.SetActive(true);

		m_BonusPackageObj.SetActive(Singleton<CashPriceManager>.Instance.BonusPackageID != 0 &&
			Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.BonusPackageEndTime));

		m_BeginnerPackageNotice.Refresh();

		m_SuperbPackageObj.SetActive(Singleton<CashPriceManager>.Instance.SuperbPackageID_ForReview != 0 &&
			Singleton<CashPriceManager>.Instance.SuperbPackageRemainCnt_ForReview > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.SuperbPackageEndTime_ForReview));

		m_LegendPackageObj.SetActive(Singleton<CashPriceManager>.Instance.LegendPackageID_ForReview != 0 &&
			Singleton<CashPriceManager>.Instance.LegendPackageRemainCnt_ForReview > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.LegendPackageEndTime_ForReview));

		m_PowerupPackageObj.SetActive(Singleton<CashPriceManager>.Instance.PowerupPackageID_ForReview != 0 &&
			Singleton<CashPriceManager>.Instance.PowerupPackageRemainCnt_ForReview > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.PowerupPackageEndTime_ForReview));

		// Repositions only after every toggle so the layout reflects the final set of objects.
		m_Grid.Reposition();
		#endregion
	}

	public void Stop()
	{
		gameObject.SetActive(false);
	}

	public void StopAndReqInfo(bool bCompleteCoolTm)
	{
		Stop();
		// Unlike PackageNoticeBehaviour.StopAndReqInfo, no beginner info is requested, and the
		// false branch refreshes at once instead of after a delay.
		if (bCompleteCoolTm)
		{
			CS_DefaultPackage defaultPkg = new CS_DefaultPackage();
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(defaultPkg, false);
		}
		else 
		{
			Refresh();
		}
	}

	#region UI Event
	private void OnClickBonus()
	{
		Singleton<CashPriceManager>.Instance.OpenBonusPackagePopup();
	}

	private void OnClickBeginner()
	{
		Singleton<CashPriceManager>.Instance.OpenBeginnerPackagePopup();
	}


	private void OnClickSuperb()
	{
		// Superb, legend and powerup all open MenuMain's monthly package box, differing only in
		// the ID and end time passed.
		MsgBoxMonthlyPackageExt.OpenSafe(MenuMain.instance.MsgBoxMonthlyPackage,
			Singleton<CashPriceManager>.Instance.SuperbPackageID_ForReview,
			Singleton<CashPriceManager>.Instance.SuperbPackageEndTime_ForReview);
	}

	private void OnClickLegend()
	{
		MsgBoxMonthlyPackageExt.OpenSafe(MenuMain.instance.MsgBoxMonthlyPackage,
			Singleton<CashPriceManager>.Instance.LegendPackageID_ForReview,
			Singleton<CashPriceManager>.Instance.LegendPackageEndTime_ForReview);
	}

	private void OnClickPowerup()
	{
		MsgBoxMonthlyPackageExt.OpenSafe(MenuMain.instance.MsgBoxMonthlyPackage,
			Singleton<CashPriceManager>.Instance.PowerupPackageID_ForReview,
			Singleton<CashPriceManager>.Instance.PowerupPackageEndTime_ForReview);
	}
	#endregion
}
