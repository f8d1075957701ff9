using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.Serialization.Formatters.Binary;
using DRATADEXHub2Plugin;
using System.Globalization;
#if UNITY_WP8
using MATWP8;
#endif

#if UNITY_WINRT_8_1
using MATWinStore;
#endif

public class UpdatePatchManager : MonoBehaviour {

	public const string UpdateURL_AKAMAI = "http://patch-cdn.example/soccerspirits";
	public const string UpdateURL_ALIYUN = "http://patch-cdn.example/soccerspirits";
	public static eCONNECTURL eConnectURL {
		get	{
			return (eCONNECTURL)PlayerPrefs.GetInt (c_strConnectURLKey);
		}
	}
	public static string UpdateURL {
		get {
			switch (eConnectURL) {
			case eCONNECTURL.AKAMAI:
				return UpdateURL_AKAMAI;
			case eCONNECTURL.ALIYUN:
				return UpdateURL_ALIYUN;
			default:
				return UpdateURL_AKAMAI;
			}
		}
	}
	public const string ServicePath = "/JP";
	public const string AppInfoUrlName = "/AppInfoLiveJP.xml";
	public const string UpdateInfoUrlName = "/PatchLiveJP.xml";
	public const string CensorInfoUrlName = "/CensorLiveJP.xml";
	public static string ConnectUpdateURL {
		get {
			switch ((eCONNECTURL)PlayerPrefs.GetInt(c_strConnectURLKey))
			{
				case eCONNECTURL.AKAMAI: return UpdateURL_AKAMAI;
				case eCONNECTURL.ALIYUN: return UpdateURL_ALIYUN;
				default: return UpdateURL_AKAMAI;
			}
		}
	}
	public const string CensorPath = "/Censor";
	public const string DeviceURL = "/Android";
	public static string AppInfoURL
	{
		get { return UpdateURL + DeviceURL + ServicePath + AppInfoUrlName; }
	}
	public string UpdateInfoURL
	{
		get { return UpdateURL + DeviceURL + ServicePath + UpdateInfoUrlName; }
	}
	public string OBBFileURL
	{
		get { return UpdateURL + DeviceURL + ServicePath + "/main.{0}.{1}.obb"; }
	}


	public const string DownloadNotice = "ui_updatesys_download_ad";
	public const string SpecServicePath = "/JP/PatchReviewJP.xml";

	private string m_ServerAppVersion = string.Empty;
	public const string c_FontFileName = "SourceHanSans-Medium";
	public const string c_strConnectURLKey = "ConnectUpdateURL";
	private const string c_saveVideo = "SaveVideo";

	public bool DontLoadPatchServerXml = true;
	private eServer[] servers = {eServer.live_ko, eServer.live_global};

	#region PATCH

	public	const string	strZipFileName			= "ZipFiles/JPZipFiles_{0}.zip";
	public	const float		c_fZipFileVersion		= 0;
	public	const int		c_ZipFileCount			= 0;
	private string playVideoFile;
	private bool m_bWaitVideo;

	#endregion

	public	const	float	c_fLogoShowTime			= 2.0f;
	private	const	float	c_fWifiChkCycle			= 1.0f;

	public	const	string	c_strSaveAppVersion		= "JPAppVer";
	public	const	string	c_strSaveOBBVersion		= "JPOBBVer";
	public	const	string	c_strSaveZipCount		= "JPNewZipCount";
	public	const	string	c_strSavePatchVersion	= "JPpatchver";
	public static float LocalSavePatchVersion {
		get { return PlayerPrefs.GetFloat(c_strSavePatchVersion); }
	}
	public static string SendLocalSavePatchVersion {
		get { 
			var res = LocalSavePatchVersion.ToString();
			int index = res.LastIndexOf(".");
			return index < 0 ? res : res.Substring(0, Math.Min(res.Length, index+1+ 3));
		}
	}

	private	const	string	c_SaveDevServer			= "SaveDevServer";

	public Dictionary<string, PatchFile> m_DicNewUpdateServerInfo;
	
	private	bool		m_bCompleteOBBFile				= false;
	private bool		m_bCompleteServerXmlDownload	= false;
	private bool		m_bCompleteUnZipFile			= false;
	private	bool		m_bCompleteNewUpdate			= false;
	private	bool		m_bStopSaveUnZip				= false;
	private	bool		m_bWaitUnZip					= false;

	public	GameObject	m_LogoObject;
	public	GameObject	m_LogoBgObj; //로고와 검은 화면
	private float		m_fLocalTime					= 0.0f;
	private float		m_fWifiChkTime					= 0.0f;
	private bool		m_EndLogoShow					= false;

	private bool		m_bLoadXml						= false;

	public	MsgBox2BtnBehaviour	m_MsgBoxYN;
	public	MsgBoxYNBehaviour	m_MsgBoxNotice;
	public	MsgBoxOptionSelect	m_MsgBoxOption;
	public	UISlider		m_SliderTotal;
	public	UISlider		m_SliderOneFile;
	public	UILabel			m_SliderDesc;
	public	UISprite		m_SprHeroin;
	public	UILabel			m_LabelHeroin;
	public	UIButtonMessage	m_BtnScreen;
	public	GameObject		m_WifiOn;
	public	GameObject		m_WifiOff;
	private	int				m_nTouchCount					= 0;
	private int				m_nTouchRand					= 0;

	private int				m_ClientObbVersion				= 0;
	private int				m_ServerObbVersion				= 0;

	private	int				m_ClientZipCount				= 0;
	private int				m_DownloadingZipFile			= 0;

	private float			m_fMaxPatchVersion				= 0;

	public eBinaryLoad eResourceLoad = eBinaryLoad.NOTHING;

	private WWW m_OBBFileWWW;
	private WWW m_ZipFileWWW;
	private WWW m_FontFileWWW;
	private WWW m_VideoFileWWW;

