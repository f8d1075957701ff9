/*
 * Null-guarded wrappers for calling the main store from elsewhere, so callers need not know
 * whether its sub-scene is loaded.
 */
using UnityEngine;

public static class MsgBoxMainStoreExt
{
	/// <summary>
	/// Extension methods can be called on a null reference, which is what lets these wrappers test
	/// `msgBox` for null.
	/// </summary>
	public static void OpenSafe(this MsgBoxMainStore msgBox, eMainStoreCategory category = eMainStoreCategory.PACKAGE)
	{
		if(msgBox != null)
			msgBox.Open(category);

		else
		{
			// Without a loaded instance, the category is stored in a static field before the store
			// sub-scene is loaded under the main menu.
			SubScene_MainStore.OpenCategory = category;
			SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MAIN_STORE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);
		}
	}

	/// <summary>
	/// Does nothing when the store is not loaded.
	/// </summary>
	public static void RefreshContentsSafe(this MsgBoxMainStore msgBox)
	{
		if(msgBox != null)
			msgBox.RefreshContents();
	}

	//◆ UpdateLebiBalance
	public static void UpdateLebiBalanceSafe(this MsgBoxMainStore msgBox)
	{
		if(msgBox != null)
			msgBox.UpdateLebiBalance();
	}

	public static void CloseSafe(this MsgBoxMainStore msgBox)
	{
		if(msgBox != null)
			msgBox.Close();
	}
}
