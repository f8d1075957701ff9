/*
 * Store list entry for the beginner package. Visibility depends on the cash price manager's
 * beginner package ID and buy state. Init fills the title, icon and name from the beginner
 * database row found by that ID, using the row's Key. When the row gives a nonzero period, Init
 * shows the remaining-time object and starts the inherited end-time update, which is polled once
 * per fixed update. Reaching the end requests fresh beginner package info.
 */
using UnityEngine;
using System.Collections;

public class PackageListItem_Beginner : PackageListItem
{
	public UISprite m_TopSpr;
	public UISprite m_TopBgSpr;
	public UISprite m_PackageIcon;
	public UILabel m_NameLabel;

	public override bool IsShow
	{
		get
		{
			// Hidden when no beginner package is assigned (ID 0) or when the buy state equals 3.
			if (Singleton<CashPriceManager>.Instance.BeginnerPackageID == 0 ||
				Singleton<CashPriceManager>.Instance.BeginnerPackageBuyState == 3)
				return false;

			return true;
		}
	}

	#region Private Var
	private uint m_PeriodSec = 0;
	#endregion

	public override void Init(MsgBoxMainStore parent)
	{
		m_Parent = parent;

		if (ResetShow() == false)
			return;

		Beginner beginner_pack = SingletonBehaviour<DBManager>.Instance.GetBeginnerPackage(Singleton<CashPriceManager>.Instance.BeginnerPackageID);
		// A missing database row hides the entry even after ResetShow has passed.
		if (beginner_pack == null)
		{
			gameObject.SetActive(false);
			return;
		}

		m_TopSpr.spriteName = MsgBoxBeginnerPackage.GetTitleTxtSprName(beginner_pack.Key);
		m_TopBgSpr.spriteName = MsgBoxBeginnerPackage.GetTitleTxtBgSprName(beginner_pack.Key);
		m_PackageIcon.spriteName = BeginnerPackageNoticeBehaviour.GetIconSprName(beginner_pack.Key);
		m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(BeginnerPackageNoticeBehaviour.GetTitleTxtID(beginner_pack.Key));

		// Days become seconds, e.g. a period of 7 gives 7 * 86400 = 604800; a period of 0 leaves
		// the countdown off.
		m_PeriodSec = (uint)(beginner_pack.beginner_period * 24 * 3600);
		m_RemainTimeObj.SetActive(m_PeriodSec > 0);
		if (m_PeriodSec > 0)
		{
			m_EndTime = Singleton<CashPriceManager>.Instance.BeginnerPackageEndTime;
			StartUpdateEndTime();
		}
	}

	public override uint PeriodSec { get { return m_PeriodSec; } }

	protected override IEnumerator UpdateEndTimeRoutine()
	{
		// Checks once per physics step and stops once UpdateEndTime returns true.
		for (; ; )
		{
			yield return new WaitForFixedUpdate();

			if (UpdateEndTime())
				break;
		}
	}

	protected override void OnEndTime()
	{
		SingletonBehaviour<NetworkManager>.Instance.ReqBeginnerPackageInfo();
	}

	protected override void OnClickViewBtn()
	{
		Singleton<CashPriceManager>.Instance.OpenBeginnerPackagePopup();
	}
}
