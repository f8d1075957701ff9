/*
 * Drives the options popup: sound, push, vibration and display toggles, language and server
 * pickers, version text and account buttons. ShowOptionPopup(true) fills every control and records
 * the current language and server in changedLang and changedServ. Toggles save at once through
 * OptionManager, while language and server picks are compared against that record when the popup
 * closes. A changed server or language asks for a restart, and GoLoginScene then saves the
 * language, reloads text, resets the network managers and loads the login scene. The popup
 * registers with the app back button while enabled, so a back press closes it the same way the
 * close button does.
 */
using System;
using UnityEngine;
using System.IO;
public class OptionInfoPopup : MonoBehaviour
{
	/// <summary>
	/// Format for the version prefix: the app version followed by a dot.
	/// </summary>
	private const string c_AppVersion = "{0}.";

	/// <summary>
	/// Toggle rows filled in a fixed order by ShowOptionPopup. Any slots past the seventh are
	/// hidden.
	/// </summary>
	public OptionItem[] ItemList = new OptionItem[7];

	public UILabel m_BtnCommunity;
	public UILabel m_BtnAgreeTerms;

	public UILabel m_CurServer;
	public UICheckbox m_BasicOptBtn;
	public UICheckbox m_BasicOptNLBtn;

    public TweenPosition m_TwPosTitle;
    public TweenPosition m_TwPosPopup;
	public UIGrid m_ItemGrid;
	/// <summary>
	/// Language slot i stands for filtered_langs[i], both when the slots are filled and when
	/// OnActivateLang reads them.
	/// </summary>
	public GameObject[] LangItemList = new GameObject[7];
	/// <summary>
	/// Server slot i stands for GetServerList()[i]. Only as many slots as that list has are shown.
	/// </summary>
	public GameObject[] ServerList = new GameObject[6];

	private Transform m_transform;
	
	/// <summary>
	/// changedLang starts as the language at open and then follows the picked language. changedServ
	/// stays the server at open, so the close handler can tell whether OnActivateServer changed it.
	/// </summary>
	private eLanguage changedLang = eLanguage.xu;
	private eServer changedServ = eServer.custom_1;
	
    public GameObject m_Parent;

    public GameObject m_GuestBind;
	public GameObject m_BtnLogout;

	private string playVideoFile;
	
	/// <summary>
	/// Candidate languages in display order. The xu entry marks an empty slot and is hidden.
	/// </summary>
	eLanguage[] defined_langs = new eLanguage[] {
			eLanguage.ko, eLanguage.en, eLanguage.fr, eLanguage.de,
			eLanguage.ja, eLanguage.zh_CN, eLanguage.zh_TW,
			eLanguage.es, eLanguage.pt, eLanguage.ru, eLanguage.xu
			};
	eLanguage[] filtered_langs;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

    void Awake()
    {
        m_transform = transform;
		// Local trailer file checked by the movie button before it falls back to the promo helper.
		playVideoFile = Application.persistentDataPath + "/SC_Trailer_JP_90.mp4";
	}

