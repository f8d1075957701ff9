/*
 * Shows the purchase popup for one package, once the in-app purchase system reports ready. It sets
 * the localized price, the price pivot and position for each language, the background texture and
 * the jelly balance. The purchase button buys through the in-app manager, first offering guests a
 * choice to bind their account.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxPurchasePackage : MonoBehaviour
{
	//const
	private const string EVENT_POPUP = "EVENT_premium_popup";

	// ◇ Obj values
	public Transform[] m_PricePos = new Transform[7];
	public UITexture m_TexBg = null;
	
	// ◇ UI
	public UILabel m_PackagePrice = null;
	public GameObject m_LebiBalanceObj = null;
	public UILabel m_LebiBalanceValueLabel = null;

	/// <summary>
	/// Guards the one-time lookup of `m_BaseID`.
	/// </summary>
	private bool m_IsInit = false;
	/// <summary>
	/// Id of the last normal crystal item; package ids minus this value give the number used in the
	/// background texture name.
	/// </summary>
	private int m_BaseID = 0;
	private int m_PackageID;
	
	void Init()
	{
		if(m_IsInit == false)
		{
			List<crystal> cashNormalItems = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashNormalItems();
			// Uses the final entry of the normal crystal list as the base.
			m_BaseID = cashNormalItems[cashNormalItems.Count-1].crystal_id;
			m_IsInit = true;
		}
	}

	/// <summary>
	/// The popup opens only from the callback, so nothing is shown until the in-app manager's
	/// initialization check completes.
	/// </summary>
	public void Open(int packageID)
	{
		//◆ 인앱 체크
		C2SInAppPurchaseManager.Instance.CheckInitialized(() =>
		{
			ConfirmOpen(packageID);
		});
	}
	
	private void ConfirmOpen(int packageID)
	{
		Init();

		// An id of 0 leaves the popup closed and `m_PackageID` unchanged.
		if(packageID == 0)
			return;
		
		m_PackageID = packageID;

		// ◇ m_PackagePrice
		m_PackagePrice.gameObject.SetActive(false);	// ◇ UIUtil.GetPriceText() 함수가 변경된 후 호출됨.
		m_PackagePrice.gameObject.SetActive(true);
		m_PackagePrice.text = UIUtil.GetPriceText(m_PackageID);

		// 가격 기준점 변경
		switch(Singleton<OptionManager>.Instance.Language)
		{
			case(eLanguage.ko):		m_PackagePrice.pivot = UIWidget.Pivot.Right;	break;
			case(eLanguage.en):
			case(eLanguage.fr):
			case(eLanguage.de):		m_PackagePrice.pivot = UIWidget.Pivot.Left;	break;
			case(eLanguage.ja):
			case(eLanguage.zh_CN):	
			case(eLanguage.zh_TW):	m_PackagePrice.pivot = UIWidget.Pivot.Right;	break;
		}
		// Indexed by the language enum's integer value, so every language value must have a slot
		// in `m_PricePos`.
		m_PackagePrice.transform.localPosition = m_PricePos[(int)Singleton<OptionManager>.Instance.Language].localPosition;

		// ◇ TexBg
		m_TexBg.enabled = false;
		// Hides the texture until the asset bundle load replaces it, so the old package's image is
		// not seen.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexBg.gameObject, GetPackageTextureName(packageID - this.m_BaseID), typeof(UITexture), eASSETSHADER.NONE);

		// ◇ 레비  Balance
		UIUtil.SetLebiBalance(m_LebiBalanceObj, m_LebiBalanceValueLabel);

		gameObject.SetActive(true);
		
		// Marks in the price manager that the package popup is open.
		Singleton<CashPriceManager>.Instance.IsPackagePopupOpened = true;
	}
	
	string GetPackageTextureName(int ID)
	{
		// atlas 변경에 따른 Sprite 이름 처리
		string name = string.Format("{0}{1:d2}", EVENT_POPUP, ID);
		// With a base of 20 and package 23, the offset is 3 and the name becomes
		// `EVENT_premium_popup03` before localization.
		return UIUtil.ConvertToLocalizeSpriteName(name, true);
	}

	//@ Close
	void OnClickCloseBtn()
	{
		Close();
		// 패키지 팝업 닫을 때 풀 프로필 팝업을 체크
		MsgBoxManager.Instance.MsgBoxFP.Open();
	}

	//@구매 버튼 클릭
	void OnClickPurchaseBtn()
	{
		// The product id comes from the purchase table entry for the package opened last.
		string pid = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(m_PackageID).product_id;
		Debug.Log(string.Format("package PID - {0}", pid));

		// Guest 유저면 팝업을 표시
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
		{
			// Guests can still buy through the first callback or start account binding through the
			// second.
			MsgBoxManager.Instance.MsgBox2Btn_hub.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
			SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
			SingletonBehaviour<DBManager>.Instance.GetText("login_guest_continue_play"),
			SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
			() => { SingletonBehaviour<C2SInAppPurchaseManager>.Instance.BuyItem(pid); }, 
			() => { SingletonBehaviour<NetworkManager>.Instance.HubGuestBind(); },
			null);
		}
		else
		{
			#region
			// 모바일 구매
			SingletonBehaviour<C2SInAppPurchaseManager>.Instance.BuyItem(pid);
			#endregion
		}

		// Runs right after the purchase or the guest popup starts, without waiting for a result.
		Close();
	}
	
	private void Close()
	{

	}
}
