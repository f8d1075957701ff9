/*
 * Shows the beginner package notice on the main menu while a package is offered and not yet
 * bought, with a countdown bar to its end time. Refresh decides visibility and restarts the
 * countdown; OnEnable restarts it too, and the routine hides the notice and asks the server again
 * when time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeginnerPackageNoticeBehaviour : MonoBehaviour
{
	#region Inspector Variables

	public UISprite m_PackageIcon;
	public UILabel 	m_TitleLabel;

	public GameObject	m_RemainTimeObj;
	public UISlider 	m_RemainTimeProgressBar;
	public UILabel 		m_RemainTimeLabel;

	#endregion

	private System.DateTime m_EndTime;
	/// <summary>
	/// Package length in seconds; 0 means no countdown is shown or run.
	/// </summary>
	private uint m_TotalSec;


	#region Methods

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private void OnEnable()
	{
		RestartCoroutine();
	}
	
	public void Stop()
	{
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	private void RestartCoroutine()
	{
		StopAllCoroutines();

		// No coroutine starts when there is no period to count.
		if (m_TotalSec > 0)
			StartCoroutine(UpdateEndTimeRoutine());
	}

	public void Refresh()
	{
		int packageID = Singleton<CashPriceManager>.Instance.BeginnerPackageID;

		// Id 0 means no package is on offer.
		if (packageID == 0)
		{
			Stop();
			return;
		}

		Beginner beginnerInfo = SingletonBehaviour<DBManager>.Instance.GetBeginnerPackage(packageID);
		if (beginnerInfo == null || Singleton<CashPriceManager>.Instance.BeginnerPackageBuyState == (byte)BeginnerBuyState.Buy)
		{
			Stop();
			return;
		}

		// Remain Time
		m_TotalSec = (uint)(beginnerInfo.beginner_period*24*3600);
		m_RemainTimeObj.SetActive(m_TotalSec != 0);

		if (m_TotalSec > 0)
		{
			m_EndTime = Singleton<CashPriceManager>.Instance.BeginnerPackageEndTime;

			// Starts only when active, because Unity refuses coroutines on inactive objects; if
			// the object is inactive, SetActive below runs OnEnable, which starts it.
			if (gameObject.activeInHierarchy)
				RestartCoroutine();
		}

		gameObject.SetActive(true);

		m_PackageIcon.spriteName = GetIconSprName(packageID);			// Ex. "step1_package_mainNavi"
		m_TitleLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(GetTitleTxtID(packageID));
	}

	#endregion

	#region Methods (Coroutine)

	private IEnumerator UpdateEndTimeRoutine()
	{
		while (true)
		{
			UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, m_TotalSec);
			m_RemainTimeLabel.text = UIUtil.ConvertToRemainTimeBuff(m_EndTime - System.DateTime.Now);

			// A full bar counts as expired: the notice hides, and fresh package info is requested.
			if (m_RemainTimeProgressBar.sliderValue >= 1f)
			{
				// 잔여시간 끝 -> Item Reset <-> if BuyState == Buy 시엔 Package UI 숨김
				Stop(); 
				SingletonBehaviour<NetworkManager>.Instance.ReqBeginnerPackageInfo();
				yield break;
			}

			yield return new WaitForFixedUpdate();
		}
	}

	#endregion

	public static string GetIconSprName(int packageID)
	{
		return string.Format("step{0}_package_mainNavi", packageID);
	}

	public static string GetTitleTxtID(int packageID)
	{
		switch (packageID)
		{
		case 1:
			return "ui_crystal_Beginner_package_content1";
		case 2:
			return "ui_crystal_middle_package_content1";
		case 3:
			return "ui_crystal_high_package_content1";
		}

		return null;
	}
}
