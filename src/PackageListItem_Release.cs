/*
 * Store list entry for the release package. Its period comes from the package table, and its
 * visuals are chosen by release ID. The countdown starts only when ResetShow passes. Expiry clears
 * the release ID and has the main menu notice request fresh info.
 */
using UnityEngine;

public class PackageListItem_Release : PackageListItem
{
	public UISprite m_TopTitleSpr;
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
			if (Singleton<CashPriceManager>.Instance.ReleasePackageID == 0 ||
				Singleton<CashPriceManager>.Instance.ReleasePackageRemainCnt <= 0)
				return false;

			m_EndTime = Singleton<CashPriceManager>.Instance.ReleasePackageEndTime;
			return !UpdateEndTime();
		}
	}

	public override void Init(MsgBoxMainStore parent)
	{
		m_Parent = parent;

		package pkg_db = SingletonBehaviour<DBManager>.Instance.GetPackage(Singleton<CashPriceManager>.Instance.ReleasePackageID);
		// A missing row leaves m_PeriodSec unchanged, which is 0 until a row is found.
		if (pkg_db != null)
		{
			m_PeriodSec = Util.GetTermSec(pkg_db.package_start_day, pkg_db.package_start_time,
				pkg_db.package_end_day, pkg_db.package_end_time);
		}
		if (ResetShow())
		{
			// ID 101 gets the first set of art and every other nonzero ID gets the second,
			// matching the same choice in PackageNoticeBehaviour.Refresh.
			if (Singleton<CashPriceManager>.Instance.ReleasePackageID == 101)
			{
				m_TopTitleSpr.spriteName = "package_release_title01";
				m_TopTitleBgSpr.spriteName = "package_title_back";
				m_PackageIcon.spriteName = "package_release1_mainNavi";
				m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_launch_1");
			}
			else
			{
				m_TopTitleSpr.spriteName = "package_release_title02";
				m_TopTitleBgSpr.spriteName = "package_title_back_violet";
				m_PackageIcon.spriteName = "package_release2_mainNavi";
				m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_launch_2");
			}
			StartUpdateEndTime();
		}
	}

	public override uint PeriodSec { get { return m_PeriodSec; } }

	protected override void OnEndTime()
	{
		// With the ID at 0, IsShow returns false at its first check from then on.
		Singleton<CashPriceManager>.Instance.ReleasePackageID = 0;
		if (MenuMain.instance != null)
			MenuMain.instance.PackageNotice.StopAndReqInfo(true);
	}

	protected override void OnClickViewBtn()
	{
		Singleton<CashPriceManager>.Instance.OpenReleasePackagePopup();
	}
}