	public Transform m_SprAnim;
	public UILabel m_GameTip;
	public UILabel m_DownloadNotice;
	public GameObject m_MaintenanceNotice;

	private bool m_NeedDownloadFont;
	private bool m_AppInfoLoaded;

	private float ZipFileVersion { get; set; }

	private int ZipFileCount { get; set; }

	private float LocalVer { get; set; }

	private int LocalZipFile { get; set; }

	private int UpdateCount { get; set; }


	private void Awake()
	{
		UnityEngine.Debug.Log("Application.targetFrameRate " + Application.targetFrameRate);
		Application.targetFrameRate = 60;
		DontLoadPatchServerXml = false;
		eResourceLoad = eBinaryLoad.NOTHING;

		m_fLocalTime	= 0.0f;
		m_EndLogoShow	= false;
		m_bStopSaveUnZip = false;
		m_bWaitUnZip = false;

		Screen.sleepTimeout = -1;

		m_DicNewUpdateServerInfo = new Dictionary<string, PatchFile>();
		m_bCompleteServerXmlDownload = false;
		m_bCompleteNewUpdate = false;
		
		SingletonBehaviour<DBManager>.Instance.LoadUpdateSceneXML();
		Singleton<OptionManager>.Instance.InitializeLang();
		Singleton<OptionManager>.Instance.InitializeServer();
		Singleton<OptionManager>.Instance.InitializeSound();

		m_SliderTotal.sliderValue = 0.0f;
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		m_DownloadNotice.text = string.Empty;

		m_ClientObbVersion		= PlayerPrefs.GetInt(c_strSaveOBBVersion);
		LocalVer				= PlayerPrefs.GetFloat(c_strSavePatchVersion);
		m_ClientZipCount		= PlayerPrefs.GetInt(c_strSaveZipCount);
		m_fMaxPatchVersion		= LocalVer;

		AppBackButtonManager.Instance.Initialize();
		Singleton<ResourceDownLoadManager>.Instance.Initialize();

		m_bWaitVideo = false;
		playVideoFile = Application.persistentDataPath + "/SC_Trailer_JP_90.mp4";

		Singleton<PartytrackManager>.Instance.Init();		//사전 등록 트래킹 시스템
		
		SingletonBehaviour<MATEventManager>.Instance.Init();
		
		Singleton<FOXManager>.Instance.Init();

		UnityEngine.Debug.Log(Util.GetAppVersion());
		UnityEngine.Debug.Log(Util.GetAppVersionCode());
		UnityEngine.Debug.Log(Application.persistentDataPath);
		UnityEngine.Debug.Log(Util.GetAndroidPath());
	}
		
	private void OnFinishedLogoObjFadeIn(UITweener tween) {
		Invoke("FadeOutLogoObj", c_fLogoShowTime);
	}

	private void FadeOutLogoObj() {
		TweenAlpha twTween = m_LogoObject.GetComponent<TweenAlpha>();
		twTween.delay = 0;
		twTween.onFinished = (UITweener tween) => {
		
			tween.gameObject.SetActive(false);
		};
		twTween.Play(false);
	}
	
	private void Start()
	{
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		m_nTouchRand = UnityEngine.Random.Range (0, 23);
		Updateheroin HeroinData = SingletonBehaviour<DBManager>.Instance.GetUpdateHeroinIndex(m_nTouchCount);
		bool bIsBook = HeroinData.mc_illust_face.Contains("face1");
		m_SprHeroin.gameObject.SetActive(!bIsBook);
		m_SprHeroin.spriteName = HeroinData.mc_illust_face;
		m_SprHeroin.MakePixelPerfect();
		m_LabelHeroin.text = SingletonBehaviour<DBManager>.Instance.GetText(HeroinData.mc_script);
		m_GameTip.text = Singleton<ResourceManager>.Instance.GetLoadingTip(((m_nTouchCount + m_nTouchRand) % 23) + 1);

		m_MsgBoxYN.gameObject.SetActive(false);
		m_MsgBoxNotice.gameObject.SetActive(false);

		if (Singleton<OptionManager>.Instance.Language != eLanguage.ko)
		{
			m_LogoObject.SetActive(false);
			m_LogoBgObj.SetActive(false);
			m_EndLogoShow = true;
		}
		else
		{
			TweenAlpha twTween = m_LogoObject.GetComponent<TweenAlpha>();
			twTween.onFinished = OnFinishedLogoObjFadeIn;
			twTween.Play(true);
		}
		
		using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			UnityEngine.AndroidJavaObject currentActivity = UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
			if(currentActivity.Call<bool >("FindHackingApp") == true)
			{
				NoticePopup(() => { Application.Quit(); }, "ui_hacking_sensing_title", "ui_hacking_sensing", "ui_button_confirm");
				return;
			}
		}


		SingletonBehaviour<GooglePlayManager>.Instance.InitGooglePlayServiceActivity();
		SingletonBehaviour<GooglePlayManager>.Instance.setGoolPlayServiceLogged(true);		//로그인 알림이 안되서
		SingletonBehaviour<GameCenterManager>.Instance.InitGameCenter();

