/*
 * Keeps the player's device settings (sound, push, vibration, speech bubbles, weather effects,
 * language and server) in memory and persists them to PlayerPrefs. Initialize loads language, then
 * server, then sound, then the remaining toggles, and the Save* methods write single values back.
 * Toggles are stored as the strings on/off, and a missing key reads as on; language and server are
 * stored as enum ints. GetPlayerPrefsKey builds per-user keys from a region prefix and the user
 * handle, and SetIgnoreLanguage configures what RemoveIgnoreLangs filters out.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class OptionManager : Singleton<OptionManager>
{
	// Constants
	public const string c_CommunityURL = "http://community.example/kr";
	public const string c_CommunityURL_global = "https://community.example/global";
	public const string c_CommunityURL_global_cn = "https://community.example/global_cn";
	public const string c_CommunityURL_japan = "https://community.example/jp";

	const string c_DontShowPopupLastSee = "MentPopupLastSee";

	// Key for individual user's PlayerPrefs
	const string c_strKoreaPrefsKey = "K_{0}_{1}";
	const string c_strGlobalPrefsKey = "G_{0}_{1}";

	// PlayerPrefs save keys
	const string c_SaveBGMOn = "OptionBgm";
	const string c_SaveEffOn = "OptionEff";
	const string c_SaveMentOn = "OptionMent";
	const string c_SavePushOn = "OptionPush";
	const string c_SaveVibration = "OptionVibration";
	const string c_SaveSpeechBubble = "OptionSpeechBubble";
	const string c_SaveWeatherEffect = "OptionWeatherEffect";
	const string c_SaveLang = "OptionLang";
	const string c_SaveServer = "OptionServer";

	// Other Keys
	const string c_SaveOn = "on";
	const string c_SaveOff = "off";
	const string c_SaveFirstLogin = "FirstLogin";

	public string InquireAddress;

	// Public Fields
	public bool SndBGMOn { get; set; }
	public bool SndEffOn { get; set; }
	/// <summary>
	/// Setting this forwards the new state to CSoundManager at once, so InitializeSoundMent applies
	/// the loaded value to the sound system too.
	/// </summary>
	public bool SndMentOn { get { return m_bSndMentOn; } set { m_bSndMentOn = value; CSoundManager.Instance.MentSoundOnOff( SndMentOn ); } }
	public bool SandBox { get; set; }
	public bool PushOn { get; set; }
	public bool Vibration { get; set; }
	public bool SpeechBubble { get; set; }
	public bool WeatherEffect { get; set; }

	public eLanguage Language { get; set; }
	public eServer Server { get; set; }
	public List<eLanguage> IgnoreLanguages { get; set; }
	public int SpecServer { get; set; }

	public DateTime MaintenanceEndTime { get; set; }

	public bool IsGlobalServer
	{
		get
		{
			return Server == eServer.live_global || Server == eServer.dev_global || Server == eServer.qa_global;
		}
	}

	public bool IsKoreaServer
	{
		get
		{
			return Server == eServer.live_ko || Server == eServer.dev_ko || Server == eServer.qa_ko;
		}
	}

	public bool IsReviewServer
	{
		get
		{
			return SpecServer == 4;
		}
	}

	public bool IsDontShowMentSoundPopupLastSee
	{
		get
		{
			// An unset key reads as 0, so the flag starts false.
			return PlayerPrefs.GetInt( c_DontShowPopupLastSee ) == 1 ? true : false;
		}
		set
		{
			int nVal = value ? 1 : 0;
			PlayerPrefs.SetInt( c_DontShowPopupLastSee, nVal );
		}
	}

	public string GetCommunityURL()
	{
		string retAmt = c_CommunityURL;
		if ( KnownLanguage != eLanguage.ko )
		{
			if ( KnownLanguage == eLanguage.zh_TW )
			{
				retAmt = c_CommunityURL_global_cn;
			}
			else
			{
				retAmt = c_CommunityURL_global;
			}
		}

		retAmt = c_CommunityURL_japan;

		return retAmt;
	}

	public eLanguage DefaultLanguage
	{
		get
		{
			return eLanguage.ja;
		}
	}

	// If the current language is unknown, return the default language
	public eLanguage KnownLanguage
	{
		get
		{
			// xu is treated as an unknown language and replaced by the default, ja.
			if( Language == eLanguage.xu )
			{
				return DefaultLanguage;
			}
			else
			{
				return Language;
			}
		}
	}

	public eServer DefaultServer
	{
		get
		{
			return eServer.live_ja;
		}
	}
	
	public bool IsLanguageSaved()
	{
		// -1 marks a missing key; any stored int, including the default language, counts as saved.
		return PlayerPrefs.GetInt( c_SaveLang, -1 ) == -1 ? false : true;
	}

	public bool IsServerSaved()
	{
		// A SpecServer of 0 or more counts as saved whatever PlayerPrefs holds.
		if( SpecServer >= 0 )
			return true;
		return PlayerPrefs.GetInt( c_SaveServer, -1 ) == -1 ? false : true;
	}

	public void InitializeLang()
	{
		// NOTE: always Use default language
		// 새로운 언어를 추가했을 경우, 기본적으로 기기의 언어로 셋팅된다. 

		Language = ( eLanguage ) PlayerPrefs.GetInt( c_SaveLang, ( int ) DefaultLanguage );
		// The default is written back only after SetIgnoreLanguage has run, which marks the
		// language as saved and broadcasts OnLocalize; if called earlier, the default stays in
		// memory only.
		if ( Language == DefaultLanguage && IsSetIgnoreLang )
		{
			SaveLanguageValue( Language );
		}
	}

	bool m_bSndMentOn = false;
	public void InitializeSoundMent()
	{
		string strInvalidOption = "-";
		// "-" marks a missing key so a first run can be told apart from a stored off value; on
		// first run the option is stored as on.
		string strFlag = PlayerPrefs.GetString( c_SaveMentOn, strInvalidOption );

		if ( strFlag.Equals( strInvalidOption ) )
		{
			/*
			 * 나레이션 음성출력 옵션 0 또는 1 인데 여기에 -1값을 추가했다.
			 * 1. BGM 이나 음성대화가 없는 페이지에 진입시 확성기 아이콘을 흑백아이컨(음소거)으로 변경해야 한다.
			 * 2. SpeechBubble 대화창도 보이지 않게 해야한다.
			 * 1의 경우 MentSoundOnOff의 값을 이용해서 위 요구조건을 충족시킬 수 있지만,
			 * MentSoundOnOff를 OptionManager에서 제어하므로, 매번 BaseBG 클래스의 OnLoadComplete에서
			 * 확성기 아이콘이 변경되있는지를 조회해서 변경시키는 로직이 추가로 필요하다는 불편함이 있다.
			 * 그냥 -1 값으로 처리하면 OptionManager이 이를 처리해주고,
			 * 2번까지 같이 처리해줘서 BaseBG에서는 아무 처리가 필요 없다.
			 */
			strFlag = GetSave( true );
			PlayerPrefs.SetString( c_SaveMentOn, strFlag );
		}

		SndMentOn = IsOn( strFlag );
	}

	public void InitializeServer()
	{
		// Falls back to live_ja when nothing is stored; whenever the resolved server is that
		// default it is written back, so IsServerSaved reports true afterwards.
		Server = ( eServer ) PlayerPrefs.GetInt( c_SaveServer, ( int ) DefaultServer );
		if ( Server == DefaultServer && PlayerPrefs.GetInt( c_SaveFirstLogin, 0 ) != 0 )
		{
			SaveServerValue( Server );
		}

		// 서버 삭제 요청으로 인해 PrefsKey Server 서버의 경우 HardCoding 으로 설정 되도록 적용
		if ( Server == DefaultServer )
		{
			SaveServerValue ( Server );
		}
	}

	public void Initialize()
	{
		InitializeLang();

		InitializeServer();

		InitializeSound();

		// Each toggle goes through IsOn, so a key that was never written starts as on.
		PushOn = IsOn( PlayerPrefs.GetString( c_SavePushOn ) );
		Vibration = IsOn( PlayerPrefs.GetString( c_SaveVibration ) );
		SpeechBubble = IsOn( PlayerPrefs.GetString( c_SaveSpeechBubble ) );
		WeatherEffect = IsOn( PlayerPrefs.GetString( c_SaveWeatherEffect ) );

		// The saved push flag is overridden by the push manager's actual state, which is written
		// back so PlayerPrefs and PushOn agree with it.
		bool bPushOn = SingletonBehaviour<DRATADEXPushManager>.Instance.GetOnOffState();
		PlayerPrefs.SetString( c_SavePushOn, GetSave( bPushOn ) );
		PushOn = IsOn( PlayerPrefs.GetString( c_SavePushOn ) );
	}

	public void InitializeSound()
	{
		SndBGMOn = IsOn( PlayerPrefs.GetString( c_SaveBGMOn ) );
		SndEffOn = IsOn( PlayerPrefs.GetString( c_SaveEffOn ) );
		InitializeSoundMent();
	}

	private bool IsOn( string strSave )
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so unsaved toggles
		// default to on; any value other than on, such as off, reads as off.
		if ( strSave == string.Empty )
			return true;

		return strSave.Equals( c_SaveOn );
	}

	private string GetSave( bool bOn )
	{
		return bOn ? c_SaveOn : c_SaveOff;
	}

	public void SetOptionData()
	{
		InquireAddress = SingletonBehaviour<DBManager>.Instance.GetText( string.Empty );
	}

	public void SaveOptionValue( eOPTION opt, bool bOn )
	{
		string strOption = GetOptionSave( opt );
		PlayerPrefs.SetString( strOption, GetSave( bOn ) );
	}

	private string GetOptionSave( eOPTION opt )
	{
		switch ( opt )
		{
		case eOPTION.BGM: return c_SaveBGMOn;
		case eOPTION.EFF: return c_SaveEffOn;
		case eOPTION.MENT: return c_SaveMentOn;
		case eOPTION.PUSH: return c_SavePushOn;
		case eOPTION.VIBRATION: return c_SaveVibration;
		case eOPTION.SPEECHBUBBLE: return c_SaveSpeechBubble;
		case eOPTION.WEATHEREFFECT: return c_SaveWeatherEffect;
		}

		// Options without a key mapping give an empty key string.
		return string.Empty;
	}

	public void OpenUserAgreeTerms()
	{
	}

	public void SaveLanguageValue( eLanguage opt )
	{
		if ( opt != Language )
			Language = opt;

		PlayerPrefs.SetInt( c_SaveLang, ( int ) opt );
		// Tells every UI root to re-localize so visible text switches immediately.
		UIRoot.Broadcast( "OnLocalize" );
	}

	public void SaveServerValue( eServer opt )
	{
		if ( opt != Server )
			Server = opt;
		Debug.Log("SaveServerValue " + opt);
		PlayerPrefs.SetInt( c_SaveServer, ( int ) opt );
	}

	/// <summary>
	/// Call this method for every playerPrefs save/load.
	/// Key must be unique per user.
	/// </summary>
	public string GetPlayerPrefsKey( string strKey )
	{
		// Global servers use the G_ prefix and every other server uses K_, e.g. handle 1234 and
		// key Tab on a global server give G_1234_Tab; PlayerAssetManager's AssetInfo must already
		// hold the user handle.
		if( IsGlobalServer )
		{
			return string.Format( c_strGlobalPrefsKey, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle, strKey );
		}
		else
		{
			return string.Format( c_strKoreaPrefsKey, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle, strKey );
		}
	}

	/// <summary>
	/// Call this method for every playerPrefs save/load.
	/// Key must be unique per user.
	/// </summary>
	public string GetPlayerPrefsKey( int nKey )
	{
		// Same scheme as the string overload with the number formatted in, e.g. G_1234_5.
		if( IsGlobalServer )
		{
			return string.Format( c_strGlobalPrefsKey, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle, nKey );
		}
		else
		{
			return string.Format( c_strKoreaPrefsKey, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle, nKey );
		}
	}

	public eLanguage ImgLanguage
	{
		get
		{
			eLanguage eCurLang = Language;
			// Spanish, Portuguese and Russian reuse English image assets; any other language uses
			// its own. This reads Language, so xu is not mapped to the default here.
			return eCurLang == eLanguage.es || eCurLang == eLanguage.pt || eCurLang == eLanguage.ru ? eLanguage.en : eCurLang;
		}
	}

	bool IsSetIgnoreLang = false;
	public void SetIgnoreLanguage( string langs )
	{
		// Always replaces the list and marks the ignore set as configured, even for null or empty
		// input, which leaves nothing ignored. Names go through Enum.Parse, so an entry that is
		// not an eLanguage name throws ArgumentException; empty entries from doubled commas are
		// skipped.
		IgnoreLanguages = new List<eLanguage>();
		if ( string.IsNullOrEmpty( langs ) )
		{
			IsSetIgnoreLang = true;
			return;
		}

		string[] result = langs.Split( ',' );
		for ( int i = 0; i < result.Length; ++i )
		{
			if ( string.IsNullOrEmpty( result[i] ) )
				continue;

			IgnoreLanguages.Add( ( eLanguage )Enum.Parse( typeof( eLanguage ), result[i] ) );
		}

		IsSetIgnoreLang = true;
	}

	public eLanguage[] RemoveIgnoreLangs( eLanguage[] langs )
	{
		List<eLanguage> allowedLangs = new List<eLanguage>();

		foreach ( eLanguage lang in langs )
		{
			// Until SetIgnoreLanguage has run, es, pt and ru are dropped; afterwards only the
			// configured list is dropped. Input order is kept.
			if ( !IsSetIgnoreLang )
			{
				if ( lang == eLanguage.es || lang == eLanguage.pt || lang == eLanguage.ru )
					continue;

				allowedLangs.Add( lang );
			}
			else
			{
				if ( IgnoreLanguages.Contains( lang ) )
					continue;

				allowedLangs.Add( lang );
			}
		}
		return allowedLangs.ToArray();
	}
}
