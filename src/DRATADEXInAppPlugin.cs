/*
 * Bridges Unity C# to a native Android billing object. createPlugin builds that object from the
 * current activity and this GameObject's name, and each public method forwards to it by method
 * name. Results come back through the private single-string methods. The set* methods stage pid,
 * quantity, uid, additional info and a tab-separated state string in static fields. sendCallback
 * then picks the IInAppCallback method by state name, parses the string and clears the fields.
 * License and targeting results go straight to their own callbacks.
 */
using System;
using UnityEngine;


public class DRATADEXInAppPlugin : DRATADEXInAppPluginInterface
{
	/// <summary>
	/// Static, so all instances share it. sendCallback calls it directly, so setCallback must run
	/// before any purchase result arrives.
	/// </summary>
	private static IInAppCallback Icb;

	private static ILicenseCallback Ilicensecb;

	private static ISelectTargetCallback Itargetcb;

	private static ItemList[] itemList;

	private static ErrorStateValue errorStateValue;

	private AndroidJavaObject exClass;

	private static string pid;

	private static int quantity;

	private static string uid;

	private static string additionalInfo;

	/// <summary>
	/// Holds the staged string, then whatever sendCallback parses from it: an ItemList[], a
	/// string[] or an ErrorStateValue.
	/// </summary>
	private static System.Object stateValue;

