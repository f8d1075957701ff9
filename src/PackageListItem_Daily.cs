/*
 * Store list entry for the daily package, shown while an ID is set, purchases remain and
 * UpdateEndTime does not return true; it uses the daily title as its name and counts against a
 * one-day period.
 */
using UnityEngine;

public class PackageListItem_Daily : PackageListItem
{
	public UILabel m_NameLabel;

	public override bool IsShow
	{
		get
		{
			if (Singleton<CashPriceManager>.Instance.DailyPackageID == 0 ||
				Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt <= 0)
				return false;

			m_EndTime = Singleton<CashPriceManager>.Instance.DailyPackageEndTime;
			return !UpdateEndTime();
		}
	}

	public override void Init(MsgBoxMainStore parent)
	{
		m_Parent = parent;

		if (ResetShow())
		{
			m_NameLabel.text = MsgBoxDailyPackage.GetDailyPackageTitle(Singleton<CashPriceManager>.Instance.DailyPackageID);
			StartUpdateEndTime();
		}
	}

	/// <summary>
	/// 24 * 3600 = 86400 seconds.
	/// </summary>
	public override uint PeriodSec { get { return 24 * 3600; } }

	protected override void OnEndTime()
	{
		// Zeroing the ID hides this entry on the next IsShow check, before the banner is stopped
		// and info is re-requested.
		Singleton<CashPriceManager>.Instance.DailyPackageID = 0;
		if (MenuMain.instance != null)
			MenuMain.instance.PackageNotice.StopAndReqInfo(true);
		
	}

	protected override void OnClickViewBtn()
	{
		Singleton<CashPriceManager>.Instance.OpenDailyPackagePopup();
	}
}
