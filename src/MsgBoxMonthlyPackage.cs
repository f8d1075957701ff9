/*
 * Shows a popup for one of three monthly packages, styled per package, with a live countdown bar.
 * Open waits for the in-app purchase manager to report it is initialized, then ConfirmOpen looks
 * up the package, works out the term length and sets the sprites and item slot. FixedUpdate
 * refreshes the countdown, and a full bar clears the stored monthly package id and closes the
 * popup. OpenSafe either opens an instance that already exists or queues the call and loads the
 * subscene first.
 */
using UnityEngine;

public class MsgBoxMonthlyPackage : MonoBehaviour
{
	public UISprite	m_TopTitleSpr;
	public UISprite	m_TopSubtitleSpr;
	public UISprite m_TopTitleBgSpr;
	public UISprite	m_TitleBgSpr;
	public UISprite m_LegendBoxIcon;
	public UISprite m_RotateEff;
	public UISlider m_RemainTimeProgressBar;
	public UILabel m_RemainTimeLabel;
	
	public TweenPosition m_TwSticker;
	public PackageItem m_Item;
	public PackageItem m_PwUpItem;
	public MsgBoxYNBehaviour m_MsgboxNotice;
	public MsgBox2BtnBehaviour m_MsgBox2Btn_hub;

	public GameObject m_LebiBalanceObj;
	public UILabel m_LebiBalanceValueLabel;

	public PurchaseBottomNoticeBar m_BottomNoticeBar;


	public const int SUPERB_PACK_ID = 10;
	public const int LEGEND_PACK_ID = 11;
	public const int POWERUP_PACK_ID = 15;

	/// <summary>
	/// End of the current term, read by UpdateEndTime each physics step.
	/// </summary>
	private System.DateTime m_EndTime;

	/// <summary>
	/// Length of the package term in seconds, used as the full span of the countdown bar.
	/// </summary>
	public uint MonthlyPackageTermSec { get; private set; }

	public void Open(int packageID, System.DateTime endTime)
	{
		SingletonBehaviour<C2SInAppPurchaseManager>.Instance.CheckInitialized(() =>
		{
			ConfirmOpen(packageID, endTime);
		});
	}

	public static bool IsMonthlyPackage(int packageID)
	{
		return packageID == SUPERB_PACK_ID || packageID == LEGEND_PACK_ID || packageID == POWERUP_PACK_ID;
	}

