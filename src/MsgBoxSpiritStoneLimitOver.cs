/*
 * Shows a warning when the spirit stone inventory is over its limit, and offers expansion, combine
 * and sell buttons through the multi-button base box. Open checks the inventory first; when it is
 * not over the limit, Open closes the box instead of showing it. While the box is shown, a top
 * object is moved in z, and OnClose puts it back at the position that Init captured once. The
 * scene and the main-menu page decide whether a close button appears. The back button follows the
 * same rule and otherwise moves the main menu or clears the manager's Waiting flag.
 */
using UnityEngine;

public class MsgBoxSpiritStoneLimitOver : MsgBoxMultiBtnBahviour
{
	public UILabel m_CurLimitLabel;
	public GameObject m_TopObj;
	public GameObject m_CloseBtnObj;
	public MsgBoxYNBehaviour MsgBoxNotice;
	public MsgBoxYN_ShopBehaviour MsgBoxYN_Shop;

	/// <summary>
	/// Set by Init, and only to the first instance that runs Init while it is null.
	/// </summary>
	public static MsgBoxSpiritStoneLimitOver Instance { get; private set; }

	private Vector3 m_TopObjOriginPos;
	private UIRoot m_Root;
	private bool m_IsInit = false;

	private void OnDestory()
	{
		Instance = null;
	}

	private void OnEnable()
	{
		// Registers only once, and clears the manager's Waiting flag only when it registers.
		if (!AppBackButtonManager.Instance.IsHaveObject(this))
		{
			AppBackButtonManager.Instance.AddObject(this);
			AppBackButtonManager.Instance.Waiting = false;
		}
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	private void Init()
	{
		// Init does its work on the first Open only, so the top object's position is captured once
		// and OnClose can restore it.
		if (!m_IsInit)
		{
			if (Instance == null)
			{
				Instance = this;
			}

			if (m_TopObj != null)
			{
				m_TopObjOriginPos = m_TopObj.transform.position;
				m_Root = NGUITools.FindInParents<UIRoot>(gameObject);
			}

			m_IsInit = true;
		}
	}

	public bool Open()
	{
		Init();

		if (!Singleton<SpiritStoneInventory>.Instance.IsSpiritStoneCntOver)
		{
			if (gameObject.activeSelf)
			{
				Close(true);
			}

			return false;
		}

		MenuMain.instance.SetPopupMenuUnShow();

		if (m_TopObj != null)
		{
			// Only z changes. For example, popup z 0 and a root scale z of 0.0025 put the top
			// object at z -0.005.
			m_TopObj.transform.position = new Vector3(m_TopObjOriginPos.x, m_TopObjOriginPos.y, gameObject.transform.position.z - m_Root.transform.localScale.z * 2);
		}

		Open(DBManager.Instance.GetText("ui_item_have_excess"), DBManager.Instance.GetText("ui_item_have_exc_caution"), OnClose,
						new BtnInfo[] {
						new BtnInfo(DBManager.Instance.GetText("ui_item_inven_expansion"), OnClickExpansionBtn, false),
						new BtnInfo(DBManager.Instance.GetText("ui_item_combine"), OnClickCombineBtn, true),
						new BtnInfo(DBManager.Instance.GetText("ui_ch_menu_sell"), OnClickSellBtn, true),
		});

		m_CurLimitLabel.text = string.Format("[FEF2A2]{0}[-] {1}[C5FE00]/{2}[-]",
			DBManager.Instance.GetText("ui_error_limitover_now"), Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt,
			Singleton<SpiritStoneInventory>.Instance.MaxSpiritStoneCnt);

		// Because && binds before ||, the close button is hidden only in the MAIN scene on a page
		// other than the main page.
		var CloseEnable_sceneCheck = LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN && MenuMain.instance.CurPage == eMAINPAGE.MAIN || LoadSceneManager.Instance.eLoadScene != eSCENE.MAIN;
		m_CloseBtnObj.SetActive(CloseEnable_sceneCheck);

		return true;
	}

	private void OnClickCombineBtn()
	{
		// On the main page this uses the right arrow instead of Close. The spirit stone screen
		// then opens with first argument false, where the sell button passes true.
		if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN && (int)MenuMain.instance.CurPage == (int)eMAINPAGE.MAIN)
		{
			MenuMain.instance.RightArrowClick();
		}
		else
		{
			Close(true);
		}

		MsgBoxManager.Instance.SpiritStoneMain.Open(false, null, null, true, false);
	}

	private void OnClickSellBtn()
	{
		if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN && (int)MenuMain.instance.CurPage == (int)eMAINPAGE.MAIN)
		{
			MenuMain.instance.RightArrowClick();
		}
		else
		{
			Close(true);
		}

		MsgBoxManager.Instance.SpiritStoneMain.Open(true, null, null, false, false);
	}

	private void OnClickExpansionBtn()
	{
		if (Singleton<SpiritStoneInventory>.Instance.IsExpansionEnd)
		{
			MsgBoxNotice.Open(null, "ui_item_inven_expansion", "ui_item_inven_over", null, null, false);
		}
		else
		{
			MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ITEM_INVENTORY, 1);
		}
	}

	private void OnClose()
	{
		if (m_TopObj != null)
		{
			m_TopObj.transform.position = m_TopObjOriginPos;
		}
	}

	private void CloseBtnClick()
	{
		Close(true);
	}

	/// <summary>
	/// When there is no close button, back tries the main menu's right arrow and otherwise only
	/// clears the manager's Waiting flag.
	/// </summary>
	public void AppBackButtonClick()
	{
		if (m_CloseBtnObj.activeSelf)
		{
			Close(true);
		}
		else
		{
			if (MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.MAIN && MenuMain.instance.rightArrow.activeSelf)
			{
				MenuMain.instance.RightArrowClick();
			}
			else
			{
				AppBackButtonManager.Instance.Waiting = false;
			}
		}
	}
}
