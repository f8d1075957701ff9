/*
 * Store list entry for the bonus package, with a fixed 30-day period. It is shown while a bonus ID
 * is set, purchases remain and UpdateEndTime does not return true.
 */
using UnityEngine;

public class PackageListItem_Bonus : PackageListItem
{
	public override bool IsShow
	{
		get
		{
			if (Singleton<CashPriceManager>.Instance.BonusPackageID == 0 ||
				Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt <= 0)
				return false;

			m_EndTime = Singleton<CashPriceManager>.Instance.BonusPackageEndTime;
			return !UpdateEndTime();
		}
	}

	public override void Init(MsgBoxMainStore parent)
	{
		m_Parent = parent;

		if (ResetShow())
			StartUpdateEndTime();
	}

	public override uint PeriodSec { get { return 30 * 24 * 3600; } }

	protected override void OnEndTime()
	{
		// Once the ID is 0, IsShow returns false at its first check, and the main menu notice
		// stops and re-requests package info.
		Singleton<CashPriceManager>.Instance.BonusPackageID = 0;
		if (MenuMain.instance != null)
			MenuMain.instance.PackageNotice.StopAndReqInfo(true);
	}

	protected override void OnClickViewBtn()
	{
		Singleton<CashPriceManager>.Instance.OpenBonusPackagePopup();
	}
}
