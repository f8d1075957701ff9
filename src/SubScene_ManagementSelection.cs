/*
 * Links the management selection UI into MenuMain's screen cover and background and into
 * ManagementMain, then runs any pending one-shot OpenFunc. Loading waits until the inventory holds
 * the card list.
 */
using UnityEngine;
public class SubScene_ManagementSelection : SubScene
{
	public ManagementSelection m_ManagementSelection;

	private static System.Action<ManagementSelection> m_OpenFunc;
	public static System.Action<ManagementSelection> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.MANAGEMENT_SELECTION; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		// If the inventory is not ready, it requests the card list and stores a callback that
		// re-runs this OnLoad on reply. That callback replaces any one already set, and it returns
		// before base.OnLoad. So OpenFunc and all wiring wait for the reply.
		if(!Inventory.Instance.IsInit)
		{
			Inventory.Instance.OnRecvCardListFunc = () =>
			{
				OnLoad(hideSceneObj);
			};
			CS_CardList sendMsg = new CS_CardList();
			NetworkManager.Instance.ReqSendMsg(sendMsg);
			return;
		}

		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			// The same screen cover object is given to both the selection and its card-manage
			// popup.
			m_ManagementSelection.m_ScreenCover		= MenuMain.instance.ScreenCover;
			m_ManagementSelection.MainBackground	= MenuMain.instance.background.GetComponent<MainBackground>();
			m_ManagementSelection.m_CardManagePopupUI.m_ScreenCoverObj = MenuMain.instance.ScreenCover;
		}

		if(ManagementMain.Instance != null)
		{
			// Wiring is skipped when ManagementMain has no instance. Unload clears it again so
			// ManagementMain does not keep a destroyed selection.
			ManagementMain.Instance.ManagementSelection = this.m_ManagementSelection;
		}

		if(OpenFunc != null)
		{
			// OpenFunc is cleared before it is invoked, so a deferred OnLoad that runs twice opens
			// the selection only once.
			System.Action<ManagementSelection> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_ManagementSelection);
		}
	}
	
	public override void OnUnload()
	{
		base.OnUnload();

		if(ManagementMain.Instance != null)
		{
			ManagementMain.Instance.ManagementSelection = null;
		}
	}
}
