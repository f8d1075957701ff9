/*
 * Store list entry for the one-year package, shown while its ID is set, purchases remain and
 * UpdateEndTime does not return true; expiry zeroes the ID and has the main menu notice request
 * fresh info.
 */
using UnityEngine;
using System;

public class PackageListItem_Special : PackageListItem
{
	public override bool IsShow
	{
		get
		{
			if (Singleton<CashPriceManager>.Instance.OneYearPackageID == 0 ||
				Singleton<CashPriceManager>.Instance.OneYearPackageRemainCnt <= 0)
				return false;

			m_EndTime = Singleton<CashPriceManager>.Instance.OneYearPackageEndTime;
			return !UpdateEndTime();
		}
	}

	#region Private Var
	private uint m_PeriodSec = 0;
	#endregion

	public override void Init(MsgBoxMainStore parent)
	{
		m_Parent = parent;

		package pkg_db = SingletonBehaviour<DBManager>.Instance.GetPackage(Singleton<CashPriceManager>.Instance.OneYearPackageID);
		if (pkg_db != null)
		{
			// The period is the span between the table's start and end date-times, passed to
			// Util.GetDateTime as strings; for example, a start and end one day apart give 86400
			// seconds.
			System.DateTime sTm = Util.GetDateTime(pkg_db.package_start.ToString(), pkg_db.package_start_time);
			System.DateTime eTm = Util.GetDateTime(pkg_db.package_end.ToString(), pkg_db.package_end_time);
			m_PeriodSec = (uint)(eTm - sTm).TotalSeconds;
		}

		if (ResetShow())
			StartUpdateEndTime();
	}

	public override uint PeriodSec { get { return m_PeriodSec; } }

	protected override void OnEndTime()
	{
		Singleton<CashPriceManager>.Instance.OneYearPackageID = 0;
		if (MenuMain.instance != null)
			MenuMain.instance.PackageNotice.StopAndReqInfo(true);
		
	}

	protected override void OnClickViewBtn()
	{
		Singleton<CashPriceManager>.Instance.Open1YearPackagePopup();
	}
}
