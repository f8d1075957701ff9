/*
 * A persistent sound hub that other code reaches through the static Instance, which Awake sets. It
 * adds an AudioListener and five AudioSources to its object: one for one-shot effects, one for a
 * looping effect, two that crossfade background music, and one for character voice lines. Voice
 * file names are built from a format string, a character sound ID and an index, and are loaded
 * through the asset bundle manager with a "_jp" suffix. LoadAllBgm must finish loading the clips
 * before Initialize fills the three page slots that PlayBGM(int) switches between.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSoundManager : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of the crossfade that FixedUpdate runs.
	/// </summary>
	const float c_fFadeTime = 1.5f;
	
	public AudioClip ClickAudioClip;
	
	public AudioClip[] ManHeroinMentList = new AudioClip[21];
	public AudioClip[] WomanHeroinMentList = new AudioClip[21];
	
	/// <summary>
	/// GetMentSoundAudioClip searches these two arrays by exact clip name.
	/// </summary>
	public AudioClip[] ManHeroinMentJPList = new AudioClip[21];
	public AudioClip[] WomanHeroinMentJPList = new AudioClip[21];
	
	/// <summary>
	/// Page slots for PlayBGM(int), filled by Initialize: 0 is battle, 1 is main and 2 is manage.
	/// </summary>
	private AudioClip[] m_BGM = new AudioClip[ 3 ];
	
	private Transform m_transform;
	private AudioListener m_Listener;
	private AudioSource m_Source;
	private AudioSource m_LoopSource;
	private AudioSource m_BGMSourcePrev;
	private AudioSource m_BGMSourceCur;
	private AudioSource m_MentSource;
	
	/// <summary>
	/// These are the names that LoadAllBgm preloads and that IsBGM matches exactly; the first three
	/// have to be loaded before Initialize can run.
	/// </summary>
	private string[] bgmNames = new[] { "MainBGM_Main", "MainBGM_Manage", "MainBGM_Battle", "snd_card_background", "snd_music_gacha" };
	
	/// <summary>
	/// Keyed by the name that the loader passes back; Initialize and PlayBGM(string) look clips up
	/// by this key, while GetBGMClip matches the clip's own name.
	/// </summary>
	Dictionary<string, AudioClip> bgmClipList = new Dictionary<string, AudioClip>();
	public static CSoundManager Instance { get; set ;}
	public float BGMVolume { get; set; }
	public float Volume { get; set; }
	
	bool bProcBGM;
	float ProcBGMTime;
	int nPrevBGM;
	int nCurBGM;
	
	void Awake() 
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		// Seeds Unity's Random from the startup time in milliseconds, so random voice picks differ
		// between runs.
		Random.seed = (int)(Time.time*1000);
		
		m_transform = this.transform;
		m_Listener = m_transform.gameObject.AddComponent<AudioListener>();
		m_Source = m_Listener.gameObject.AddComponent<AudioSource>();
		m_LoopSource = m_Listener.gameObject.AddComponent<AudioSource>();
		m_BGMSourcePrev = m_Listener.gameObject.AddComponent<AudioSource>();
		m_BGMSourceCur = m_Listener.gameObject.AddComponent<AudioSource>();
		m_MentSource = m_Listener.gameObject.AddComponent<AudioSource>();
		
		BGMVolume = 0.3f;
		Volume = 1.0f;
		
		// Only the looping effect source and the two music sources loop; the effect and voice
		// sources play clips once.
		m_LoopSource.loop = true;
		m_BGMSourcePrev.loop = true;
		m_BGMSourceCur.loop = true;
		
		m_Source.volume = Volume;
		m_LoopSource.volume = Volume;
		m_MentSource.volume = Volume;
	}
	
	void FixedUpdate()
	{
		if ( bProcBGM == true )
		{
			ProcBGMTime = 0.0f;
			ProcBGMTime += Time.fixedDeltaTime;
			
			// ProcBGMTime is reset to zero before each step, so every fixed step moves volume by
			// BGMVolume times fixedDeltaTime divided by 1.5; at 0.3 and 0.02 that is 0.004 per
			// step, which reaches 0.3 after 75 steps, or 1.5 seconds.
			var fVolume = ( BGMVolume * ProcBGMTime ) / c_fFadeTime;
			m_BGMSourcePrev.volume -= fVolume;
			m_BGMSourceCur.volume += fVolume;

			// Once the new track reaches full BGM volume it is clamped there, and the old clip is
			// cleared so that only one track keeps playing.
			if ( m_BGMSourceCur.volume >= BGMVolume )
			{
				bProcBGM = false;
				ProcBGMTime = 0.0f;
				m_BGMSourceCur.volume = BGMVolume;
				
				m_BGMSourcePrev.clip = null;
			}
		}
	}

	public void LoadAllBgm()
	{
		foreach( var name in bgmNames )
		{
			// Each clip is added when the loader calls back, and its bundle is kept across scenes;
			// Dictionary.Add throws on a repeated name, so a second LoadAllBgm call fails.
			SingletonBehaviour<AssetBundleManager>.Instance.LoadSoundAssetObject( name, (bgm, obj) => {
				bgmClipList.Add(bgm, obj);
				
				SingletonBehaviour<AssetBundleManager>.Instance.AddDontDestroyBundle(bgm.GetHashCode());
				
				} );
		}
	}
	
	public bool IsBGM(string fileName)
	{
		foreach( var name in bgmNames)
		{
			if( name == fileName ) return true;
		}
		
		// The substring match is case-sensitive, so a name containing "bgm" or "BGM" counts but
		// one containing only "Bgm" does not.
		if (fileName.IndexOf( "bgm" ) >= 0) return true;
		if (fileName.IndexOf( "BGM" ) >= 0) return true;
		
		return false;
	}
	
	public AudioClip GetBGMClip( string filename )
	{
		// Matches the clip's own name rather than the dictionary key, and returns null when
		// nothing matches.
		foreach( var clip in bgmClipList.Values )
		{
			if( clip.name == filename )
			{
				return clip;
			}
		}
			
		return null;
	}
	
	public void Initialize()
	{
		// Slots that are already filled are kept; the dictionary indexer throws if a clip has not
		// finished loading yet.
		if( m_BGM[0] == null )
		{
			m_BGM[0] = bgmClipList["MainBGM_Battle"];
		}
		
		if( m_BGM[1] == null )
		{
			m_BGM[1] = bgmClipList["MainBGM_Main"];
		}
		
		if( m_BGM[2] == null )
		{
			m_BGM[2] = bgmClipList["MainBGM_Manage"];
		}
	}
	
    public void MentSoundOnOff( bool bOn )
    {
        // Muting sets the voice volume to zero instead of stopping playback, and a missing source
        // leaves the state unchanged.
        if( bOn == true && m_MentSource != null )
        {
            m_MentSource.volume = Volume;
        }
        else if( bOn == false && m_MentSource != null )
        {
            m_MentSource.volume = 0.0f;
        }
    }
    
    public void PlayAudioClip( AudioClip[] arAudioClip, int nIndex )
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		if( ( arAudioClip[nIndex] != null ) )
		{
			
			m_Source.PlayOneShot( arAudioClip[nIndex], m_Source.volume );
		}
	}
	
	private string GetRandomCharSound(int charID, string fileNameFormat, int minIdx = 1, int maxIdx = 3)
	{
		// Random.Range excludes its integer maximum, so adding one makes the range inclusive: 1 to
		// 3 can pick 1, 2 or 3.
		string fileName = string.Format(fileNameFormat, charID, Random.Range(minIdx, (maxIdx + 1)));
		
		// 日本語の音声ファイルが存在する場合は日本語の音声ファイルを使用
		fileName = fileName + "_jp";
		// When no bundle bytes exist under the suffixed name, the result falls back to index 1
		// with no suffix; for example, snd_7_idle3_jp missing gives snd_7_idle1.
		if( ! SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(fileName) )
		{
			fileName = string.Format(fileNameFormat, charID, 1);
		}
		
		return fileName;
	}
	
	public void PlaySound( string fileName, bool OneShot = true )
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		var AssetName = fileName;
		
		// Loading and playback are handed to the asset bundle manager, which plays on the default
		// source either once or as its clip.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_Source, AssetName, typeof(AudioClip), OneShot );
	}
	
	public void StopSound()
	{
		if( m_Source != null )
		{
			m_Source.Stop();	
		}
	}
	
	public void PlaySound( string fileName, AudioSource Source )
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( Source, fileName, typeof(AudioClip), true );
	}
	
	private void PlayRandomCharSound(int charID, string fileNameFormat, int minIdx = 1, int maxIdx = 3, bool bStopPrevSnd = false, System.Action<string> ActionBubble = null, bool bUseIdDirectly = false)
	{
		// Unless bUseIdDirectly is set, the character ID is replaced by the character's sound ID;
		// an ID the table does not know is used as given.
		if( bUseIdDirectly == false )
		{
			var ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
			
			if (ch != null)
			{
				charID = ch.Ch_Sound_ID;
			}
		}
		
		if( bStopPrevSnd == true )
		{
			m_MentSource.Stop();
		}
		
		string fileName = GetRandomCharSound(charID, fileNameFormat, minIdx, maxIdx);
		
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_MentSource, fileName, typeof(AudioClip), true );

		// The bubble callback receives the name without "_jp".
		fileName = fileName.Replace("_jp", string.Empty);
		
		if( ActionBubble != null )
		{
			ActionBubble( fileName );
		}
	}
	
	// 専用音声ファイルを再生
	private void PlayCharSound(int charID, string fileNameFormat, int index, bool bStopPrevSnd, System.Action<string> ActionBubble = null, bool bUseIdDirectly = false)
	{	
		if( bUseIdDirectly == false )
		{
			var ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
			
			if (ch != null)
			{
				charID = ch.Ch_Sound_ID;
			}
		}
		
		if ( bStopPrevSnd == true )
		{
			m_MentSource.Stop();
		}
		
		// Unlike the random path, this path always requests the suffixed name, with no check that
		// the file exists.
		string fileName = string.Format(fileNameFormat, charID, index);
		
		// 日本語の音声ファイルを再生
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_MentSource, fileName + "_jp", typeof(AudioClip), true );
		
		if( ActionBubble != null )
		{
			ActionBubble( fileName );
		}
	}
	
	// マッチ画面で、キャラごとに試合前の音声を再生
	public void PlayBattleRandomCharSound( AudioSource AudioSrc, int nCharID, int nMinIdx = 1, int nMaxIdx = 3 )
	{
		// This method always maps the ID through the character table and has no direct-ID option.
		var ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(nCharID);
		
		if (ch != null)
		{
			nCharID = ch.Ch_Sound_ID;
		}
		
		string fileName = GetRandomCharSound(nCharID, "snd_{0}_battle{1}", nMinIdx, nMaxIdx );
		// The line plays on the caller's source, so stopping or muting the voice source does not
		// affect it.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( AudioSrc, fileName, typeof(AudioClip), true );
	}
	
	// マネージャーのキャラ、またはマッチ画面でプレイヤーのキャラの試合前セリフをランダムで再生
	public void PlayCharBattleSound(int charID, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		this.PlayRandomCharSound( charID, "snd_{0}_battle{1}", 1, 3, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	
	// 指定したカットインの試合前セリフを再生する
	public void PlayCharBattleSound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_battle{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly  );
	}
	
	// 試合前マネージャーのキャラ、またはマッチ画面でプレイヤーのキャラの待機セリフをランダムで再生
	public void PlayCharIdleSound(int charID, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		this.PlayRandomCharSound( charID, "snd_{0}_idle{1}", 1, 3, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}

	// 指定したカットインの待機セリフを再生する
	public void PlayCharIdleSound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_idle{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	
	//カードが登場時のボイスの再生
	//プレイヤー／マネージャのキャラ
	public void PlayAppearSound( int charID, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null )
	{
		var ch = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
		if(ch  != null )
		{
			// Managers get a random idle line and other characters a random battle line; an ID the
			// table does not know plays nothing.
			if( ch.Ch_Position.IsManager() )
			{
				this.PlayCharIdleSound( charID, bStopPrevSnd, _ActionBubble,false );
			}
			else
			{
				this.PlayCharBattleSound( charID, bStopPrevSnd, _ActionBubble,false  );
			}
		}
	}
	
	// マッチ/マネージャー画面でプレイヤーのキャラの登場セリフをランダムで再生
	public void PlayCharReadySound(int charID, bool _bStopPrevSnd = false, bool bUseIdDirectly = false)
	{
		this.PlayRandomCharSound( charID, "snd_{0}_ready{1}", 1, 3, _bStopPrevSnd, null, bUseIdDirectly );
	}

	// 指定したカットインの登場セリフを再生する
	public void PlayCharReadySound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_ready{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	
	// マッチ/マネージャー画面でプレイヤーのキャラのカード発動セリフをランダムで再生
	public void PlayCharActionSound(int charID, bool bUseIdDirectly = false)
	{
		this.PlayRandomCharSound( charID, "snd_{0}_action{1}", 1, 3, false, null, bUseIdDirectly );
	}

	// 追撃セリフ再生
	// プレイヤー／マネージャのキャラ
	public void PlayCharActionSound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_action{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	
	//ゴールの時、決めたカードのボイスの再生
	//プレイヤー／マネージャのキャラ
	public void PlayGoalSuccess( int nCharID, bool bUseIdDirectly = false )
	{
		this.PlayRandomCharSound( nCharID, "snd_{0}_win{1}", 1, 3, false, null, bUseIdDirectly );
	}
	
	//ゴールの時、win：決めたカラのボイスの再生	
	//プレイヤー／マネージャのキャラ
	public void PlayCharWinSound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_win{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	//ゴールの時、lose：決められたカードのボイスの再生
	//プレイヤー／マネージャのキャラ
	public void PlayCharLoseSound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_lose{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	
	// 必殺技セリフ再生
	// プレイヤー／マネージャのキャラ
	public void PlayCharSkillSound(int charID, int index, bool bStopPrevSnd = false, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		PlayCharSound( charID, "snd_{0}_skill{1}", index, bStopPrevSnd, _ActionBubble, bUseIdDirectly );
	}
	
	public void PlayMentSound( string fileName )
	{	
		PlayMentSound( GetMentSoundAudioClip(fileName) );
	}
	
	public void PlayMentSound(AudioClip audioClip)
	{
        // Stopping first means a new line cuts off any line still playing on the voice source.
        m_MentSource.Stop();
        m_MentSource.PlayOneShot( audioClip, m_MentSource.volume );
	}
	
    public void UpdateScenePlayMentSound(AudioClip audioClip)
    {
        m_MentSource.Stop();
        m_MentSource.PlayOneShot(audioClip, m_MentSource.volume);
    }
	
    public AudioClip GetMentSoundAudioClip(string fileName)
	{
		var isHeroinEve = Singleton<ManagementManager>.Instance.IsHeroineEve(); 
		
		// The search uses the exact name plus "_jp", in the women's or men's array depending on
		// the heroine check.
		fileName += "_jp";
		
		var arAudioClip = isHeroinEve ? WomanHeroinMentJPList : ManHeroinMentJPList;
		
		for( var idx = 0; idx < arAudioClip.Length; ++idx )
		{
			if( arAudioClip[idx].name.Equals( fileName ) )
			{
				return arAudioClip[idx];
			}
		}	
		
		return null;
	}
	
	// last battle 再生
	public void PlayMatchBattle( int nIndex )
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		var fileName = string.Format("snd_match_battle{0}", nIndex);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_Source, fileName, typeof(AudioClip), true );
	}
	
	public void PlayCubeEnable( bool bEnable )
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		if( bEnable )
		{
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_Source, "snd_match_activate", typeof(AudioClip), true );
		}
		else
		{
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_Source, "snd_match_cancel", typeof(AudioClip), true );
		}
	}
	
	public void PlayBattleStart()
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_Source, "snd_match_start", typeof(AudioClip), true );
	}
	
	public void PlayBattleCardUp( int nCharID, int nMinIdx = 1, int nMaxIdx = 3, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		this.PlayRandomCharSound( nCharID, "snd_{0}_battle{1}", 1, 3, false, _ActionBubble, bUseIdDirectly );
	}
	
	public void PlayBattleWin( int nCharID, int nMinIdx = 1, int nMaxIdx = 3, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		this.PlayRandomCharSound( nCharID, "snd_{0}_win{1}", 1, 3, false, _ActionBubble, bUseIdDirectly );
	}

	public void PlayBattleLose( int nCharID, System.Action<string> _ActionBubble = null )
	{
		// Always plays index 1 with the raw ID, with no sound-ID mapping and no check of the
		// effects option.
		var fileName = string.Format("snd_{0}_lose1", nCharID);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad( m_MentSource, fileName + "_jp", typeof(AudioClip), true );
		
		if( _ActionBubble != null )
		{
			_ActionBubble( fileName );
		}
	}
	
	public void PlayBattleSkill( int nCharID, int nMinIdx = 1, int nMaxIdx = 2, System.Action<string> _ActionBubble = null, bool bUseIdDirectly = false)
	{
		// Unlike the other random battle calls, this one passes its own index range through, with
		// a default of 1 to 2.
		this.PlayRandomCharSound( nCharID, "snd_{0}_skill{1}", nMinIdx, nMaxIdx, false, _ActionBubble, bUseIdDirectly );
	}
	
	public void PlayBGM(int nPage)
	{
		if( !Singleton<OptionManager>.Instance.SndBGMOn )		return;
		
		nPrevBGM = nCurBGM;
		nCurBGM = nPage;
		
		// The first call plays the page at full BGM volume; later calls keep the old track running
		// on the previous source and start the new page silent, and FixedUpdate then crossfades
		// them.
		if( m_BGMSourceCur.clip == null )
		{
			m_BGMSourceCur.clip = m_BGM[nCurBGM];
			m_BGMSourceCur.volume = BGMVolume;
			m_BGMSourceCur.Play();
		}
		else
		{
			bProcBGM = true;
			ProcBGMTime = 0.0f;
			m_BGMSourcePrev.clip = m_BGMSourceCur.clip;
			m_BGMSourcePrev.volume = BGMVolume;
			m_BGMSourcePrev.Play();
			// Positions are copied after Play, so the new page starts at the old track's playback
			// time; switching at 40 seconds starts the new page at 40 seconds.
			m_BGMSourcePrev.time = m_BGMSourceCur.time;
				
			m_BGMSourceCur.clip = m_BGM[nCurBGM];
			m_BGMSourceCur.volume = 0.0f;
			m_BGMSourceCur.Play();
			m_BGMSourceCur.time = m_BGMSourcePrev.time;
		}
	}
	
	/// <summary>
	/// Plays with no crossfade, trying the preloaded clip first, then a bundle that is already
	/// loaded, and last an asynchronous load that plays from its callback.
	/// </summary>
	private void PlayBGM( string fileName )
	{
		if( !Singleton<OptionManager>.Instance.SndBGMOn )	return;
		
		AudioClip clip;
		if (bgmClipList.TryGetValue(fileName, out clip))
		{
			m_BGMSourceCur.clip = clip;
			m_BGMSourceCur.volume = BGMVolume;
			m_BGMSourceCur.time = 0.0f;
			m_BGMSourceCur.Play();
		}
		else
		{
			var asset = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundle(fileName);
			if (asset != null)
			{
				var bundleClip = asset.ThisAssetBundle.mainAsset as AudioClip;
				PlayAssetLoadBGM(fileName, bundleClip);
			}
			else
			{
				SingletonBehaviour<AssetBundleManager>.Instance.LoadSoundAssetObject( fileName, PlayAssetLoadBGM );
			}
		}
	}
	
	private void PlayAssetLoadBGM( string BGMName, AudioClip clip )
	{
		m_BGMSourceCur.clip = clip;
		m_BGMSourceCur.volume = BGMVolume;
		m_BGMSourceCur.time = 0.0f;
		m_BGMSourceCur.Play();
	}
	
	public void PlayBattleBGM( string background )
	{
		// The suffix is kept from the last underscore, underscore included, so "stage_earth"
		// becomes "battle_bgm_earth".
		var nPos = background.LastIndexOf( "_" );
		var fileName = "battle_bgm" + background.Substring( nPos, background.Length - nPos );
		
		PlayBGM( fileName );
	}
	
	public void PlayLoginBGM()
	{
		PlayBGM( "battle_bgm_earth" );
	}
	
	public void PlayGachaBgSound()
	{
		PlayBGM( "snd_music_gacha" );
	}
	
	public void PlayGachaBgSound2()
	{
		PlayBGM( "snd_card_background" );
	}
	
	public void StopGachaBgSound()
	{
		StopBGM();
	}
	
	public void StopBGM()
	{
		if( m_BGMSourceCur != null )
		{
			m_BGMSourceCur.Stop();
		}
	}
	
	public AudioSource GetDefaultSource()
	{
		return m_Source;
	}
	
	public AudioSource GetMentSource()
	{
		return m_MentSource;
	}
	
	public void PlaySoundAssetBundle( AudioSource AudioSrc, AssetBundle assetbundle, bool OneShot )
	{
		// The effects option is checked only for the default source; any other source plays
		// regardless of it.
		if( AudioSrc == m_Source )
		{
			if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		}

		if( OneShot == true )
		{
			AudioSrc.PlayOneShot( assetbundle.mainAsset as AudioClip, AudioSrc.volume );
		}
		else
		{
			AudioSrc.clip = assetbundle.mainAsset as AudioClip;
			AudioSrc.volume = AudioSrc.volume;
			AudioSrc.Play();
		}
	}
	
	public void PlaySkillElementSound( eChElement element )
	{
		string sound = string.Empty;
		// Electric and light share the same clip.
		switch( element )
		{
		case eChElement.fire:
			sound = "snd_skill_fire";
			break;
		case eChElement.electric:
			sound = "snd_skill_light";
			break;
		case eChElement.wind:
			sound = "snd_skill_wind";
			break;
		case eChElement.light:
			sound = "snd_skill_light";
			break;
		case eChElement.darkness:
			sound = "snd_skill_darkness";
			break;
		}
		
		this.PlaySound( sound );
	}
	
	public void PlayExpProgressSound()
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		// The clip is loaded from Resources on each call and loops on the looping source until
		// StopExpProgressSound is called.
		var LoopSound = (AudioClip)Resources.Load( "Sound/snd_gage" );
		m_LoopSource.clip = LoopSound;
		m_LoopSource.Play();
	}
	
	public void StopExpProgressSound()
	{
		m_LoopSource.Stop();
	}
	
	public void PlayTitleLogo()
	{
		if( !Singleton<OptionManager>.Instance.SndEffOn )		return;
		
		var eSeason = Singleton<ResourceManager>.Instance.GetSeason();
	}
	
    public string GetBGMName()
    {
        // Returns the current music clip's name, or an empty string when no source or clip is set.
        if ( m_BGMSourceCur != null && m_BGMSourceCur.clip != null)
        {
            return m_BGMSourceCur.clip.name;
        }
        return string.Empty;
    }
    
	public void PlayTitleBGM( string bgmname )
	{
		PlayBGM( bgmname );
	}
}