    public void ShowOptionPopup(bool bShow)
    {
        // Both tweens play forward to show and backward to hide. Only the popup tween's finish
        // runs a callback, which deactivates m_Parent after a hide.
        m_TwPosTitle.Play(bShow);
        m_TwPosTitle.Reset();
        m_TwPosTitle.onFinished = null;

        m_TwPosPopup.Play(bShow);
        m_TwPosPopup.Reset();
        m_TwPosPopup.onFinished = delegate (UITweener tween)
        {
            if (bShow == true) EndShowMove(tween);
            else EndUnShowMove(tween);
        };


		// Everything below runs only when showing. Hiding just plays the tweens.
		if (bShow == true) {

			// Logout is offered to non-guest accounts only.
			m_BtnLogout.SetActive(!SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest);

			m_BasicOptBtn.isChecked = true;

			m_BtnCommunity.text = DBManager.Instance.GetText("option_community");
			m_BtnAgreeTerms.text = DBManager.Instance.GetText("option_provision");
			
            // idx advances once per call, so the rows fill in the order of the calls below.
            int idx = 0;
			this.ItemList[idx++].SetOptionItem("option_bgm", Singleton<OptionManager>.Instance.SndBGMOn, ActOptionSndBgm);
            this.ItemList[idx++].SetOptionItem("option_effect", Singleton<OptionManager>.Instance.SndEffOn, ActOptionSndEff);
            this.ItemList[idx++].SetOptionItem("option_voice", Singleton<OptionManager>.Instance.SndMentOn, ActOptionSndMent);
            this.ItemList[idx++].SetOptionItem("option_push", Singleton<OptionManager>.Instance.PushOn, ActOptionPush);
            this.ItemList[idx++].SetOptionItem("option_vibration", Singleton<OptionManager>.Instance.Vibration, ActOptionVibration);
			this.ItemList[idx++].SetOptionItem("option_speechbubble", Singleton<OptionManager>.Instance.SpeechBubble, ActOptionSpeechBubble);
			this.ItemList[idx++].SetOptionItem("option_weathereffect", Singleton<OptionManager>.Instance.WeatherEffect, ActOptionWeatherEffect);

			// Remaining slots are hidden, and then the grid's cell height and offset are set and
			// the grid is re-laid out.
			for (; idx < this.ItemList.Length; idx++) this.ItemList[idx].gameObject.SetActive(false);

			Vector3 gridpos = m_ItemGrid.transform.localPosition;
			switch(this.ItemList.Length-idx)
            {
			case 0:
				m_ItemGrid.cellHeight = 52;
				gridpos.y = 68;
				break;
			case 1:
				m_ItemGrid.cellHeight = 52;
				gridpos.y = 44;
				break;
			case 2:
				m_ItemGrid.cellHeight = 63;
				gridpos.y = 40;
				break;
			}
			m_ItemGrid.transform.localPosition = gridpos;
			m_ItemGrid.Reposition();

            string strMyAppVersion = string.Format(c_AppVersion, Util.GetAppVersion());
            // For example, app version 1.2 and patch version 3.4 give 1.2.34. A sandbox build then
            // appends s, and the first three letters of the saved connect URL type are added in
            // parentheses, so that name must be at least three characters long.
            string strResVersionStr = strMyAppVersion + UpdatePatchManager.LocalSavePatchVersion.ToString().Replace(".", string.Empty);

            if (Singleton<OptionManager>.Instance.SandBox == true)
                strResVersionStr += "s";

            eCONNECTURL eType = (eCONNECTURL)PlayerPrefs.GetInt("ConnectUpdateURL");
            strResVersionStr += "(" + eType.ToString().Substring(0,3) + ")";

            m_TwPosPopup.transform.Find("LabelVersion").GetComponent<UILabel>().text = string.Format(DBManager.Instance.GetText("option_version"), strResVersionStr);

            if (m_GuestBind != null)
                m_GuestBind.SetActive(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest);

			eLanguage currentLang = Singleton<OptionManager>.Instance.KnownLanguage;
			
			// Ignored languages are removed before the slots are filled, so slot indices follow
			// the filtered list rather than defined_langs.
			filtered_langs = Singleton<OptionManager>.Instance.RemoveIgnoreLangs(defined_langs);
			
			changedLang = Singleton<OptionManager>.Instance.Language;
			changedServ = Singleton<OptionManager>.Instance.Server;
			
			for (int i = 0; i < LangItemList.Length; ++i)
			{
				// Slots beyond the filtered list, or holding the xu placeholder, are hidden.
				if (filtered_langs.Length <= i ||  filtered_langs[i] == eLanguage.xu) {
					LangItemList[i].SetActive(false);
					continue;
				}
				
				if (currentLang == filtered_langs[i])
				{
					LangItemList[i].GetComponentsInChildren<UICheckbox>(true)[0].isChecked = true;
				}
				
				UILabel[] labels = LangItemList[i].GetComponentsInChildren<UILabel>(true);
				
				foreach (UILabel l in labels)
				{
					l.text = DBManager.Instance.GetText(string.Format("option_lang_{0}", filtered_langs[i]));
				}
			}

			// Checks the slot of the current server and writes its name to the current server
			// label.
			bool isCurServUpdated = false;
			eServer[] serverList = this.GetServerList();
			for (int i = 0; i < ServerList.Length; ++i)
			{
				if (serverList.Length <= i) {
					ServerList[i].SetActive(false);
					continue;
				}
				
				if (changedServ == serverList[i])
				{
					ServerList[i].GetComponentsInChildren<UICheckbox>(true)[0].isChecked = true;
					string curServerStr = string.Format("{0} : {1}", DBManager.Instance.GetText("option_current_server"), DBManager.Instance.GetText(string.Format("option_server_{0}", serverList[i])));
					m_CurServer.text = curServerStr;
					isCurServUpdated = true;
				}
				
				UILabel[] labels = ServerList[i].GetComponentsInChildren<UILabel>(true);
				
				foreach (UILabel l in labels)
				{
					l.text = DBManager.Instance.GetText(string.Format("option_server_{0}", serverList[i]));
				}
			}

			// When the current server had no slot and a specified server is set, the live_global
			// slot is checked and named instead.
			if (isCurServUpdated == false && Singleton<OptionManager>.Instance.SpecServer != -1)
			{
				for (int i = 0; i < ServerList.Length; ++i)
				{
					if (serverList.Length <= i) continue;

					if (serverList[i] == eServer.live_global) {
						ServerList[i].GetComponentsInChildren<UICheckbox>(true)[0].isChecked = true;
						string curServerStr = string.Format("{0} : {1}", DBManager.Instance.GetText("option_current_server"), DBManager.Instance.GetText(string.Format("option_server_{0}", serverList[i])));
						m_CurServer.text = curServerStr;
					}
				}
			}
		}
    }

