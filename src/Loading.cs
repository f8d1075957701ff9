/*
 * Drives the loading screen between scenes. Start frees memory, picks the image-tip or character
 * layout, requests the textures it needs and launches the LoadScene coroutine. Each image
 * component is disabled before its texture is requested, and LoadScene polls those enabled flags,
 * along with the guide and thumbnail atlases, as its readiness signals. Once they are ready it
 * loads the target scene asynchronously with activation held back, shows a simulated percentage
 * until Unity reports 0.9, then shows 100%, detaches the singleton children and lets the new scene
 * activate. The Cur* properties point the shared percent code at the chosen layout's bar and
 * label.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

// 로딩 씬 관리용
public class Loading: MonoBehaviour
{
	public const int LOADING_TIP_COUNT = 23;

	public GameObject m_ImageTipType;

	public UISlider m_ImageTipTypeLoadingProgressBar;
	public UILabel m_ImageTipTypeLoadingPercentLabel;

	/// <summary>
	/// Candidate tips; InitImageTipType picks one by index, so this array must not be empty.
	/// </summary>
	public LoadingTipImg[] m_arImageTipObjects;

	// BattleBackground 캐릭터 배경 로딩 처리용
	public UITexture m_LoadBattleBackground;



    // 캐릭터 보여주는 타입 ======================================
    public GameObject m_CharacterTypeObj;

    public UITexture m_CharacterTypeCharImg;
    public GameObject m_CharacterTypeRarityStarObj;
    public UILabel m_CharacterTypeCharNameLabel;
    public UILabel m_CharacterTypeCharDialogueLabel;

    public UISlider m_CharacterTypeLoadingProgressBar;
    public UILabel m_CharacterTypeLoadingPercentLabel;


    // 유저의상이벤트 ===========================================================
    public GameObject m_UserSkinEventType;

	public UILabel m_LabelType;		// 공식, 수상가능, 패먼, 코스튬 콘테스트...
	public UILabel m_LabelSkinName;	// 출처(몽중삽화, 만화 캠페인2, 견문록등 공식 의상일 경우는 출력하지 않는다)
	public UILabel m_LabelNickName;	// 유저닉네임
	public Transform m_ParentSkinImage;			// 이미지 크기 조절.
    public UITexture m_UserSkinEventTexCharImg;	// 이벤트 의상 이미지

    public UISlider m_UserSkinTypeLoadingProgressBar;
	public UILabel m_UserSkinTypeLoadingPercentLabel;

    [NonSerialized] public BattleAtlasMaker m_BattleAtlasMaker;

    // 미리보기 로그인씬에서 랜덤으로 보여줄 이미지 4장
    public UITexture[] m_arLoadLoginBackgroundImages = new UITexture[4];

    /// <summary>
    /// Set only by whichever Init method runs, which is why SetLoadingPercent null-checks this and
    /// the bar below.
    /// </summary>
    private UILabel CurLoadingPercentLabel { get; set; }
    private UISlider CurLoadingProgressBar { get; set; }

    /// <summary>
    /// A simulated value advanced once per frame by AdjustFakeProgress, not read from the real
    /// load.
    /// </summary>
    private float FakeProgress { get; set; }
    /// <summary>
    /// Stays null unless the image-tip layout was chosen; LoadScene uses that to decide whether to
    /// wait for the guide atlas.
    /// </summary>
    private LoadingTipImg CurLoadingTipImg { get; set; }

    /// <summary>
    /// Kept so LoadScene can poll its progress and later set allowSceneActivation.
    /// </summary>
    private AsyncOperation m_AsyncLoad;

    private bool EndLoad;

	// pc 백버튼이 이벤트를 보내지 않도록 설정
	void OnEnable() {
		// Off for as long as this screen is enabled and restored in OnDisable, so the back button
		// has no effect mid-load.
		AppBackButtonManager.Instance.enabled = false;
	}

	void OnDisable () {
		AppBackButtonManager.Instance.enabled = true;
	}

    void Awake()
    {
    	//모든 스토리 이벤트 처리완료.
    	SingletonBehaviour<StoryEventManager>.Instance.AllClearStoryEvent();
    }

    // Use this for initialization
    void Start()
    {
        // Unloading runs before and after the bundle teardown; the second pass and the GC collect
        // can reclaim assets that only lost their references once the bundles were destroyed.
        Resources.UnloadUnusedAssets();

        // Bundles are dropped only when the target is BATTLE or MAIN; other targets keep them.
        if ( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE || 
			 SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.MAIN ) {
            SingletonBehaviour<AssetBundleManager>.Instance.DestroyAllBundles();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

		// [주의] 유니티 Background Loading 처리를 하면
		// is ready / isDone 변수 실시간 변경되기 때문이랑 (안드로이드의 경우 참조 먹통 현상 완전히 해소됨)
		// 로딩 장면 시간이 크게 늘어나는 것 (배그의 경우 12초 -> 40초)이 문제가 되어 사용하지 않기로 했다...
		Application.backgroundLoadingPriority = ThreadPriority.High;

		// Only LoadBattleBackGround clears this flag, so LoadScene's background wait blocks only
		// for a BATTLE target.
		m_LoadBattleBackground.enabled = true; // 물어보지 않고 설정되면 무조건 참

		if ( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE ) {
			LoadBattleBackGround();
		}

		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.LOGIN ) {
			LoadLoginBackGroundImages();
		}

		// Both layouts start hidden; the chosen Init method reactivates one of them.
		m_CharacterTypeObj.SetActive( false );
		m_ImageTipType.SetActive( false );

        DateTime dateTime = DateTime.Now;
        // Seeds Unity's global generator with a clock value from 0 to 1058; every later Random
        // call, including the tip and character picks, depends on it.
        UnityEngine.Random.seed = dateTime.Millisecond + dateTime.Second;

        bool bCharacterType = false; // 임시

		// Only a BATTLE target can get the character layout, with roughly even odds; every other
		// target shows an image tip.
		if(SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE) {
			if (UnityEngine.Random.value > 0.5f)
				bCharacterType = true;
			else
				bCharacterType = false;
		}

        if (bCharacterType == true )
        {
            if ( IsUserSkinEventLoading() )
            {
                InitUserSkinEventType();
            }
            else
            {
                InitCharacterType();
            }
        }
        else
        {
            InitImageTipType();
        }
        
        // Must follow the Init call, since that call binds the label and bar this writes to.
        SetLoadingPercent(0f);
        FakeProgress = 0f;
        
		StartCoroutine(LoadScene());


    }

    private void OnDestroy()
    {
        // Releases the atlas that InitImageTipType asked ThumbnailAtlasManager to load.
        SingletonBehaviour<ThumbnailAtlasManager>.Instance.DestroyLoadingGuideAtlas();
    }

    private bool IsUserSkinEventLoading()
    {
        return false;
    }

    private void InitImageTipType()
    {
        m_ImageTipType.SetActive(true);
        CurLoadingPercentLabel = m_ImageTipTypeLoadingPercentLabel;
        CurLoadingProgressBar = m_ImageTipTypeLoadingProgressBar;

        
        // A roll of 0 to 99, taken modulo the array length, picks the tip: with 5 tips, a roll of
        // 73 gives index 3.
        int iSeed = UnityEngine.Random.Range( 0, 100);
        
        int iRand1 = iSeed % m_arImageTipObjects.Length;
  
        CurLoadingTipImg = m_arImageTipObjects[iRand1];
        // The atlas arrives later; LoadScene waits for it before calling CurLoadingTipImg.Load.
        SingletonBehaviour<ThumbnailAtlasManager>.Instance.LoadLoadingGuideAtlas( CurLoadingTipImg.m_AtlasNum, CurLoadingTipImg.m_bLoc );
    }

    private void InitCharacterType()
    {
        m_CharacterTypeObj.SetActive(true);
        CurLoadingPercentLabel = m_CharacterTypeLoadingPercentLabel;
        CurLoadingProgressBar = m_CharacterTypeLoadingProgressBar;

        LtCharacter ltcharacter = SingletonBehaviour<DBManager>.Instance.GetRandomLtCharacter();
        Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(ltcharacter.Lt_character_id);

        // Kept disabled until the texture arrives; LoadScene treats enabled turning true as the
        // sign the art is ready.
        m_CharacterTypeCharImg.enabled = false;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(
			m_CharacterTypeCharImg.gameObject,
			Singleton<ResourceManager>.Instance.GetCardImageCSName(character, 0,0),
			typeof(UITexture),
			eASSETSHADER.NONE );

        // StarObj
		int nStarVal = character.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD ? 0 : character.GetCurEvolStep(false);
        // Special cards always use the step-0 star sprite; other cards pick it by their current
        // evolution step.
        string sprName = Singleton<ResourceManager>.Instance.GetFullSizeCardStarSprName(nStarVal);

        Transform starParent = m_CharacterTypeRarityStarObj.transform;
        for (int i = 0; i < starParent.childCount; i++)
        {
            Transform starTransform = starParent.GetChild(i);
			// Each star child must be named with an integer or int.Parse throws; children named
			// below Ch_Value are shown, so Ch_Value 3 shows children 0, 1 and 2.
			bool isActive = int.Parse(starTransform.name) < character.Ch_Value;
			starTransform.gameObject.SetActive(isActive);
			if (isActive) {
				starTransform.Find("Bg").GetComponent<UISprite>().spriteName = sprName;
			}
        }

		if(character.Ch_Value > 0) {
			// 구별 표식이 중앙 정렬이 되도록 1 개일 경우 CellWidth 반절, 2 개일 경우 CellWidth 만큼 좌우로 이동
			Vector3 adjustLocalPosition = starParent.localPosition;
			// Shifts the grid left by half a cell per extra star: with cellWidth 40 and Ch_Value
			// 3, x becomes -20 times 2, which is -40.
			adjustLocalPosition.x = (m_CharacterTypeRarityStarObj.GetComponent<UIGrid>().cellWidth / -2.0f) * (character.Ch_Value - 1);
			starParent.localPosition = adjustLocalPosition;
		}

        m_CharacterTypeCharNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(character.Ch_Name_ID_Symbol);
        // The dialogue text is wrapped in literal double quotes.
        m_CharacterTypeCharDialogueLabel.text = string.Format("\"{0}\"", SingletonBehaviour<DBManager>.Instance.GetText(ltcharacter.Lt_character_text_id_Symbol));
    }


    private void InitUserSkinEventType()
    {
        m_UserSkinEventType.SetActive(true);
        CurLoadingPercentLabel = m_UserSkinTypeLoadingPercentLabel;
        CurLoadingProgressBar = m_UserSkinTypeLoadingProgressBar;

        UserSkinEvent UserEvent = SingletonBehaviour<DBManager>.Instance.GetRandomUserSkinEvent();

		// Scale is a percentage: a value of 150 sets X and Y scale to 1.5.
		m_ParentSkinImage.transform.localScale = new Vector3( UserEvent.Scale / 100f, UserEvent.Scale / 100f, 1f);

        string strImageId = Singleton<ResourceManager>.Instance.GetCardImageCSName(UserEvent.ImageID);

        m_UserSkinEventTexCharImg.enabled = false;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(
			m_UserSkinEventTexCharImg.gameObject,
			strImageId,
			typeof(UITexture),
			eASSETSHADER.NONE );

		// The type number is appended to a text key, so Type 2 looks up ui_loadingtip_skin_user2.
		m_LabelType.text = SingletonBehaviour<DBManager>.Instance.GetText( string.Format( "ui_loadingtip_skin_user{0}", UserEvent.Type ) );
		m_LabelSkinName.text = SingletonBehaviour<DBManager>.Instance.GetText( UserEvent.SkinNameID_Symbol );
		m_LabelNickName.text = UserEvent.NickName;

		// 글자 길이가 일정 수치(360f)를 넘어가는지 확인후 문자 사이즈 축소.
		SetScaleSkinName();
    }

	void SetScaleSkinName()
	{

		float fScale = m_LabelSkinName.transform.localScale.x;
		// Drawn width is the label's relative width times its current X scale.
		float fWidth = m_LabelSkinName.relativeSize.x * fScale;
		float fMaxWidth = 360f;

		if( fWidth < fMaxWidth ) {
			return;
		}

		// 최대 길이를 넘었다면 스케일 조절
		float fTargetScale = fScale * fMaxWidth / fWidth;
		// Scales so the drawn width becomes exactly 360: scale 1 at width 450 becomes 0.8; widths
		// under 360 returned early and keep their scale.
		m_LabelSkinName.transform.localScale = new Vector3( fTargetScale, fTargetScale, 1f );

		return;
	}

    private void SetLoadingPercent(float progress)
    {
        // Only the upper bound is clamped; the callers here pass 0, the fake progress or 1.
        if ( progress > 1.0f) 
        {
            progress = 1.0f;
        }

        if (CurLoadingPercentLabel != null) {
			// The percentage is truncated, not rounded: 0.876 shows 87%.
			CurLoadingPercentLabel.text = string.Format("{0:d}%", (int)(progress * 100));
        }
        if (CurLoadingProgressBar != null)
        {
            CurLoadingProgressBar.sliderValue = progress;
        }
    }

    private float AdjustFakeProgress()
    {
        // Steps by 0.1 per call below 0.7, then by 0.01 up to about 0.9, then holds: about 7 fast
        // frames and 20 slow ones, then a stall until the real load reaches 0.9. Float
        // accumulation means the thresholds are hit only approximately.
        if (FakeProgress < 0.9f) 
        {
            if (FakeProgress >= 0.7f) 
            {
                FakeProgress += 0.01f;
            }
            else 
            {
                FakeProgress += 0.1f;
            }
        }

        return FakeProgress;
    }

    private IEnumerator LoadScene()
    {
        // Gives the screen one frame at 0% before any waiting starts.
        yield return null;

        // Waits for the chosen layout's image. In the image-tip layout nothing here disables
        // m_CharacterTypeCharImg, so this loop blocks only if it starts disabled.
        if (IsUserSkinEventLoading())
        {
            while (!m_UserSkinEventTexCharImg.enabled)
            {
                yield return null;
            }
        }
        else
        {
            while (!m_CharacterTypeCharImg.enabled)
            {
                yield return null;
            }
        }


        // Only the image-tip layout sets CurLoadingTipImg; the tip is shown once its atlas exists,
        // since Load does nothing while the atlas is null.
        if (CurLoadingTipImg != null) 
        {
            while (SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetLoadingGuideAtlas() == null) 
            {
                yield return null;
            }


            CurLoadingTipImg.gameObject.SetActive(true);
            CurLoadingTipImg.Load();
        }
        
		
		// 전장의 배경 준비 대기
		while( m_LoadBattleBackground.enabled == false ) {
			yield return null;
		}

		// For a LOGIN target both atlas managers start loading, but only the thumbnail atlas and
		// the four background images are waited on.
		if( SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.LOGIN ) {
			SingletonBehaviour<ThumbnailAtlasManager>.Instance.StartLoadAtlas();
			SingletonBehaviour<HeroineAtlasManager>.Instance.StartLoadAtlas();
			while( SingletonBehaviour<ThumbnailAtlasManager>.Instance.IsLoaded == false ) {
				yield return null;
			}
			while( IsLoadCompleteLoginBackground() == false ) {
				yield return null;
			}
		}

        // Activation is held off so the new scene loads without replacing this one until it is
        // allowed below.
        m_AsyncLoad = Application.LoadLevelAsync(SingletonBehaviour<LoadSceneManager>.Instance.GetCurLoadSceneName());
        m_AsyncLoad.allowSceneActivation = false;

		// With activation held, Unity stops reporting progress at 0.9, so 0.9 is the done mark;
		// the bar shows the fake value, not m_AsyncLoad.progress.
		while(m_AsyncLoad.progress < 0.9f) {
			yield return null;
			SetLoadingPercent(AdjustFakeProgress());
        }
        SetLoadingPercent(1f);

        //다른 씬으로 이동시키면 안되는 객체들 옮김.
        SingletonBehaviourChildList.DetachParent();
        // Allowed only after the objects are detached, because this is the step that switches to
        // the new scene.
        m_AsyncLoad.allowSceneActivation = true;
    }

	private void LoadBattleBackGround( ) {
		// Disabling the texture makes LoadScene wait for this background; the file name comes from
		// the current battle's Background value.
		m_LoadBattleBackground.enabled = false;

		string strFileName = Singleton<ResourceManager>.Instance.GetBattleBackgroundName( Singleton<BattleInfo>.Instance.Background );

		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(
			m_LoadBattleBackground.gameObject,
			strFileName,
			typeof(UITexture),
			eASSETSHADER.NONE);
	}
    private void LoadLoginBackGroundImages()
    {
        foreach( UITexture it in m_arLoadLoginBackgroundImages) {
            // Each image is disabled so IsLoadCompleteLoginBackground can tell when all have
            // loaded.
            it.enabled = false;
        }

		string strFileName;
		for( int i = 0; i < m_arLoadLoginBackgroundImages.Length; ++i ) {
			// Index i maps to digit i+1 after a fixed 0, giving title2_bg01 through title2_bg04
			// for the four images.
			strFileName = "title2_bg0" + (i+1);
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(
				m_arLoadLoginBackgroundImages[i].gameObject,
				strFileName,
				typeof(UITexture),
				eASSETSHADER.NONE);
		}
    }

    // true : 로딩전체 끝
    private bool IsLoadCompleteLoginBackground()
    {
        // True only when every image is enabled again; an empty array counts as complete.
        foreach( UITexture it in m_arLoadLoginBackgroundImages)
        {
            if (it.enabled == false)
                return false;
        }
        return true;
    }
}
