/*
 * A reusable two-button message box: Open shows it, fills the four labels and stores up to three
 * optional callbacks. Each button handler runs its stored callback, if any, then hides the box.
 * While active it is registered with AppBackButtonManager, which reaches AppBackButtonClick.
 * OpenHubLogin fills the same layout with fixed text keys, but may send them to a box held by an
 * active package popup instead of this one.
 */
using System;
using UnityEngine;

public class MsgBox2BtnBehaviour : MonoBehaviour
{
	public UILabel m_TitleLabel = null;
	public UILabel m_DescLabel = null;
	public UILabel m_1stBtnLabel = null;
	public UILabel m_2ndBtnLabel = null;
	public UIButtonMessage m_CloseBtn = null;

	/// <summary>
	/// Set only by Open and never cleared by the handlers, so a later click reuses the callbacks of
	/// the last Open.
	/// </summary>
	protected Action m_OnClick1stBtnFunc;
	protected Action m_OnClick2ndBtnFunc;
	protected Action m_OnClickCloseBtnFunc;


	void OnEnable()
	{
        AppBackButtonManager.Instance.AddObject(this);

		// 효과음 출력
		CSoundManager.Instance.PlaySound("snd_button_open1");
	}

	void OnDisable()
	{
        AppBackButtonManager.Instance.RemoveObject(this);
	}

	// nguiEvent
	protected void OnClickCloseBtn()
	{
		// The callback runs before the box hides, so a callback that reopens this same box sees it
		// hidden again right after.
		if(m_OnClickCloseBtnFunc != null)
			m_OnClickCloseBtnFunc();
		
		gameObject.SetActive(false);
	}

	// nguiEvent
	void OnClick1stBtn()
	{
		if(m_OnClick1stBtnFunc != null)
			m_OnClick1stBtnFunc();
		
		gameObject.SetActive(false);
		CSoundManager.Instance.PlaySound("snd_button_confirm");
	}

	// nguiEvent
	void OnClick2ndBtn()
	{
		if(m_OnClick2ndBtnFunc != null)
			m_OnClick2ndBtnFunc();
		
		gameObject.SetActive(false);
		CSoundManager.Instance.PlaySound("snd_button_cancel");
	}

	public void Open(string title, string desc, string btn1stStr, string btn2ndStr, Action onClick1stBtnFunc = null, Action onClick2ndBtnFunc = null, Action onClickCloseBtnFunc = null)
	{
		gameObject.SetActive(true);

		m_OnClick1stBtnFunc = onClick1stBtnFunc;
		m_OnClick2ndBtnFunc = onClick2ndBtnFunc;
		m_OnClickCloseBtnFunc = onClickCloseBtnFunc;

		m_TitleLabel.text = title;
		m_DescLabel.text = desc;
		m_1stBtnLabel.text = btn1stStr;
		m_2ndBtnLabel.text = btn2ndStr;
	}

	public void OpenHubLogin(Action onClick1stBtnFunc = null, Action onClick2ndBtnFunc = null, Action onClickCloseBtnFunc = null)
	{
		MsgBox2BtnBehaviour msgBox = this;
		// Checks the package popups in a fixed order (bonus, daily, monthly, 1-year) and uses the
		// hub box of the first one that exists and is active. If none qualifies, or there is no
		// MenuMain, this box is used.
		if(MenuMain.instance != null)
		{
			if(MenuMain.instance.MsgBoxBonusPackage != null && MenuMain.instance.MsgBoxBonusPackage.gameObject.activeSelf)
				msgBox = MenuMain.instance.MsgBoxBonusPackage.m_MsgBox2Btn_hub;
			else if(MenuMain.instance.MsgBoxDailyPackage != null && MenuMain.instance.MsgBoxDailyPackage.gameObject.activeSelf)
				msgBox = MenuMain.instance.MsgBoxDailyPackage.m_MsgBox2Btn_hub;
			else if(MenuMain.instance.MsgBoxMonthlyPackage != null && MenuMain.instance.MsgBoxMonthlyPackage.gameObject.activeSelf)
				msgBox = MenuMain.instance.MsgBoxMonthlyPackage.m_MsgBox2Btn_hub;
			else if(MenuMain.instance.MsgBox1YearPackage != null && MenuMain.instance.MsgBox1YearPackage.gameObject.activeSelf)
				msgBox = MenuMain.instance.MsgBox1YearPackage.m_MsgBox2Btn_hub;
		}

		msgBox.Open(
			SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
			SingletonBehaviour<DBManager>.Instance.GetText("login_guest_purchase"),
			SingletonBehaviour<DBManager>.Instance.GetText("login_guest_continue_play"),
			SingletonBehaviour<DBManager>.Instance.GetText("login_galrarex_hub_title"),
			onClick1stBtnFunc,
			onClick2ndBtnFunc,
			onClickCloseBtnFunc
		);
	}

	public void AppBackButtonClick()
	{
		// Does nothing while an assigned close button is hidden, so the back button can't dismiss
		// such a box. With no close button assigned, it still closes through OnClickCloseBtn.
		if(m_CloseBtn != null && !m_CloseBtn.gameObject.activeSelf)
			return;

		OnClickCloseBtn();
	}
}