    void Start()
	{

    }
	
	private void EndShowMove(UITweener tween)
	{
	}
	
	private void EndUnShowMove(UITweener tween)
	{
		m_Parent.SetActive(false);
	}
	
	/// <summary>
	/// Each toggle handler stores the value in OptionManager and saves it immediately, with no
	/// confirm step.
	/// </summary>
	private void ActOptionSndBgm(bool bOn)
	{
		Singleton<OptionManager>.Instance.SndBGMOn = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.BGM, Singleton<OptionManager>.Instance.SndBGMOn);
        

        // Turning music back on restarts the track for the main menu's current page.
        if (bOn)
		{
			CSoundManager.Instance.PlayBGM((int)MenuMain.instance.CurPage);
		}
        else
		{
			CSoundManager.Instance.StopBGM();
		}
	}

	private void ActOptionSndEff(bool bOn)
	{
		Singleton<OptionManager>.Instance.SndEffOn = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.EFF, Singleton<OptionManager>.Instance.SndEffOn);
	}
	
	private void ActOptionSndMent(bool bOn)
	{
		Singleton<OptionManager>.Instance.SndMentOn = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.MENT, Singleton<OptionManager>.Instance.SndMentOn);
	}

    private void ActOptionPush(bool bOn)
	{
		Singleton<OptionManager>.Instance.PushOn = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.PUSH, Singleton<OptionManager>.Instance.PushOn);

        // The push service is switched on or off to match the saved setting.
        SingletonBehaviour<DRATADEXPushManager>.Instance.OnOff(Singleton<OptionManager>.Instance.PushOn);
	}

	private void ActOptionVibration(bool bOn)
	{
		Singleton<OptionManager>.Instance.Vibration = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.VIBRATION, Singleton<OptionManager>.Instance.Vibration);
	}

	private void ActOptionSpeechBubble(bool bOn)
	{
		Singleton<OptionManager>.Instance.SpeechBubble = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.SPEECHBUBBLE, Singleton<OptionManager>.Instance.SpeechBubble);
    }

	private void ActOptionWeatherEffect(bool bOn)
	{
		Singleton<OptionManager>.Instance.WeatherEffect = bOn;
		Singleton<OptionManager>.Instance.SaveOptionValue(eOPTION.WEATHEREFFECT, Singleton<OptionManager>.Instance.WeatherEffect);
    }

	private void CommunityBtnClick()
	{
		Application.OpenURL(Singleton<OptionManager>.Instance.GetCommunityURL());
    }

	private void AgreeTermsBtnClick()
	{
		SingletonBehaviour<DRATADEXHubManager>.Instance.ShowUserAgreeTerms();
	}

	private void InquiryBtnClick()
	{
		SingletonBehaviour<DRATADEXHubManager>.Instance.OpenDialogInquiry();
	}

	private void LogoutBtnClick()
	{
		SingletonBehaviour<DRATADEXHubManager>.Instance.HubLogout(GoLoginSceneWithLogout);
	}

    private void SCLBtnClick()
    {
		Application.OpenURL("http://terms.example/terms/policy/view/M18");
    }
	
    private void OnClickShowHubDialog()
    {
        if(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest)
        {
            SingletonBehaviour<NetworkManager>.Instance.HubGuestBind();
        }
        else
            SingletonBehaviour<DRATADEXHubManager>.Instance.OpenDialogHome();
    }

	/// <summary>
	/// Records the checked slot's language without saving it. Saving happens later in GoLoginScene.
	/// </summary>
	private void OnActivateLang()
	{
		for (int i = 0; i < LangItemList.Length; ++i)
		{
			UICheckbox checkBox = LangItemList[i].GetComponentInChildren<UICheckbox>();
			if (checkBox != null && checkBox.isChecked)
			{
				changedLang = filtered_langs[i];
			}
		}
	}
	
	private void OnActivateServer()
	{
		// With a specified server set, picks are ignored and nothing is saved.
		if (Singleton<OptionManager>.Instance.SpecServer != -1) return;

		eServer[] serverList = this.GetServerList();

		for (int i = 0; i < ServerList.Length; ++i)
		{
			UICheckbox checkBox = ServerList[i].GetComponentInChildren<UICheckbox>();
			if (checkBox != null && checkBox.isChecked)
			{
				// The pick is applied and saved at once. changedServ still holds the value from
				// opening, which is how OnClickCloseBtn detects the change.
				Singleton<OptionManager>.Instance.Server = serverList[i];

				Singleton<OptionManager>.Instance.SaveServerValue(serverList[i]);
			}
		}
	}


	private void OnClickCloseBtn()
	{
		ShowOptionPopup(false);
        
		// A server change takes priority over a language change. Either one opens a notice whose
		// confirm runs GoLoginScene, with the notice's close button hidden.
		if (changedServ != Singleton<OptionManager>.Instance.Server) {
			MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
			msgBox.Open(GoLoginScene, "option_setup_server", "option_setup_restart");
			
			if(msgBox.m_CloseBtn != null)
				msgBox.m_CloseBtn.gameObject.SetActive(false);			
		}
		else if (changedLang != Singleton<OptionManager>.Instance.Language) {
			MsgBoxYNBehaviour msgBox = MsgBoxManager.Instance.MsgBoxNotice;
			msgBox.Open(GoLoginScene, "option_setup_language", "option_setup_restart");

			if(msgBox.m_CloseBtn != null)
				msgBox.m_CloseBtn.gameObject.SetActive(false);

		}
	}
	          
	private void GoLoginSceneWithLogout()
	{
		// Clears the stored login flags and the in-memory user handle and guest flag, then marks
		// the next login as a relogin before going to the login scene.
		PlayerPrefs.SetInt("FirstLogin", 0);
		PlayerPrefs.SetInt("GuestLogin", 0);
		
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle = 0;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = false;

		SingletonBehaviour<NetworkManager>.Instance.ClearMyInfo();

        LoginManager.IsRelogin = true;
		
		GoLoginScene();
	}

	private void GoLoginScene()
	{
		// A pending language is saved and the text table reloaded, with this method as the
		// callback. The second pass continues only once Language matches changedLang.
		if (changedLang != Singleton<OptionManager>.Instance.Language)
		{
			Singleton<OptionManager>.Instance.SaveLanguageValue(changedLang);
			DBManager.Instance.LoadTextBinary(GoLoginScene);
			return;
		}
		
        // The network and chat managers and the flags are reset before the login scene loads.
        SingletonBehaviour<NetworkManager>.Instance.Initialize();
        SingletonBehaviour<ChatNetworkManager>.Instance.Initialize();

        Singleton<FlagManager>.Instance.Clear();

		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
	}
    
    private void OnClickPlayMovieBtn()
    {
		// Plays the downloaded trailer if the file exists, and otherwise the shared promo movie.
		if (File.Exists(playVideoFile) == false) {
			Util.PlayPromoMovie();
		}
		else {
			PlayVideo();	
		}
    }
	
	
	private void PlayVideo()
	{
		// Plays full screen on black, fitted to keep the aspect ratio, and stops on any input.
		Handheld.PlayFullScreenMovie(playVideoFile, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
    }

	public void AppBackButtonClick()
	{
		this.OnClickCloseBtn();
	}

	/// <summary>
	/// Non-manager accounts see the two live servers. Manager accounts also see dev and qa for both
	/// regions.
	/// </summary>
	private eServer[] GetServerList()
	{
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsManager == false) {
			return new eServer[] {
		 		eServer.live_ko,
				eServer.live_global,
			};
		}
		return new eServer[] {
			eServer.live_ko,
			eServer.live_global, 
			eServer.dev_ko, 
			eServer.dev_global, 
			eServer.qa_ko,
			eServer.qa_global,
		};
	}
}