	/// <summary>
	/// Ignores any id that is not one of the three monthly ids, so the popup is never activated for
	/// other packages.
	/// </summary>
	void ConfirmOpen(int packageID, System.DateTime endTime)
	{
		if (packageID == 0)
		{
			return;
		}

		if(IsMonthlyPackage(packageID) == false)
		{
			return;
		}

		// Both this and MonthlyPackageTermSec must be set before UpdateEndTime runs below, because
		// it reads both.
		m_EndTime = endTime;

		package pkg = SingletonBehaviour<DBManager>.Instance.GetPackage(packageID);
		MonthlyPackageTermSec = Util.GetTermSec(pkg.package_start_day, pkg.package_start_time, pkg.package_end_day, pkg.package_end_time);
		
		gameObject.SetActive(true);
		Singleton<CashPriceManager>.Instance.IsPackagePopupOpened = true;
		
		// 첫 호출에서 무조건 한번 처리
		if (UpdateEndTime())
		{
			return;
		}

		// Playing and then resetting restarts the sticker tween from its beginning on every open.
		m_TwSticker.Play(true);
		m_TwSticker.Reset(); 

		if (packageID == POWERUP_PACK_ID)
		{
			m_Item.gameObject.SetActive(false);
			m_PwUpItem.gameObject.SetActive(true);

			m_TitleBgSpr.spriteName = "results_layerPopupBg_violet";

			m_TopTitleSpr.spriteName = "package_powerup_maintitle";
			m_TopSubtitleSpr.spriteName = "package_powerup_subtitle";
			m_TopTitleBgSpr.spriteName = "package_title_back_violet";

			m_PwUpItem.SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(pkg.package_number1), OnBuy);
		}
		else
		{
			m_Item.gameObject.SetActive(true);
			m_PwUpItem.gameObject.SetActive(false);

			m_TitleBgSpr.spriteName = "results_layerPopupBg";

			// Exactly one of these flags becomes 1, marking the item as the legend or the superb
			// variant.
			int isLegena = 0;
			int isNew = 0;

			if (packageID == LEGEND_PACK_ID)
			{
				m_TopTitleSpr.spriteName = "package_legend_maintitle";
				m_TopSubtitleSpr.spriteName = "package_legend_subtitle";
				m_TopTitleBgSpr.spriteName = "package_title_back";

				m_LegendBoxIcon.gameObject.SetActive(true);
				m_RotateEff.gameObject.SetActive(false);
				isLegena = 1;
			}
			else
			{
				m_TopTitleSpr.spriteName = "package03_maintitle";
				m_TopSubtitleSpr.spriteName = "package03_subtitle";
				m_TopTitleBgSpr.spriteName = "package_title_back";

				m_LegendBoxIcon.gameObject.SetActive(false);
				m_RotateEff.gameObject.SetActive(true);
				isNew = 1;
			}

			m_Item.SetData(Singleton<CashPriceManager>.Instance.GetCashPriceInfo(pkg.package_number1), OnBuy, 0, isLegena, isNew);
		}

		UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);
		// The bottom notice bar is told to show its extra state only when the balance object was
		// left hidden by the call above.
		m_BottomNoticeBar.Refresh(!m_LebiBalanceObj.activeSelf);
	}

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void AppBackButtonClick()
	{
		OnClickCloseBtn();
	}


	/// <summary>
	/// Returns true when the bar's value reaches 1.0, which the code treats as the end of the term.
	/// It then clears CashPriceManager's monthly id, asks the main menu package notice to refresh,
	/// and closes.
	/// </summary>
	bool UpdateEndTime()
	{
		UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, MonthlyPackageTermSec);
		m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_crystal_litre_content_1", "ui_crystal_litre_content_2", "ui_crystal_litre_content_3");

		if (m_RemainTimeProgressBar.sliderValue >= 1.0f)
		{
			Singleton<CashPriceManager>.Instance.MonthlyPackageID = 0;

			if (MenuMain.instance != null)
			{
				MenuMain.instance.PackageNotice.StopAndReqInfo(true);
			}

			OnClickCloseBtn();

			return true;
		}

		return false;
	}

	void FixedUpdate()
	{
		UpdateEndTime();
	}

	public void Close()
	{
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PACKAGE_MONTHLY);
	}

	/// <summary>
	/// Every close path here, whether the button, the back button or the term ending, unloads the
	/// subscene and then opens MsgBoxFP.
	/// </summary>
	void OnClickCloseBtn()
	{
		Close();
		MsgBoxManager.Instance.MsgBoxFP.Open();
	}


	void OnBuy(BasicCash item)
	{
		Util.BuyItem(item.id);
	}
}

public static class MsgBoxMonthlyPackageExt
{
	public static void OpenSafe(this MsgBoxMonthlyPackage msgBox, int packageID, System.DateTime endTime)
	{
		if (msgBox != null)
		{
			msgBox.Open(packageID, endTime);
		}
		else
		{
			// The open request is stored with the captured id and end time before the load starts.
			// The loaded scene then has the values to open itself.
			SubScene_MonthlyPackage.OpenFunc = m =>
			{
				m.Open(packageID, endTime);
			};

			// The subscene is parented under the main menu anchor, so this branch relies on
			// MenuMain.instance existing.
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.PACKAGE_MONTHLY, MenuMain.instance.AnchorTrans);
		}
	}
}
