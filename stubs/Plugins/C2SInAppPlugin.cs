// Stands in for the native in-app billing module behind DRATADEXInAppPluginInterface (what
// C2SInAppPurchaseManager drives). There is no store account here and it takes no payment:
// targeting picks Google Play, the store lists no products, every purchase answers BUY_FAILED
// (unpaid, a frame later), nothing is restored, the balance is 0 and a licence check always refuses. Only a
// test's own call of Callback.BUY_SUCCESS can make a purchase succeed.
public class C2SInAppPlugin : DRATADEXInAppPluginInterface
{
	/// <summary>
	/// Where the store's answers go, as set by setCallback.
	/// </summary>
	public IInAppCallback Callback { get; private set; }

	public override void createPlugin()
	{
	}

	public override void setCallback(IInAppCallback IinAppCallback)
	{
		Callback = IinAppCallback;
	}

	public override int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify)
	{
		Callback.GET_ITEM_LIST(null, 0, null, null, new ItemList[0]);
		return 0;
	}

	public override void iapUninitialize()
	{
	}

	public override void iapStoreStart()
	{
	}

	public override void iapStoreEnd()
	{
	}

	public override void iapRestoreItem(string uid)
	{
	}

	// As the store's own screen does, it answers on a later frame.
	public override void iapBuyItem(string pid, int quantity, string uid, string additionalInfo)
	{
		StartCoroutine(Unpaid(pid, quantity, uid, additionalInfo));
	}

	System.Collections.IEnumerator Unpaid(string pid, int quantity, string uid, string additionalInfo)
	{
		yield return null;
		ErrorStateValue error = new ErrorStateValue();
		error.errorMsg = "unpaid: this store takes no payment";
		Callback.BUY_FAILED(pid, quantity, uid, additionalInfo, error);
	}

	public override void iapUseTestServer()
	{
	}

	public override void iapBuyFinish()
	{
	}

	public override int iapRequestBalance(string uid)
	{
		return 0;
	}

	public override void iapAuthorizeLicense(ILicenseCallback licenseCallback)
	{
		licenseCallback.AUTHORIZE_LICENSE_FAILED("no licence");
	}

	public override void iapSelectTarget(ISelectTargetCallback selectTargetCallback)
	{
		selectTargetCallback.TARGETING_SUCCESS(GooglePlayBilling);
	}

	public override void setLogged(bool b)
	{
	}

	public override void onActivityResumed()
	{
	}

	public override void onActivityPaused()
	{
	}

	public override string getVersion()
	{
		return "stand-in";
	}
}