		// 구버전 삭제
		if (Util.IsOldAppInstalled())
		{
			m_MsgBoxYN.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_app_delete_question_title")
			                , SingletonBehaviour<DBManager>.Instance.GetText("ui_app_delete_question")
			                , SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_confirm")
			                , SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_button_cancel")
			                , ShowNoticeRemoveOldAppPopup
			                , StartServerAppInfoCheckAfterFindCDN
			                , StartServerAppInfoCheckAfterFindCDN);
		}
		else
		{
			StartServerAppInfoCheckAfterFindCDN ();
		}
	}

	private void StartServerAppInfoCheckAfterFindCDN()
	{
		if (m_LabelHeroin.font.dynamicFont.name.Equals("NanumGothic2Bold"))
		{
			StartApplyFont();
		}
		else
		{
			StartServerAppInfoCheck();
		}
	}

	private void ShowNoticeRemoveOldAppPopup()
	{
		NoticePopup(() => {
			Util.RemoveOldApp();
			Application.Quit();
		}, "ui_app_delete_question_title", "ui_app_delete", "ui_ch_button_confirm");
	}

	#region 공통 팝업버튼 액션

	private void OkMsgBoxAllFiles() {
		m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_download"), m_ClientZipCount + 1, ZipFileCount, 0);
		StartCoroutine(DownLoadOBBFile());
	}

	private void OkMsgBoxOBBFiles()
	{
		StartCoroutine(DownLoadOBBFile());
	}
	#endregion

	private void StartApplyFont()
	{
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		Debug.Log ("StartApplyFont");
		StartCoroutine(ApplyFont());
	}

	private void StartServerAppInfoCheck()
	{
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(CheckServerAppInfo());
	}

	private void StartServerInfoCheck()
	{
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(CheckServerInfo());
	}

	private void StartCensorInfoCheck()
	{
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(CheckCensorInfo());
	}


	private void StartDownloadZipFiles() {
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(DownLoadZipFile());
	}

	private void StartDownloadVideoFiles() {
		m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");
		StartCoroutine(VideoDownload());
	}
	
	private void NoMsgBoxWifi()
	{
		Application.Quit();
	}
	
	private void Update()
	{
		cntUpdate++;

		if (m_bLoadXml == true)
		{
			UpdateXmlLoadProgress();
		}
	}

	int cntUpdate = 0;
	int cntFUpdate = 0;

	private void FixedUpdate()
	{
		cntFUpdate++;
		float fDeltaTime = Time.fixedDeltaTime;
		m_fLocalTime += fDeltaTime;

		if (!m_EndLogoShow && m_LogoObject.activeSelf == false)
		{
			m_LogoBgObj.SetActive(false);
			m_EndLogoShow = true;
		}

		if (m_LogoBgObj.activeSelf == true)
			return;

		// WiFi 맞는지 체크
		m_fWifiChkTime += fDeltaTime;
		if (m_fWifiChkTime > c_fWifiChkCycle) {
			m_fWifiChkTime = 0.0f;
			bool isWifi = IsEnableWifi();
			m_WifiOn.SetActive(isWifi);
			m_WifiOff.SetActive(!isWifi);
		}

		// OBB File 완료 후에 ZipFile
		if (m_bCompleteOBBFile == true)
		{
			m_bCompleteOBBFile = false;
			m_DownloadNotice.text = string.Empty;
			if (LocalVer < ZipFileVersion)
				StartCoroutine(DownLoadZipFile());
			else
				StartServerInfoCheck();
		}
		// Complete ZipFile
		if (m_bCompleteUnZipFile == true)
		{
			LocalVer = PlayerPrefs.GetFloat(c_strSavePatchVersion);
			m_fMaxPatchVersion = LocalVer;
			m_SliderTotal.sliderValue = 1.0f;
			m_SliderOneFile.sliderValue = 1.0f;
			m_bCompleteUnZipFile = false;
			m_DownloadNotice.text = string.Empty;
			StartServerInfoCheck();
		}


		// Server에서 업데이트 파일 정보 받아와서 Client Local VersionFile의 정보와 비교한후 다를경우 다운로드 및 저장
		if (m_bCompleteServerXmlDownload == true)
		{
			m_bCompleteServerXmlDownload = false;
			m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_update"), 0);
			m_DownloadNotice.text = string.Empty;
			StartCoroutine(UpdateNewAssetBundles());
		}

		if (m_bCompleteNewUpdate && m_bWaitVideo)
		{
			m_bLoadXml = true;
			m_bCompleteNewUpdate = false;
			m_DownloadNotice.text = string.Empty;
			StartCoroutine(XmlLoadCoroutine());
			StartCoroutine(BgmLoadCoroutine());
		}

		if (m_OBBFileWWW != null && m_OBBFileWWW.isDone == false)
		{
			m_SliderTotal.sliderValue	= m_OBBFileWWW.progress;
			m_SliderOneFile.sliderValue	= Time.frameCount % 2;
			m_SliderDesc.text			= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_action"), (int)(m_OBBFileWWW.progress * 100));
		}


		if (m_ZipFileWWW != null && m_ZipFileWWW.isDone == false)
		{
			m_SliderTotal.sliderValue			= m_ZipFileWWW.progress;
			m_SliderOneFile.sliderValue			= Time.frameCount % 2;
			m_SliderDesc.text					= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_download"), m_DownloadingZipFile, ZipFileCount, (int)(m_ZipFileWWW.progress * 100));
		}

		if (m_FontFileWWW != null && m_FontFileWWW.isDone == false)
		{
			m_SliderTotal.sliderValue = m_FontFileWWW.progress;
			m_SliderOneFile.sliderValue = Time.frameCount % 2;
			m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_action"), (int)(m_FontFileWWW.progress * 100));
		}

		if (m_VideoFileWWW != null && m_VideoFileWWW.isDone == false)
		{
			m_SliderTotal.sliderValue = m_VideoFileWWW.progress;
			m_SliderOneFile.sliderValue = Time.frameCount % 2;
			m_SliderDesc.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_compress_movie"), (int)(m_VideoFileWWW.progress * 100));
		}

		if (m_bWaitUnZip == true)
		{
			m_SliderOneFile.sliderValue = Time.frameCount % 2;
		}

	}

	public void UpdateXmlLoadProgress()
	{
		float fLoadRate = SingletonBehaviour<DBManager>.Instance.GetRateLoadXml();
		m_SliderDesc.text			= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_apply"), (int)(fLoadRate * 100));
		m_SliderTotal.sliderValue	= fLoadRate;
		m_SliderOneFile.sliderValue = ((int)(fLoadRate * 100)) % 2;
		if (fLoadRate >= 1.0f)
		{
			m_SliderOneFile.sliderValue = 1.0f;
		}
	}

	private IEnumerator DownloadFontFile()
	{
		Debug.Log("DownloadFontFile");
		string strFontFileURL = string.Format("{0}{1}{2}/{3}.scab", UpdateURL, DeviceURL, ServicePath, c_FontFileName);
		using (m_FontFileWWW = new WWW(strFontFileURL))
		{
			yield return m_FontFileWWW;

			if (m_FontFileWWW.error != null)
			{
				UnityEngine.Debug.Log(m_FontFileWWW.error);
				UnityEngine.Debug.Log(" FontFile DownLoad Failed..");
				NoticePopup(StartApplyFont, "error_network_1_title", "error_network_5", "error_network_btn");
				m_FontFileWWW.Dispose();
				m_FontFileWWW = null;
				yield break;
			}

			yield return null;

			NGUITools.Save(c_FontFileName, m_FontFileWWW.bytes, ActionSaveExeption);

			m_NeedDownloadFont = false;
			StartCoroutine (ApplyFont ());
			
			yield return null;
			m_FontFileWWW.Dispose();
			m_FontFileWWW = null;
		}
	}

	private void SetNewFont(Font newFont)
	{
		m_LabelHeroin.font.dynamicFont = newFont;
	}

	private IEnumerator ApplyFont()
	{
		Debug.Log ("ApplyFont");
		byte[] AssetBytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(c_FontFileName);

		if (AssetBytes == null)
		{
			if (m_AppInfoLoaded)
				DoAfterServerAppInfo();
			else {
				m_NeedDownloadFont = true;
				StartServerAppInfoCheck();
			}
			yield break;
		}

		AssetBundleCreateRequest CreateAsset = AssetBundle.CreateFromMemory(AssetBytes);
		while(!CreateAsset.isDone)
		{
			yield return null;
		}

		if (CreateAsset.assetBundle == null)
		{
			if (m_AppInfoLoaded)
				DoAfterServerAppInfo();
			else
				StartServerAppInfoCheck();
			yield break;
		}

		Font newFont = CreateAsset.assetBundle.mainAsset as Font;

		if (newFont != null) {
			SetNewFont(newFont);
		}

		if (m_AppInfoLoaded)
			DoAfterServerAppInfo();
		else
			StartServerAppInfoCheck();
	}

	private IEnumerator CheckServerAppInfo()
	{
		yield return new WaitForSeconds(0.1f);
		Debug.Log ("CheckServerAppInfo");

		string strServerAppVer = string.Empty;
		int nServerStop = 0;
		string url = string.Format("{0}?nocache={1}",AppInfoURL, (DateTime.Now - new DateTime(0)).TotalSeconds);
		using (WWW AssetApp = new WWW(url))
		{
			yield return AssetApp;
			if (AssetApp.error != null)
			{
				UnityEngine.Debug.Log(AssetApp.error);
				NoticePopup(StartServerAppInfoCheck, "error_network_1_title", "error_network_1", "ui_ch_button_confirm");
				AssetApp.Dispose();

				yield break;
			}

			int specServer = -1;
			bool specServerOnly = false;
			int nLocalAppVersion = int.Parse(DRATADEXHub.BUNDLE_VERSION.Replace(".", string.Empty));

			bool allCountry = false;
			List<AppInfoFile> dataList = CustomParseXml<AppInfoFile>(AssetApp, ShowInvalidAppInfo);
			if (dataList != null)
			{
				AppInfoFile data = null;
				foreach(AppInfoFile item in dataList) {
					if (nLocalAppVersion == int.Parse(item.AppVersion.Replace(".", string.Empty))) {
						data = item;
						break;
					} else {
						if (data == null || (CompareVersion(data.AppVersion, item.AppVersion) < 0))
							data = item;
					}
				}
				strServerAppVer	= data.AppVersion;
				m_ServerObbVersion = data.ObbVersion;
				nServerStop		= data.ServerStop;
				specServerOnly	= data.SpecServerOnly == 1;
				specServer		= data.SpecServer;
				NetworkManager.MaxTimeout = data.MaxTimeout;
				NetworkManager.RetryCnt = data.RetryCnt;
				ChatNetworkManager.MaxTimeout = data.CMaxTimeout;
				ChatNetworkManager.RetryCnt = data.CRetryCnt;
				if (data.MsgMaxTimeout > 0)
					CCheckNetResponse.ServerDelayTime = data.MsgMaxTimeout;
				allCountry = data.Permission == 1;
				ZipFileVersion = Math.Max(data.ZipFileVersion, c_fZipFileVersion);
				ZipFileCount = Math.Max(data.ZipFileCount, c_ZipFileCount);
				DateTime dateValue = DateTime.MinValue;
				DateTime.TryParseExact(data.MaintenanceEndTime , "yyyy-MM-dd HH:mm:ss zzz", new CultureInfo("en-US"), DateTimeStyles.None, out dateValue);
				Singleton<OptionManager>.Instance.MaintenanceEndTime = dateValue;
				Singleton<OptionManager>.Instance.SetIgnoreLanguage(data.IgnoreLang);
				Singleton<OptionManager>.Instance.InitializeLang();

				Updateheroin HeroinData = SingletonBehaviour<DBManager>.Instance.GetUpdateHeroinIndex(m_nTouchCount);
				m_LabelHeroin.text	= SingletonBehaviour<DBManager>.Instance.GetText(HeroinData.mc_script);
				m_GameTip.text = Singleton<ResourceManager>.Instance.GetLoadingTip(((m_nTouchCount + m_nTouchRand) % 23) + 1);
			}
			else
			{
				ShowInvalidAppInfo();
				yield break;
			}

			if (specServerOnly) {
				Singleton<OptionManager>.Instance.SpecServer = specServer;
			} else {
				Singleton<OptionManager>.Instance.SpecServer = -1;
			}
			
			if (nServerStop == 1) {
				ShowServerStopPopup();
				yield break;
			}

			if (string.IsNullOrEmpty(strServerAppVer))
			{
				ShowInvalidAppInfo();

				AssetApp.Dispose();
				yield break;
			}

			int nServerAppVersion	= int.Parse(strServerAppVer.Replace(".", string.Empty));

			if (nServerAppVersion > nLocalAppVersion)
			{
				DeleteOBBFiles();
				ShowNewAppPopup();
				yield break;
			}
			else if (nServerAppVersion < nLocalAppVersion) {
				Debug.Log("ServerAppVersion : " + nServerAppVersion);
				Debug.Log("LocalAppVersion : " + nLocalAppVersion);
				Singleton<OptionManager>.Instance.SpecServer = (int)eServer.dev_ja;
				nServerStop = 0;
			}

			bool bDownLoadObb = false;
			
			if (allCountry == false)
			{
				using (WWW wwwIpCheck = new WWW(@"http://geoip.example/api/ip_country.php"))
				{
					yield return wwwIpCheck;
					if (wwwIpCheck.error != null)
					{
						UnityEngine.Debug.Log(wwwIpCheck.error);
						ShowInvalidAppInfo();

						AssetApp.Dispose();
						wwwIpCheck.Dispose();
						yield break;
					}
					string strIpCountry = wwwIpCheck.text;
					UnityEngine.Debug.Log(strIpCountry);

					JSONObject jsonObj = new JSONObject(strIpCountry);
					if (jsonObj.GetField("country").str == "CN")
					{
						ShowInvalidAppInfo();

						AssetApp.Dispose();
						wwwIpCheck.Dispose();
						yield break;
					}
				}
			}

			if (bDownLoadObb)
			{
				m_MsgBoxYN.Open(SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_title"), 
								SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_contents"),
								SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_yes"),
								SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_no"),
								OkMsgBoxOBBFiles,
								NoMsgBoxWifi,
								NoMsgBoxWifi);
				yield break;
			}

			m_AppInfoLoaded = true;
			DoAfterServerAppInfo ();

			if (string.IsNullOrEmpty(strServerAppVer))
			{
				ShowInvalidAppInfo();

				AssetApp.Dispose();
				yield break;
			}

			AssetApp.Dispose();
		}
	}

	private void DoAfterServerAppInfo()
	{
		if (m_NeedDownloadFont) {
			NoticePopup(() => {
				StartCoroutine(DownloadFontFile());
			}, SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_title")
			, SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_contents")
			, SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_yes"));
		}
		else if (m_ClientZipCount != ZipFileCount) {
			if (LocalVer < ZipFileVersion) {
				NoticePopup(StartDownloadZipFiles, SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_title"),
					SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_contents"),
					SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_yes"));
			}
			else {
				PlayerPrefs.SetInt(c_strSaveZipCount, ZipFileCount);
				StartServerInfoCheck ();
			}
		} else {
			StartServerInfoCheck();
		}
	}

	private void ShowInvalidAppInfo()
	{
		NoticePopup(StartServerAppInfoCheck, "error_network_1_title", "error_network_1", "ui_ch_button_confirm");
	}
	private IEnumerator DownLoadOBBFile()
	{
		DeleteOBBFiles();
		m_DownloadNotice.text = SingletonBehaviour<DBManager>.Instance.GetText(DownloadNotice);
		string strOBBFileURL = string.Format(OBBFileURL, Util.GetAppVersionCode(), DRATADEXHub.APP_ID);
		
		using (m_OBBFileWWW = new WWW(strOBBFileURL))
		{
			yield return m_OBBFileWWW;

			if (m_OBBFileWWW.error != null)
			{
				UnityEngine.Debug.Log(m_OBBFileWWW.error);
				UnityEngine.Debug.Log("OBB File DownLoad Failed..");
				NoticePopup(OkMsgBoxOBBFiles, "error_network_1_title", "error_network_4", "error_network_btn");
				m_OBBFileWWW.Dispose();
				m_OBBFileWWW = null;
				yield break;
			}

			bool bSaveSuccess = Util.SaveOBB(m_OBBFileWWW.bytes, ActionSaveExeption);
			if (bSaveSuccess) {
				PlayerPrefs.SetInt(c_strSaveOBBVersion, m_ServerObbVersion);
				m_bCompleteOBBFile			= true;
				m_OBBFileWWW.Dispose();
                m_OBBFileWWW				= null;
			} else {
				m_bCompleteOBBFile			= false;
				m_OBBFileWWW = null;

				Debug.Log("Fail to SaveOBB");
			}
		}

		using (AndroidJavaClass unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject current_activity = unity_player.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", current_activity, new AndroidJavaClass("com.galrarex.soccerspirits.normal.freefull.google.jp.android.common.PushProxyActivity"));
			current_activity.Call("startActivity", intent);
		}
	}

	private IEnumerator DownLoadZipFile()
	{
		Screen.sleepTimeout = -1;

		for (int i = 0; i < ZipFileCount; ++i)
		{
			int nFileIndex = i + 1;
			if (nFileIndex <= m_ClientZipCount)
				continue;

			while (m_ClientZipCount < nFileIndex - 3) {
				m_bWaitUnZip = true;
				yield return null;
			}
			m_bWaitUnZip = false;

			string strZipFileURL = UpdateURL + DeviceURL + "/" + string.Format(strZipFileName, nFileIndex);
			m_DownloadNotice.text = SingletonBehaviour<DBManager>.Instance.GetText(DownloadNotice);
			using (m_ZipFileWWW = new WWW(strZipFileURL))
			{
				m_DownloadingZipFile	= nFileIndex;
				yield return m_ZipFileWWW;

				if (m_ZipFileWWW.error != null)
				{
					UnityEngine.Debug.Log(m_ZipFileWWW.error);
					UnityEngine.Debug.Log(" Zip File DownLoad Failed..");
					NoticePopup(StartDownloadZipFiles, "error_network_1_title", "error_network_5", "error_network_btn");
					m_ZipFileWWW.Dispose();
					m_ZipFileWWW = null;
					break;
				}

				m_SliderTotal.sliderValue = 1.0f;
				m_SliderOneFile.sliderValue = 1.0f;
				m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");

				yield return null;
				StartCoroutine(Unzip(m_ZipFileWWW.bytes, nFileIndex));
				
				yield return null;
				m_ZipFileWWW.Dispose();
				m_ZipFileWWW = null;
			}
		}
	}

	private IEnumerator Unzip(byte[] stream, int nFileIndex) {
		MemoryStream memStream = new MemoryStream(stream);
		ZipInputStream zip = new ZipInputStream(memStream);
		ZipEntry S;

		while ((S = zip.GetNextEntry()) != null) {
			string fileName = Path.GetFileName(S.Name);
			
			string filePath = Util.GetCachesPath() + "/" + fileName;
			if (File.Exists(filePath))
				File.Delete(filePath);

			string directoryPath = Path.GetDirectoryName(filePath);
			if (false == Directory.Exists(directoryPath))
				Directory.CreateDirectory(directoryPath);

			if (string.IsNullOrEmpty(fileName) == false) {
				using (FileStream streamWriter = File.Create(filePath)) {
					int size = 2048;
					byte[] data = new byte[2048];
					while (true) {
						size = zip.Read(data, 0, data.Length);
						if (size > 0) {
							streamWriter.Write(data, 0, size);
							streamWriter.Flush();
						} else {
							break;
						}
					}
					if (size < 0)
					{
						// 잘못된 파일 삭제.
						Debug.LogError("Zip Error");
						streamWriter.Dispose();
						File.Delete(filePath);
						break;
					}
				}
			}

		}

		zip.Close();
		memStream.Close();

		m_ClientZipCount= nFileIndex;
		PlayerPrefs.SetInt(c_strSaveZipCount, nFileIndex);
		if (nFileIndex == ZipFileCount)
		{
			m_bCompleteUnZipFile = true;
			m_SliderTotal.sliderValue = 1.0f;
			m_SliderOneFile.sliderValue = 1.0f;
			PlayerPrefs.SetFloat(c_strSavePatchVersion, ZipFileVersion);
		}
		yield return null;
	}

	private IEnumerator CheckServerInfo()
	{
		Debug.Log ("CheckServerInfo");
		string url = string.Format("{0}?nocache={1}",UpdateInfoURL, (DateTime.Now - new DateTime(0)).TotalSeconds);
		if (Singleton<OptionManager>.Instance.SpecServer != -1)
		{
			url = string.Format("{0}?nocache={1}",
				UpdateURL + DeviceURL + "/JP/PatchReviewJP.xml"
				, (DateTime.Now - new DateTime(0)).TotalSeconds);
		}
		using (WWW Asset = new WWW(url))
		{
			yield return Asset;
			if (Asset.error != null)
			{
				UnityEngine.Debug.Log(Asset.error);
				NoticePopup(StartServerInfoCheck, "error_network_1_title", "error_network_1", "ui_ch_button_confirm");
				Asset.Dispose();
				yield break;
			}

			List<PatchFile> dataList = CustomParseXml<PatchFile>(Asset);
			if (dataList != null)
			{
				// 업로드 전 중복 확인 실패시 컨슘되지 않은 구버전 데이터가 추가됨.
				// 같은 파일에 대한 구버전이 추가등록 되었을시 구버전 데이터 제거.
				List<PatchFile> mergedDataList = new List<PatchFile>();
				Dictionary<string, PatchFile> namedData = new Dictionary<string, PatchFile>();
				foreach (PatchFile data in dataList)
				{
					string pathName = string.Format("{0}/{1}", data.Path, data.FileName);
					
					if (!namedData.ContainsKey(pathName))
					{
						// 자기 버젼보다 이후 버젼은 제외.
						if (string.IsNullOrEmpty(data.BundleVersion) || CompareVersion(Util.GetAppVersion(), data.BundleVersion) >= 0)
							namedData.Add(pathName, data);
					}
					else
					{
						PatchFile cData = namedData[pathName];
						// 이후 버젼은 정정 패치사도 불가능. 버젼 적어서 올안리자
						if (!string.IsNullOrEmpty(data.BundleVersion)
							&& CompareVersion(Util.GetAppVersion(), data.BundleVersion) >= 0)
						{
							if (string.IsNullOrEmpty(cData.BundleVersion)
							    || CompareVersion(data.BundleVersion, cData.BundleVersion) >= 0)
							{
								namedData.Remove(pathName);
								namedData.Add(pathName, data);
							}
						}
					}
				}

				mergedDataList.AddRange(namedData.Values);
				foreach (PatchFile data in mergedDataList)
				{
					Singleton<ResourceDownLoadManager>.Instance.AddPatchFileInfo(data);
					float fDataVersion = float.Parse(data.Version, CultureInfo.InvariantCulture);
					if (LocalVer < fDataVersion)
					{
						m_DicNewUpdateServerInfo.Add(data.FileName, data);
					}
				}
			}

			Asset.Dispose();
			m_bCompleteServerXmlDownload = true;
		}

		yield return null;
	}

	private IEnumerator CheckCensorInfo()
	{
		Debug.Log ("CheckCensorInfo");
		string url = string.Format("{0}?nocache={1}",
			UpdateURL + DeviceURL + ServicePath + CensorInfoUrlName
			, (DateTime.Now - new DateTime(0)).TotalSeconds);
		using (WWW Asset = new WWW(url))
		{
			yield return Asset;
			if (Asset.error != null)
			{
				UnityEngine.Debug.Log(Asset.error);
				NoticePopup(StartCensorInfoCheck, "error_network_1_title", "error_network_1", "ui_ch_button_confirm");
				Asset.Dispose();
				yield break;
			}

			List<PatchFile> dataList = CustomParseXml<PatchFile>(Asset);
			if (dataList != null)
			{
				foreach (PatchFile data in dataList)
				{
					Singleton<ResourceDownLoadManager>.Instance.AddPatchFileInfo(data);
				}
			}

			Asset.Dispose();
			m_bCompleteServerXmlDownload = true;
		}

		yield return null;
	}

	private IEnumerator UpdateNewAssetBundles()
	{
		foreach (PatchFile PatchFile in m_DicNewUpdateServerInfo.Values)
		{
			float fPatchVersion = float.Parse(PatchFile.Version, CultureInfo.InvariantCulture);
			string strDirPath = string.Format("ver{0}/{1}/",fPatchVersion, PatchFile.Path);
			string strFilePath = UpdateURL + DeviceURL + ServicePath + "/" + strDirPath + PatchFile.FileName + ".scab";

			using (WWW Asset = new WWW(strFilePath))
			{
				yield return Asset;
				if (Asset.error != null)
				{
					UnityEngine.Debug.Log(Asset.error);
					UnityEngine.Debug.Log(strFilePath);
					continue;
				}

				NGUITools.Save(PatchFile.FileName, Asset.bytes, ActionSaveExeption);
				m_fMaxPatchVersion = Mathf.Max(m_fMaxPatchVersion, fPatchVersion);
				UpdateInfo();
				m_SliderOneFile.sliderValue = (UpdateCount % 2) / 1.0f;

				if (!PatchFile.Path.Equals("DB") || !Util.IsEncAsset(Asset.bytes))
				{
					Asset.assetBundle.Unload(true);
				}

				Asset.Dispose();
			}
		}
		yield return null;

		if (PlayerPrefs.GetInt(c_saveVideo, 0) == 0)
		{
			if (File.Exists(playVideoFile) == false)
			{
				NoticePopup(() => {
					StartCoroutine(VideoDownload());
				} , SingletonBehaviour<DBManager>.Instance.GetText("ui_movie_download_confirm_title")
				, SingletonBehaviour<DBManager>.Instance.GetText("ui_movie_download_confirm_content")
				, SingletonBehaviour<DBManager>.Instance.GetText("ui_wifi_yes"));
				yield return null;
			}
			else
			{
				m_bWaitVideo = true;
			}

			PlayerPrefs.SetInt(c_saveVideo, 1);
		} else {
			m_bWaitVideo = true;
		}


		m_DicNewUpdateServerInfo.Clear();

		m_SliderTotal.sliderValue		= 1.0f;
		m_SliderOneFile.sliderValue		= 1.0f;
		m_SliderDesc.text				= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_update"), 100);
		PlayerPrefs.SetFloat(c_strSavePatchVersion, m_fMaxPatchVersion);

		m_bCompleteNewUpdate = true;
	}

	private IEnumerator XmlLoadCoroutine() {
	
		yield return null;
	
		if (DontLoadPatchServerXml) {
			SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml(eResourceLoad, LoadCompleteAction);
		} else {
			SingletonBehaviour<DBManager>.Instance.LoadAllBinary(LoadCompleteAction);
		}
	}

	private IEnumerator VideoDownload()
	{
		using (m_VideoFileWWW = new WWW("http://patch-cdn.example/soccerspirits/JP_Trailer/SC_Trailer_JP_90.mp4"))
		{
			yield return m_VideoFileWWW;

			if (m_VideoFileWWW.error != null)
			{
				UnityEngine.Debug.Log(m_VideoFileWWW.error);
				UnityEngine.Debug.Log(" Video File DownLoad Failed..");
				NoticePopup(StartDownloadVideoFiles, "error_network_1_title", "error_network_5", "error_network_btn");
				m_VideoFileWWW.Dispose();
				m_VideoFileWWW = null;
				yield break;
			}

			m_SliderTotal.sliderValue = 1.0f;
			m_SliderOneFile.sliderValue = 1.0f;
			m_SliderDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_read");

			yield return null;

			FileStream stream = new FileStream(playVideoFile, FileMode.Create);
			
			stream.Write(m_VideoFileWWW.bytes, 0, m_VideoFileWWW.bytes.Length);
			stream.Close();
			yield return null;
			m_VideoFileWWW.Dispose();
			m_VideoFileWWW = null;
			m_bWaitVideo = true;
		}
	}


	private static int CompareVersion(string a, string b)
	{
		string[] pa = a.Split('.');
		string[] pb = b.Split('.');
		for (int i = 0; i < Math.Max(pa.Length, pb.Length); ++i)
		{
			int na = i < pa.Length ? int.Parse(pa[i]) : 0;
			int nb = i < pb.Length ? int.Parse(pb[i]) : 0;
			if (na != nb)
				return na.CompareTo(nb);
		}
		return 0;
	}

	private static void TimeMethod(Action methodToTime)
	{
		System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
		watch.Start();
		methodToTime();
		watch.Stop();
		UnityEngine.Debug.Log(string.Format("{0} : {1}", methodToTime.ToString(), watch.ElapsedMilliseconds));
	}

	private IEnumerator BgmLoadCoroutine() {
		yield return null;
		CSoundManager.Instance.LoadAllBgm();
	}

	private IEnumerator LoadProgressCoroutine()
	{
		yield return null;
		while(true)
		{
			float fLoadRate = SingletonBehaviour<DBManager>.Instance.GetRateLoadXml();
			m_SliderDesc.text			= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_apply"), (int)(fLoadRate * 100));
			m_SliderTotal.sliderValue	= fLoadRate;
			m_SliderOneFile.sliderValue = ((int)(fLoadRate * 100)) % 2;
			
			UnityEngine.Debug.Log(string.Format("LoadRate : {0}", fLoadRate));
			if (fLoadRate >= 1.0f)
			{
				m_SliderOneFile.sliderValue = 1.0f;
				break;
			}
			yield return null;
		}
		UnityEngine.Debug.Log("Complete");
	}

	private void UpdateInfo()
	{
		UpdateCount++;
		float fUpdateRate = ((float)UpdateCount/(float)m_DicNewUpdateServerInfo.Count);
		m_SliderTotal.sliderValue	= fUpdateRate;
		int nCount					= (int)(fUpdateRate * 100);
		m_SliderDesc.text			= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_updatesys_update"), nCount);
	}

	private void LoadCompleteAction()
	{
		StartCoroutine(GoLogin());
	}

	private IEnumerator GoLogin()
	{
		UnityEngine.Debug.Log("Begin GoLogin");
		UnityEngine.Debug.Log(string.Format("Begin Cnt{0},{1}",cntUpdate, cntFUpdate));
		yield return new WaitForSeconds(0.1f);

		//Wait for Load SeverInfo
		while(!Singleton<OptionManager>.Instance.IsServerSaved())
		{
			Invoke("ShowServerOptionPopup", 0.1f);
			yield return new WaitForSeconds(0.5f);
		}


		while(m_MsgBoxOption.gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.1f);
		}


		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
	}

	private void ExecuteTouchScreen()
	{
		++m_nTouchCount;
		m_SprAnim.gameObject.SetActive(false);
		
		Updateheroin HeroinData = SingletonBehaviour<DBManager>.Instance.GetUpdateHeroinIndex(m_nTouchCount);
		bool bIsBook = HeroinData.mc_illust_face.Contains("face1");
		m_SprHeroin.gameObject.SetActive(!bIsBook);
		m_SprHeroin.spriteName = HeroinData.mc_illust_face;
		m_SprHeroin.MakePixelPerfect();
		m_LabelHeroin.text = SingletonBehaviour<DBManager>.Instance.GetText(HeroinData.mc_script);
		m_GameTip.text = Singleton<ResourceManager>.Instance.GetLoadingTip(((m_nTouchCount + m_nTouchRand) % 23) + 1);
		AudioClip clip = CSoundManager.Instance.GetMentSoundAudioClip(HeroinData.snd_voice);
		CSoundManager.Instance.UpdateScenePlayMentSound(clip);

		StartCoroutine(ReEnableScreen(clip));
	}

	private IEnumerator ReEnableScreen(AudioClip HeroinClip)
	{
		m_BtnScreen.enabled = false;
		yield return new WaitForSeconds(0.1f);
		m_BtnScreen.enabled = true;
	}

	private void OkMsgBoxError()
	{
		Application.Quit();
	}

	private bool IsEnableWifi()
	{
		return Util.IsWifiConnect();
	}

	private	void	ShowServerOptionPopup() {
		if (Singleton<OptionManager>.Instance.IsServerSaved() == true)
			return;

		if (m_MsgBoxOption.gameObject.activeSelf)
			return;

		eServer eDefaultServer = Singleton<OptionManager>.Instance.DefaultServer;
		if (Singleton<OptionManager>.Instance.Language != eLanguage.ko)
		{
			eDefaultServer = eServer.live_global;
		}
		string[] nSelectText	= new string[servers.Length];
		int nDefaultIdx			= 0;
		for (int n = 0; n < servers.Length; ++n) {
			eServer value = servers[n];
			nSelectText[n] = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("option_server_{0}", value));
			if (value == eDefaultServer) {
				nDefaultIdx = n;
			}
		}
		m_MsgBoxOption.Open(SaveServerOption, "option_setup_server", "ui_button_confirm", nSelectText, nDefaultIdx);
	}

	private	void	SaveServerOption() {
		Debug.Log("SaveServerOption " + Singleton<OptionManager>.Instance.IsServerSaved());
		Singleton<OptionManager>.Instance.SaveServerValue(servers[m_MsgBoxOption.Result]);
		Debug.Log("SaveServerOption " + Singleton<OptionManager>.Instance.IsServerSaved());
	}

	private void ActionSaveExeption()
	{
		m_MsgBoxNotice.Open(OkMsgBoxSaveExeption, string.Empty, "ui_compress_capacity"
			, "ui_button_confirm", null, false );
		if (m_MsgBoxNotice.m_CloseBtn != null)
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
	}

	// 서버점검.
	private void ShowServerStopPopup() {
		AppBackButtonManager.Instance.ShowServerStopPopup( m_MaintenanceNotice );
	}

	private void ShowNewAppPopup() {
		m_MsgBoxNotice.Open(OkMsgBoxNewApp, string.Empty, "ui_compress_update"
			, "ui_button_confirm", null, false);
		if (m_MsgBoxNotice.m_CloseBtn != null)
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive(false);
	}
	
	private void NoticePopup(Action OkAction, string strTitle, string strDesc, string strBtn) {
		m_MsgBoxNotice.Open (OkAction, strTitle, strDesc, strBtn, null, false);
		if (m_MsgBoxNotice.m_CloseBtn != null)
			m_MsgBoxNotice.m_CloseBtn.gameObject.SetActive (false);
	}

	void OkMsgBoxNewApp() {
		Application.OpenURL("http://store.example/b?i=9599&g=9602");
		Application.Quit();
	}

	void DeleteOBBFiles() {
		string obbPath = Util.GetOBBPath();
		if (Directory.Exists(obbPath) == false)
			return;

		String[] files = Directory.GetFiles(obbPath);
		for (var i=0;i<files.Length;i++)
		{
			Util.DeleteFile(files[i]);
		}

		Directory.Delete(obbPath);
	}

	private void OkMsgBoxSaveExeption() {
		Application.Quit();
	}

	private List<T> CustomParseXml<T>(WWW xmlAsset, Action ActException = null) where T : new() {
		try
		{

			using (StreamReader streamReader = new StreamReader(new MemoryStream(xmlAsset.bytes)))
			{
				InfoXmlDBHandler<T> xmlDbHandler = new InfoXmlDBHandler<T>();
				SmallXmlParser parser = new SmallXmlParser();
				parser.Parse(streamReader, xmlDbHandler);
				parser = null;
				return xmlDbHandler.DataList;
			}
		}
		catch(Exception e)
		{
			if (ActException != null)
				ActException();
			throw e;
		}

	}
}
