/*
 * Store list entry for the monthly package. Init first works out the period in seconds from the
 * package table's start and end day and time. If ResetShow then passes, it picks the title,
 * subtitle, background and icon sprites and a name text by package ID, and starts the end-time
 * countdown. Expiry clears the monthly ID and has the main menu notice re-request package info.
 */
using UnityEngine;

public class PackageListItem_Monthly : PackageListItem
{
	public UISprite m_TopTitleSpr;
	public UISprite m_TopSubtitleSpr;
	public UISprite m_TopTitleBgSpr;
	public UISprite m_PackageIcon;
	public UILabel m_NameLabel;

	#region Private Var
	private uint m_PeriodSec = 0;
	#endregion

	public override bool IsShow
	{
		get
		{
			if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 0 ||
				Singleton<CashPriceManager>.Instance.MonthlyPackageRemainCnt <= 0)
				return false;

			// The manager's end time is written into the inherited m_EndTime before UpdateEndTime
			// reads it; a true result hides the entry.
			m_EndTime = Singleton<CashPriceManager>.Instance.MonthlyPackageEndTime;
			return !UpdateEndTime();
		}
	}

	public override void Init(MsgBoxMainStore parent)
	{
		m_Parent = parent;

		package pkg_db = SingletonBehaviour<DBManager>.Instance.GetPackage(Singleton<CashPriceManager>.Instance.MonthlyPackageID);
		// With no table row, m_PeriodSec keeps its earlier value, which is 0 on first use.
		if (pkg_db != null)
		{
			m_PeriodSec = Util.GetTermSec(pkg_db.package_start_day, pkg_db.package_start_time,
				pkg_db.package_end_day, pkg_db.package_end_time);
		}

		if (ResetShow())
		{
			// Only IDs 10, 11 and 15 have art here; any other ID leaves the sprites and label as
			// they were but still starts the countdown.
			if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 10)
			{
				m_TopTitleSpr.spriteName = "package03_maintitle";
				m_TopSubtitleSpr.spriteName = "package03_subtitle";
				m_TopTitleBgSpr.spriteName = "package_title_back";
				m_PackageIcon.spriteName = "package_mainNavi03";
				m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_litre");
			}
			else if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 11)
			{
				m_TopTitleSpr.spriteName = "package_legend_maintitle";
				m_TopSubtitleSpr.spriteName = "package_legend_subtitle";
				m_TopTitleBgSpr.spriteName = "package_title_back";
				m_PackageIcon.spriteName = "package_mainNavi04";
				m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_legend");
			}
			else if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 15)
			{
				m_TopTitleSpr.spriteName = "package_powerup_maintitle";
				m_TopSubtitleSpr.spriteName = "package_powerup_subtitle";
				m_TopTitleBgSpr.spriteName = "package_title_back_violet";
				m_PackageIcon.spriteName = "package_powerup_mainNavi";
				m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_beelzebub");
			}
			StartUpdateEndTime();
		}
	}
	
	public override uint PeriodSec { get { return m_PeriodSec; } }

	protected override void OnEndTime()
	{
		Singleton<CashPriceManager>.Instance.MonthlyPackageID = 0;
		if (MenuMain.instance != null)
			MenuMain.instance.PackageNotice.StopAndReqInfo(true);
	}

	protected override void OnClickViewBtn()
	{
		Singleton<CashPriceManager>.Instance.OpenMonthlyPackagePopup();
	}
}
