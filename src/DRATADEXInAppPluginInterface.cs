/*
 * Abstract Unity component that declares the billing API a platform subclass implements. It also
 * holds integer constants for store targets and for per-store field indexes. In the shown
 * subclass, createPlugin must run before any other member, since it creates the native object the
 * others call into. setCallback must be called before purchase results arrive.
 */
using UnityEngine;

public abstract class DRATADEXInAppPluginInterface : MonoBehaviour
{
	// IN-App 결제를 지원하는 마켓 target
	public const int TstoreBilling = 2;
	public const int ollehMarketBilling = 3;
	public const int OZstoreBilling = 4;
	public const int ThirdPartyBilling = 5;
	public const int qiipBilling = 6;
	public const int HamiBilling = 7;
	public const int LebiBilling = 8;
	public const int PlasmaBilling = 9;
	public const int AmazonBilling = 10;
	public const int KDDIBilling = 11;
	public const int MMBilling = 12;
	public const int MBizBilling = 13;
	/// <summary>
	/// 14 is skipped; the target values run from 2 to 13, then 15.
	/// </summary>
	public const int GooglePlayBilling = 15;

	// 공통
	public const int MARKET_NUMBER = 0;
	public const int MARKET_NAME = 1;
	public const int GOOGLEINAPP_RECEIPT = 2;
	public const int GOOGLEINAPP_SIGNATURE = 3;

	// TSTORE 필수
	public const int TSTORE_TRANSACTION = 4;	

	// OLLEHMARKET 필수
	public const int OLLEHMARKET_TRANSACTIONID = 6;
	public const int OLLEHMARKET_DATELOCAL = 7;

	// OZSTORE 필수
	public const int OZSTORE_DATELOCAL = 8;
	public const int OZSTORE_UKEY = 37;
	public const int OZSTORE_TXID = 38;

	//ThirdParty 필수
	public const int THIRDPARTY_ORDERKEY = 9;
	/// <summary>
	/// Shares index 9 with THIRDPARTY_ORDERKEY, so both names select the same field.
	/// </summary>
	public const int THIRDPARTY_ADDITIONALINFO = 9;

	//Qiip 필수
	public const int QIIP_DATELOCAL = 10;

	//Hami 필수
	public const int HAMI_DATELOCAL = 11;

	//Lebi 필수
	public const int LEBI_BILLINGNUM = 12;

	//Plasma 필수
	public const int PLASMA_PAYMENTID = 13;
	public const int PLASMA_PURCHASEID = 14;
	public const int PLASMA_ITEMID = 15;
	public const int PLASMA_VERIFYURL = 16;
	public const int PLASMA_PARAM1 = 17;
	public const int PLASMA_PARAM2 = 18;
	public const int PLASMA_PARAM3 = 19;
	public const int PLASMA_PURCHASEDATE = 20;

	// Amazon 필수
	public const int AMAZON_PRODUCTID = 21;
	public const int AMAZON_USERID = 22;
	public const int AMAZON_PURCHASETOKEN = 23;
	/// <summary>
	/// Shares index 23 with AMAZON_PURCHASETOKEN.
	/// </summary>
	public const int AMAZON_RECEIPTID = 23;
	public const int AMAZON_REQUESTID = 24;

	/// <summary>
	/// Placed at 40. Indexes 5, 31 to 34 and 39 are not assigned in this list.
	/// </summary>
	public const int AMAZON_MARKETPLACE = 40;
	
	// KDDI 필수
	public const int KDDI_TRANSACTION = 25;
	public const int KDDI_SIGNATURE = 26;

	// MM 필수
	public const int MM_ORDERID = 27;
	public const int MM_PURCHASEDATE = 28;
	
	// MBIZ 필수
	public const int MBIZ_EMONEY = 29;
	public const int MBIZ_PURCHASEDATE = 30;

	public const int GOOGLEPLAY_RECEIPT = 35;
	public const int GOOGLEPLAY_SIGNATURE = 36;
	
	/// <summary>
	/// One more than the highest index, 40, so an array of this length covers all of them.
	/// </summary>
	public const int MAX_SUCCESS_STATE_VALUE = 41;

	public abstract void createPlugin();

	public abstract void setCallback(IInAppCallback IinAppCallback);

	public abstract int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify);

	public abstract void iapUninitialize();

	public abstract void iapStoreStart();

	public abstract void iapStoreEnd();

	public abstract void iapRestoreItem(string uid);

	public abstract void iapBuyItem(string pid, int quantity, string uid, string additionalInfo);
	
	public abstract void iapUseTestServer();

	public abstract void iapBuyFinish();
		
	public abstract int iapRequestBalance(string uid);

	/// <summary>
	/// Takes its own callback, which the subclass keeps in a static field separate from
	/// setCallback's.
	/// </summary>
	public abstract void iapAuthorizeLicense(ILicenseCallback licenseCallback);

	public abstract void iapSelectTarget(ISelectTargetCallback selectTargetCallback);

	public abstract void setLogged(bool b);

	/// <summary>
	/// The shown subclass forwards both to the native object by name.
	/// </summary>
	public abstract void onActivityResumed();
	public abstract void onActivityPaused();

	public abstract string getVersion();
}