	public override void createPlugin()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// exClass stays null until this runs, and every other public method calls through it.
		exClass = new AndroidJavaObject("com.galrarex.module.inapp.unityplugin.InAppUnityPlugin", new object[2] { jo, gameObject.name });
	}

	public override void setCallback(IInAppCallback IinAppCallback)
	{
		Icb = IinAppCallback;
	}

	public override int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify)
	{
		// An explicit object[] keeps pids as one argument. A lone string[] in a params object[]
		// slot would become the whole argument list through array covariance.
		object[] args = new object[4] { billingTarget, pids, appid, autoVerify };
		return exClass.Call<int>("iapInitialize", args);
	}

	public override void iapUninitialize()
	{
		exClass.Call("iapUninitialize");
	}

	public override void iapStoreStart()
	{
		exClass.Call("iapStoreStart");
	}

	public override void iapStoreEnd()
	{
		exClass.Call("iapStoreEnd");
	}

	public override void iapRestoreItem(string uid)
	{
		exClass.Call("iapRestoreItem", uid);
	}

	public override void iapBuyItem(string pid, int quantity, string uid, string additionalInfo)
	{
		exClass.Call("iapBuyItem", new object[4] { pid, quantity, uid, additionalInfo });
	}

	public override void iapUseTestServer()
	{
		exClass.Call("iapUseTestServer");
	}

	public override void iapBuyFinish()
	{
		exClass.Call("iapBuyFinish");
	}

	public override int iapRequestBalance(string uid)
	{
		return exClass.Call<int>("iapRequestBalance", uid);
	}

	public override void iapAuthorizeLicense(ILicenseCallback licenseCallback)
	{
		Ilicensecb = licenseCallback;
		exClass.Call("iapAuthorizeLicense");
	}

	public override void iapSelectTarget(ISelectTargetCallback selectTargetCallback)
	{
		Itargetcb = selectTargetCallback;
		exClass.Call("iapSelectTarget");
	}

	public override void setLogged(bool b)
	{
		exClass.Call("setLogged", b);
	}

	public override void onActivityResumed()
	{
		exClass.Call("onActivityResumed");
	}

	public override void onActivityPaused()
	{
		exClass.Call("onActivityPaused");
	}

	public override string getVersion()
	{
		return exClass.Call<string>("getVersion");
	}

	private void setPid(string _pid)
	{
		pid = _pid;
	}

	private void setQuantity(string _quantity)
	{
		if (_quantity != null)
		{
			// int.Parse throws on non-numeric text; a null is stored as -1 instead.
			quantity = int.Parse(_quantity);
		}
		else
		{
			quantity = -1;
		}
		Debug.Log("setQuantity : " + _quantity);
	}

	private void setUid(string _uid)
	{
		uid = _uid;
		if (uid == null)
		{
			// A null uid reaches the callback as the text "null".
			uid = "null";
		}
		Debug.Log("setUid : " + uid);
	}

	private void setAdditionalInfo(string _additionalInfo)
	{
		additionalInfo = _additionalInfo;
		if (additionalInfo == null)
		{
			additionalInfo = "null";
		}
		Debug.Log("setAdditionalInfo : " + additionalInfo);
	}

	private void setStateValue(string _stateValue)
	{
		stateValue = _stateValue;
		if (stateValue == null)
		{
			// Null becomes the text "null" so the later string casts in sendCallback have a string
			// to cast.
			stateValue = "null";
		}
		Debug.Log("setStateValue : " + stateValue);
	}

	/// <summary>
	/// Runs after the set* calls for one result. Each known state calls one IInAppCallback method
	/// with the staged fields and then resets; an unknown state only resets.
	/// </summary>
	private void sendCallback(string state)
	{
		if ("GET_ITEM_LIST".CompareTo(state) == 0)
		{
			string[] strTokens = ((string)stateValue).Split('\t');
			Debug.Log("strTokens.Length : " + strTokens.Length);
			int DataNum = 6;
			// Each product takes six tab-separated fields. Integer division sizes the array, so 12
			// tokens give 2 items.
			itemList = new ItemList[strTokens.Length / DataNum];
			int count = 0;
			int strCount = 0;
			string[] array = strTokens;
			foreach (string t in array)
			{
				// strCount % 6 picks the field, and count advances after the sixth field; token 7,
				// for example, sets item 1's formattedString.
				switch (strCount % DataNum)
				{
				case 0:
					itemList[count] = new ItemList();
					itemList[count].productID = t;
					strCount++;
					break;
				case 1:
					itemList[count].formattedString = t;
					strCount++;
					break;
				case 2:
					itemList[count].localizedTitle = t;
					strCount++;
					break;
				case 3:
					itemList[count].localizedDescription = t;
					strCount++;
					break;
				case 4:
					itemList[count].currencyCode = t;
					strCount++;
					break;
				case 5:
					long ConvertMicros = 0;
					if (t != null)
					{
						ConvertMicros = long.Parse(t);
					}
					else
					{
						ConvertMicros = 0L;
					}
					itemList[count].amountMicros = ConvertMicros;
					count++;
					strCount++;
					break;
				}
			}
			// quantity becomes the parsed item count, replacing the value setQuantity staged.
			quantity = count;
			stateValue = itemList;
			if (stateValue == null)
			{
				stateValue = "stateValue null";
			}
			Icb.GET_ITEM_LIST(pid, quantity, uid, additionalInfo, stateValue);
			resetSetting();
		}
		else if ("BUY_SUCCESS".CompareTo(state) == 0)
		{
			// Success payloads reach the callback as the raw string[] of fields.
			stateValue = ((string)stateValue).Split('\t');
			Icb.BUY_SUCCESS(pid, quantity, uid, additionalInfo, stateValue);
			resetSetting();
		}
		else if ("BUY_FAILED".CompareTo(state) == 0)
		{
			// Up to three fields arrive, in the order code, value, message. Extra fields are
			// ignored, and missing ones stay string.Empty.
			string[] strTokens2 = ((string)stateValue).Split('\t');
			errorStateValue = new ErrorStateValue();
			int DataNum2 = 0;
			string[] array2 = strTokens2;
			foreach (string str in array2)
			{
				switch (DataNum2)
				{
				case 0:
					errorStateValue.errorCode = str;
					DataNum2++;
					break;
				case 1:
					errorStateValue.errorValue = str;
					DataNum2++;
					break;
				case 2:
					errorStateValue.errorMsg = str;
					DataNum2++;
					break;
				}
			}
			stateValue = errorStateValue;
			if (stateValue == null)
			{
				stateValue = "stateValue null";
			}
			Icb.BUY_FAILED(pid, quantity, uid, additionalInfo, stateValue);
			resetSetting();
		}
		else if ("BUY_CANCELED".CompareTo(state) == 0)
		{
			Icb.BUY_CANCELED(pid, quantity, uid, additionalInfo, stateValue);
			resetSetting();
		}
		else if ("RESTORE_SUCCESS".CompareTo(state) == 0)
		{
			stateValue = ((string)stateValue).Split('\t');
			Icb.RESTORE_SUCCESS(pid, quantity, uid, additionalInfo, stateValue);
			resetSetting();
		}
		else if ("PURCHASE_UPDATED".CompareTo(state) == 0)
		{
			Icb.PURCHASE_UPDATED(pid, quantity, uid, additionalInfo, stateValue);
			resetSetting();
		}
		else
		{
			resetSetting();
		}
	}

	/// <summary>
	/// quantity resets to 0, not the -1 that setQuantity uses for null.
	/// </summary>
	private void resetSetting()
	{
		pid = null;
		quantity = 0;
		uid = null;
		additionalInfo = null;
		stateValue = null;
	}

	/// <summary>
	/// The parameter shadows the static stateValue, which stays as it was; license and targeting
	/// results bypass staging.
	/// </summary>
	private void setAUTHORIZE_LICENSE_SUCCESS(string stateValue)
	{
		Ilicensecb.AUTHORIZE_LICENSE_SUCCESS(stateValue);
	}

	private void setAUTHORIZE_LICENSE_FAILED(string stateValue)
	{
		Ilicensecb.AUTHORIZE_LICENSE_FAILED(stateValue);
	}

	private void setTARGETING_SUCCESS(string target)
	{
		Itargetcb.TARGETING_SUCCESS(int.Parse(target));
	}

	private void setTARGETING_FAILED(string error)
	{
		Itargetcb.TARGETING_FAILED(int.Parse(error));
	}
}
