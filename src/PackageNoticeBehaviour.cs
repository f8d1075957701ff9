/*
 * Main menu banner that rotates through the cash packages on offer. Refresh rebuilds two parallel
 * lists in a fixed order (one-year, release, beginner, monthly, daily, bonus) holding one scale
 * tween and one popup opener per pack, so an index means the same pack in both. A random pack is
 * shown first. With two or more packs, PerformRoutine plays the current tween forward and its
 * finish calls SwitchPack. SwitchPack plays the next pack in reverse, and that finish calls
 * StartPerform again, closing the loop.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PackageNoticeBehaviour : MonoBehaviour
{
	#region Editable Var
	public GameObject m_RotateEffObj;
	public TweenScale m_Tw1YearPack;
	public TweenScale m_TwReleasePack;
	public TweenScale m_TwBeginnerPack;
	public TweenScale m_TwMonthlyPack;
	public TweenScale m_TwDailyPack;
	public TweenScale m_TwBonusPack;

	public UISprite m_ReleaseIcon;
	public UILabel m_ReleaseLabel;

	public BeginnerPackageNoticeBehaviour m_BeginnerPackageNotice;

	public UISprite m_MonthlyIcon;
	public UILabel m_MonthlyLabel;

	public UILabel m_DailyLabel;

	public GameObject m_IndexObj;
	public UIGrid m_IndexGrid;
	public GameObject[] m_IndexSpots;
	public Transform m_IndexOnTrs;

	public PackageNoticeForReviewBehaviour m_PackageNoticeForReview;
	#endregion

	/// <summary>
	/// Set by StopAndReqInfo(true) while the server requests are pending; cleared at the start of
	/// Refresh.
	/// </summary>
	public bool IsWaitingPackageInfo { get; private set; }

	#region Private Var
	/// <summary>
	/// m_NextPack stays null when only one pack qualifies, which is how OnEnable knows not to
	/// restart the rotation.
	/// </summary>
	TweenScale m_CurPack;
	TweenScale m_NextPack;

	List<TweenScale> m_Packs = new List<TweenScale>();
	List<Action> m_OnClickPackFuncs = new List<Action>();

	/// <summary>
	/// Index of m_CurPack in m_Packs, and of its click action in m_OnClickPackFuncs.
	/// </summary>
	int m_CurIdx;
	#endregion

	public void Refresh()
	{
		IsWaitingPackageInfo = false;

		// Stop also deactivates this object, so it has to be turned back on below.
		Stop();

		m_Packs.Clear();
		m_OnClickPackFuncs.Clear();

		m_CurIdx = 0;

		gameObject.SetActive(true);

		// A pack is added only when its ID is nonzero, purchases remain and the current time is
		// not past its end time.
		if (Singleton<CashPriceManager>.Instance.OneYearPackageID != 0 &&
			Singleton<CashPriceManager>.Instance.OneYearPackageRemainCnt > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.OneYearPackageEndTime))
		{
			m_Packs.Add(m_Tw1YearPack);
			m_OnClickPackFuncs.Add(Singleton<CashPriceManager>.Instance.Open1YearPackagePopup);
		}

		if (Singleton<CashPriceManager>.Instance.ReleasePackageID != 0 &&
			Singleton<CashPriceManager>.Instance.ReleasePackageRemainCnt > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.ReleasePackageEndTime))
		{
			if (Singleton<CashPriceManager>.Instance.ReleasePackageID == 101)
			{
				m_ReleaseIcon.spriteName = "package_release1_mainNavi";
				m_ReleaseLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_launch_1");
			}
			else
			{
				m_ReleaseIcon.spriteName = "package_release2_mainNavi";
				m_ReleaseLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_launch_2");
			}
			m_Packs.Add(m_TwReleasePack);
			m_OnClickPackFuncs.Add(Singleton<CashPriceManager>.Instance.OpenReleasePackagePopup);
		}

		// The beginner notice decides its own visibility; if it turned itself on, it is hidden
		// again and the beginner tween joins the rotation instead.
		m_BeginnerPackageNotice.Refresh();
		if (m_BeginnerPackageNotice.gameObject.activeSelf)
		{
			m_BeginnerPackageNotice.gameObject.SetActive(false);
			m_Packs.Add(m_TwBeginnerPack);
			m_OnClickPackFuncs.Add(Singleton<CashPriceManager>.Instance.OpenBeginnerPackagePopup);
		}

		if (Singleton<CashPriceManager>.Instance.MonthlyPackageID != 0 &&
			Singleton<CashPriceManager>.Instance.MonthlyPackageRemainCnt > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.MonthlyPackageEndTime))
		{
			if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 10)
			{
				m_MonthlyIcon.spriteName = "package_mainNavi03";
				m_MonthlyLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_litre");
			}
			else if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 11)
			{
				m_MonthlyIcon.spriteName = "package_mainNavi04";
				m_MonthlyLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_legend");
			}
			else if (Singleton<CashPriceManager>.Instance.MonthlyPackageID == 15)
			{
				m_MonthlyIcon.spriteName = "package_powerup_mainNavi";
				m_MonthlyLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_icon_beelzebub");
			}
			m_Packs.Add(m_TwMonthlyPack);
			m_OnClickPackFuncs.Add(Singleton<CashPriceManager>.Instance.OpenMonthlyPackagePopup);
		}

		if (Singleton<CashPriceManager>.Instance.DailyPackageID != 0 &&
			Singleton<CashPriceManager>.Instance.DailyPackageRemainCnt > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.DailyPackageEndTime))
		{
			m_DailyLabel.text = MsgBoxDailyPackage.GetDailyPackageTitle(Singleton<CashPriceManager>.Instance.DailyPackageID);
			m_Packs.Add(m_TwDailyPack);
			m_OnClickPackFuncs.Add(Singleton<CashPriceManager>.Instance.OpenDailyPackagePopup);
		}

		if (Singleton<CashPriceManager>.Instance.BonusPackageID != 0 &&
			Singleton<CashPriceManager>.Instance.BonusPackageRemainCnt > 0 &&
			(System.DateTime.Now <= Singleton<CashPriceManager>.Instance.BonusPackageEndTime))
		{
			m_Packs.Add(m_TwBonusPack);
			m_OnClickPackFuncs.Add(Singleton<CashPriceManager>.Instance.OpenBonusPackagePopup);
		}

		int packCnt = m_Packs.Count;
		// With no qualifying pack the else branch calls Stop, which hides the banner.
		if (0 < packCnt)
		{
			ResetIndex();

			// Seeding with the current millisecond varies the first pack; with 4 packs, Range(0,
			// 4) yields 0 to 3.
			UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
			SetIndex(UnityEngine.Random.Range(0, packCnt));

			m_CurPack = m_Packs[m_CurIdx];

			m_RotateEffObj.SetActive(true);

			m_CurPack.scale = m_CurPack.from;
			m_CurPack.gameObject.SetActive(true);

			if (1 < packCnt)
			{
				SetNextPack();
				StartPerform();
			}
		}
		else
			Stop();
	}

	/// <summary>
	/// Resumes after reactivation: OnDisable hid the current pack through StopTw, so it is shown
	/// again here.
	/// </summary>
	void OnEnable()
	{
		if (m_CurPack != null)
		{
			m_CurPack.gameObject.SetActive(true);
			if (m_NextPack != null)
				StartPerform();
		}
	}

	void OnDisable()
	{
		CancelInvoke();
		StopAllCoroutines();

		if (m_CurPack != null)
			StopTw(m_CurPack);
	}

	private void SetIndex(int idx)
	{
		// Wraps past the end to 0, e.g. with 3 packs SetIndex(3) selects 0; m_IndexSpots must have
		// at least as many spots as there are packs.
		if (m_Packs.Count <= idx)
			idx = 0;

		m_CurIdx = idx;

		m_IndexOnTrs.parent = m_IndexSpots[idx].transform;
		m_IndexOnTrs.localPosition = Vector3.zero;
	}

	private void ResetIndex()
	{
		int packCnt = m_Packs.Count;
		// Index dots appear only for two or more packs; spots beyond the pack count are hidden
		// before the grid is centred.
		if (packCnt <= 1)
		{
			m_IndexObj.SetActive(false);
			return;
		}
		m_IndexObj.SetActive(true);

		for (int i = 0; i < m_IndexSpots.Length; i++)
		{
			m_IndexSpots[i].SetActive(i < packCnt);
		}
		m_IndexGrid.SetPosCenter();
	}

	public void Stop()
	{ 
		CancelInvoke();
		StopAllCoroutines();

		StopTw(m_Tw1YearPack);
		StopTw(m_TwReleasePack);

		m_BeginnerPackageNotice.Stop();
		StopTw(m_TwBeginnerPack);

		StopTw(m_TwMonthlyPack);
		StopTw(m_TwDailyPack);
		StopTw(m_TwBonusPack);

		m_CurPack = null;
		m_NextPack = null;

		m_Packs.Clear();
		m_OnClickPackFuncs.Clear();

		m_CurIdx = 0;

		m_RotateEffObj.SetActive(false);
		m_IndexObj.SetActive(false);

		gameObject.SetActive(false);
	}

	private void StopTw(TweenScale tw)
	{
		// Clearing onFinished stops a halted tween from later calling SwitchPack or StartPerform.
		tw.onFinished = null;
		tw.scale = tw.from;
		tw.enabled = false;
		tw.gameObject.SetActive(false);
	}

	/// <summary>
	/// True: asks the server for beginner and default package info and marks IsWaitingPackageInfo.
	/// False: rebuilds the banner after a 0.1 second Invoke.
	/// </summary>
	public void StopAndReqInfo(bool bCompleteCoolTm)
	{
		Stop();
		if (bCompleteCoolTm)
		{
			IsWaitingPackageInfo = true;
			SingletonBehaviour<NetworkManager>.Instance.ReqBeginnerPackageInfo();
			CS_DefaultPackage defaultPkg = new CS_DefaultPackage();
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(defaultPkg, false);
		}
		else
		{
			Invoke("Refresh", 0.1f);
		}
	}

	private void SetNextPack()
	{ 
		int packCnt = m_Packs.Count;
		if (1 < packCnt)
		{
			// The next index wraps, e.g. with 3 packs and m_CurIdx 2 the next pack is 0.
			int nextIdx = (m_CurIdx + 1 < packCnt) ? (m_CurIdx + 1) : 0;
			m_NextPack = m_Packs[nextIdx];

			// Starting at the to scale lets the reverse play in SwitchPack run from to back to
			// from.
			m_NextPack.scale = m_NextPack.to;
		}
	}

	private void SwitchPack(UITweener tween = null)
	{
		m_CurPack.onFinished = null;
		m_CurPack.enabled = false;
		m_CurPack.gameObject.SetActive(false);

		m_NextPack.gameObject.SetActive(true);

		m_NextPack.onFinished = StartPerform;
		m_NextPack.Play(false);
		m_NextPack.Reset();

		// The index moves on before m_CurPack is replaced, because SetNextPack reads m_CurIdx;
		// e.g. with 3 packs at 0, pack 1 is shown and pack 2 becomes next.
		SetIndex(m_CurIdx + 1);

		m_CurPack = m_NextPack;
		SetNextPack();
	}

	private void StartPerform(UITweener tween = null)
	{
		StartCoroutine(PerformRoutine());
	}

	private IEnumerator PerformRoutine()
	{ 
		// Each pack stays on screen for 3.5 seconds before its forward play starts the switch.
		yield return new WaitForSeconds(3.5f);

		m_CurPack.onFinished = SwitchPack;
		m_CurPack.Play(true);
		m_CurPack.Reset();
	}

	#region UI Event
	private void OnClickBtn()
	{
		if (m_CurPack != null && MenuMain.instance != null)
		{
			// m_CurIdx selects the action that Refresh added together with the current pack.
			Action action = m_OnClickPackFuncs[m_CurIdx];
			if (action != null)
				action();
		}
	}
	#endregion
}
