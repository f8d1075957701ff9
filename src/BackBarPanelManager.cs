using System;
using System.Linq;
using UnityEngine;

// 상단 바 UI 정보를 관리
public class BackBarPanelManager : MonoBehaviour
{
	// UI Position
	const float c_fProgressHeight = 26f;

	// UI 텍스트
	const string c_strSkillInfoTitle = "[FF351A]{0}";     // 고유기 이름 Format 
	const string c_strSkillInfoDesc = "[FFF098]{0}";      // 고유기 설명 Format 

	// instance declare
	private static BackBarPanelManager s_Instance = null;
	public static BackBarPanelManager Instance
	{
		get { return s_Instance; }
	}

	// component cached
	private Transform m_transform;

	public Transform m_BackPanel;                   // 상단 바 백 패널
	public Transform m_BackKickOff;                 // 킥오프 선언 백 패널
	public Transform m_ParentStatusGK;              // 상태이상 GK 부모
	public Transform m_ParentUserSkillInfo;         // 플레이어 특수기 정보 부모
	public Transform m_ParentRivalSkillInfo;         // 라이벌 특수기 정보 부모
	public Transform m_ParentUserSpirits;         // 플레이어 스피릿 부모
	public Transform m_ParentRivalSpirits;         // 라이벌 스피릿 부모
	public Transform[] m_ParentUserSpiritsEffs = new Transform[3];        // 유저 스피릿 효과 부모
	public Transform[] m_ParentRivalSpiritsEffs = new Transform[3];       // 라이벌 스피릿 효과 부모

	public CCameraShakeLocal m_CameraShake;				// 흔들림 컴포넌트

	public GameObject ParentColoExt;
	public GameObject ParentColoExtProgress;
	public GameObject ColoExtProgressPrefab;

	private float m_fCommandBGCenterPosY;              // 가운데에 위치한 y Pos 
	private float m_fCommandBGOriginPosY;              // 보이지 않을 때, 위치해있는 Y POS

	/// <summary>
	/// Index 0 holds the user's texture position and index 1 the rival's.
	/// </summary>
	private Vector3[] ar_CommandTexturePos = new Vector3[2];           // 커맨드 카드 텍스쳐 초기 Localpos

	// Awake
	void Awake()
	{
		// The most recent Awake owns the static instance. OnDestroy sets it back to null, so
		// callers must expect null after teardown.
		s_Instance = this;
		m_transform = transform;

		// Awake reads the layout as placed in the scene, so it must run before any tween moves
		// these panels. The centre Y comes from the child BG and the hidden Y from the panel
		// itself.
		m_fCommandBGCenterPosY = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer).Find("BG").localPosition.y;
		m_fCommandBGOriginPosY = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer).localPosition.y;

		SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.UserPlayer);
		SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.RivalPlayer);

		Transform tfParent = null;

		// init command texture pos
		tfParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		ar_CommandTexturePos[0] = tfParent.Find("ImgTexture").transform.localPosition;

		tfParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		ar_CommandTexturePos[1] = tfParent.Find("ImgTexture").transform.localPosition;
	}

	// OnDestroy
	void OnDestroy()
	{
		s_Instance = null;
	}

	void FixedUpdate()
	{
		// Both gauges and their effects are polled on every physics step, not on events.
		User userTmp = Singleton<BattleInfo>.Instance.UserPlayer;
		User rivalTmp = Singleton<BattleInfo>.Instance.RivalPlayer;

		// 스피릿 베틀 게이지 갱신
		UpdateSpirits(m_ParentUserSpirits, userTmp);
		UpdateSpirits(m_ParentRivalSpirits, rivalTmp);

		// 스피릿 효과 갱신
		SetEnableSpiritsEff(m_ParentUserSpiritsEffs, userTmp);
		SetEnableSpiritsEff(m_ParentRivalSpiritsEffs, rivalTmp);
	}

	// 초기화
	public void Initialize()
	{
		// 상태이상 GK 초기 설정
		SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.UserPlayer);
		SetEnableStatusGK(false, Singleton<BattleInfo>.Instance.RivalPlayer);
		Transform tfPlugBGParent = null;
		tfPlugBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		tfPlugBGParent.Find("ImgTexture").gameObject.SetActive(false);
		tfPlugBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		tfPlugBGParent.Find("ImgTexture").gameObject.SetActive(false);

		m_BackPanel.gameObject.SetActive(false);

		DestroyColoExtProgress();
		ShowColoExtProgress(false);
	}

	// 킥오프 선언 중간막 킵
	public void HideKickOffBG()
	{
		m_BackKickOff.gameObject.SetActive(false);
	}

	// 킥오프 선언 중간막 설정
	public void EnableKickOff(bool bEnable, UITweener.OnFinished EndKickOff)
	{
		m_BackKickOff.gameObject.SetActive(true);

		// 트윈을 애니메이션을 실행한다
		// 스케일
		TweenScale twScale = m_BackKickOff.GetComponent<TweenScale>();
		// Reset after Play restarts the tween from the start of the chosen direction. Only the
		// scale tween reports completion, so the callback fires once.
		twScale.Play(bEnable);
		twScale.Reset();
		twScale.onFinished = EndKickOff;

		// 알파
		TweenAlpha twAlpha = m_BackKickOff.GetComponent<TweenAlpha>();
		twAlpha.Play(bEnable);
		twAlpha.Reset();
	}

	// player의 커맨드백의 부모
	private Transform GetCommandBGParent(User player)
	{
		// Any user that is not a Player is treated as the rival.
		if (player is Player)
		{// 1P일때
			return m_BackPanel.Find("UserPlayer").Find("CommandBGPanel");
		}
		else
		{// 2P일때
			return m_BackPanel.Find("RivalPlayer").Find("CommandBGPanel");
		}
	}

	// player의 백패널 얻어오기
	public Transform GetPlayerBackPanel(User player)
	{
		if (player is Player)
		{// 1P일때
			return m_BackPanel.Find("UserPlayer");
		}
		else
		{// 2P일때
			return m_BackPanel.Find("RivalPlayer");
		}
	}

	// Player의 StatusGK 얻어오기
	private Transform GetPlayerStatusGK(User player)
	{
		if (player is Player)
		{// 1P일때
			return m_ParentStatusGK.Find("UserPlayer");
		}
		else
		{// 2P일때
			return m_ParentStatusGK.Find("RivalPlayer");
		}
	}

	// 스피릿 baricon 업데이트
	private void UpdateSpirits(Transform ParentSlider, User player)
	{
		UISlider slider = ParentSlider.GetComponent<UISlider>();
		// The gauge is full at 300 spirits: 150 gives a slider value of 0.5, and 300 or more fills
		// it.
		slider.sliderValue = player.BattleSpirits / 300f;
	}

	// 스피릿 Effects
	private void SetEnableSpiritsEff(Transform[] ParentEffs, User player)
	{
		// Newly lit effects start on the first effect's current frame so all lit effects animate
		// in step. The first effect must therefore carry a UISpriteAnimation even when it is
		// hidden.
		int sIndex = ParentEffs[0].GetComponent<UISpriteAnimation>().GetCurIndex();

		// Integer division gives one lit effect per full 100 spirits. For example, 250 lights two.
		// Values of 300 or more light all three, because the loop stops at the array length.
		int nSpiritCount = player.BattleSpirits / 100;

		for (int i = 0; i < ParentEffs.Length; ++i)
		{
			if (i < nSpiritCount)
			{
				GameObject Particle = ParentEffs[i].gameObject;

				Particle.SetActive(true);
				Particle.GetComponent<UISpriteAnimation>().SetIndex(sIndex);
			}
			else
				ParentEffs[i].gameObject.SetActive(false);
		}
	}

	// 카드 모션 진입 중간막 설정
	public void EnableCommandBG(User player, bool bEnable, InvenCard card, UITweener.OnFinished EndMoveCommandBG = null)
	{
		Transform tfCmdBGParent = GetCommandBGParent(player);

		// tween위치 
		tfCmdBGParent.GetComponent<TweenPosition>().Play(bEnable);
		tfCmdBGParent.GetComponent<TweenPosition>().Reset();
		tfCmdBGParent.GetComponent<TweenPosition>().onFinished = EndMoveCommandBG;

		if (bEnable)
		{
			// 스프라이트 교체
			tfCmdBGParent.Find("ImgTexture").gameObject.SetActive(bEnable);
			string strBundleKey = Singleton<ResourceManager>.Instance.GetCardImageCOName(card);// 텍스쳐경로

			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(tfCmdBGParent.Find("ImgTexture").gameObject, strBundleKey, typeof(UITexture));
		}
	}

	// 모두함 플레임 모두 숨기기
	public void DisableAllCommandBG()
	{
		// 유저
		Transform tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		// A panel is pulled back only when its tween has fully finished (factor 1). A panel still
		// moving is left alone.
		if (tfCmdBGParent.GetComponent<TweenPosition>().tweenFactor >= 1F)
		{
			// 커맨드 패널이 밖으로 나갔을 때만 OK
			tfCmdBGParent.GetComponent<TweenPosition>().Play(false);
			tfCmdBGParent.GetComponent<TweenPosition>().Reset();
			// Only the user's tween gets the end callback, and that callback hides both portraits.
			// If the user's panel was not out, the rival's portrait stays visible.
			tfCmdBGParent.GetComponent<TweenPosition>().onFinished = EndDisableAll;
		}
		// 라이벌
		tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		if (tfCmdBGParent.GetComponent<TweenPosition>().tweenFactor >= 1F)
		{
			// 커맨드 패널이 밖으로 나갔을 때만 OK
			tfCmdBGParent.GetComponent<TweenPosition>().Play(false);
			tfCmdBGParent.GetComponent<TweenPosition>().Reset();
			tfCmdBGParent.GetComponent<TweenPosition>().onFinished = null;
		}
	}
	// commandbg들을 끌시 처리해주어야할 루틴.
	private void EndDisableAll(UITweener tween)
	{
		Transform tfCmdBGParent = null;
		tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		tfCmdBGParent.Find("ImgTexture").gameObject.SetActive(false);
		tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		tfCmdBGParent.Find("ImgTexture").gameObject.SetActive(false);
	}

	// 특수기/반칙기 발동시 백그라운드 연출
	public void MoveBGBySpecialAttackDefense(UITweener.OnFinished EndMoveBGSpeical)
	{
		Transform tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		TweenPosition twpos = tfCmdBGParent.GetComponent<TweenPosition>();
		twpos.Reset();
		twpos.from = Vector3.forward;
		// The two panels move in opposite directions from (0,0,1). The user's goes down by the
		// centre Y and the rival's goes up by the same amount. Only the user's tween reports
		// completion.
		twpos.to = Vector3.up * -m_fCommandBGCenterPosY + Vector3.forward;
		twpos.enabled = true;
		twpos.onFinished = EndMoveBGSpeical;

		tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		twpos = tfCmdBGParent.GetComponent<TweenPosition>();
		twpos.Reset();
		twpos.from = Vector3.forward;
		twpos.to = Vector3.up * m_fCommandBGCenterPosY + Vector3.forward;
		twpos.enabled = true;
		twpos.onFinished = null;
	}

	// 카드 초상화 꺼주기
	public void HideCommandCardTexture()
	{
		Transform tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		tfCmdBGParent.Find("ImgTexture").gameObject.SetActive(false);
		tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		tfCmdBGParent.Find("ImgTexture").gameObject.SetActive(false);

	}

	// 카드 포지션 위치 초기화
	public void InitPosCommandBG()
	{
		Transform tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.UserPlayer);
		// The panels start mirrored, the user's at +origin Y and the rival's at -origin Y. Each is
		// given a from/to pair so that a forward play brings it to (0,0,1).
		tfCmdBGParent.transform.localPosition = Vector3.up * m_fCommandBGOriginPosY + Vector3.forward;
		TweenPosition twpos = tfCmdBGParent.GetComponent<TweenPosition>();
		twpos.from = tfCmdBGParent.transform.localPosition;
		twpos.to = Vector3.forward;

		tfCmdBGParent = GetCommandBGParent(Singleton<BattleInfo>.Instance.RivalPlayer);
		tfCmdBGParent.transform.localPosition = Vector3.up * -m_fCommandBGOriginPosY + Vector3.forward;
		twpos = tfCmdBGParent.GetComponent<TweenPosition>();
		twpos.from = tfCmdBGParent.transform.localPosition;
		twpos.to = Vector3.forward;
	}


	// 상태이상 GK 설정
	public void SetEnableStatusGK(bool Enable, User player)
	{
		// 각 플레이어의 백패널
		Transform tfBackPanel = GetPlayerBackPanel(player);

		// 상단바에있는 상태이상 GK
		GameObject gkIngamePanel = tfBackPanel.Find("StatusGK").gameObject;
		gkIngamePanel.gameObject.SetActive(Enable);
		gkIngamePanel.GetComponent<TweenAlpha>().Play(true);
		gkIngamePanel.GetComponent<TweenAlpha>().Reset();
		gkIngamePanel.GetComponent<TweenAlpha>().enabled = true;
		// The blink phase is copied from the messenger alpha tween so that both GK markers flash
		// in sync.
		gkIngamePanel.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;

		// 메신저패널에있는 상태이상 GK
		GameObject gkMessengerPanel = GetPlayerStatusGK(player).gameObject;
		gkMessengerPanel.gameObject.SetActive(Enable);
		gkMessengerPanel.GetComponent<TweenAlpha>().Play(true);
		gkMessengerPanel.GetComponent<TweenAlpha>().Reset();
		gkMessengerPanel.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;
	}

	public bool IsEnableStatusGK(User player)
	{
		// 각 플레이어의 백패널
		Transform tfBackPanel = GetPlayerBackPanel(player);

		// 상단바에있는 상태이상 GK
		return tfBackPanel.Find("StatusGK").gameObject.activeSelf;
	}
	// player의 스킬정보 부모
	private Transform GetSkillInfoParent(User player)
	{
		if (player is Player)
		{// 1P일때
			return m_transform.Find("PlayerSkillInfo");
		}
		else
		{// 2P일때
			return m_transform.Find("RivalSkillInfo");
		}
	}

	// 특수기 정보 바 세팅
	public void ShowAceSkillInfoBar(User player, Card AceCard, FriendInfo _FriendInfo, eHELPCARD? eHelp)
	{
		Transform tfSkillInfoParent = GetSkillInfoParent(player);

		string strUniqueName = string.Empty;        // 고유기 이름
		int nUniqueSkillIndex = 0;                  // 고유기 갯수

		Transform tfSkillInfo = null;
		// The left slot shows the ace card's skill. The right slot shows the friend card's skill,
		// but only when the friend is not in the ADVENTURER state.
		if (AceCard != null && AceCard.data.AceSkill != null)
		{
			// left
			tfSkillInfo = tfSkillInfoParent.Find("LeftInfo");
			tfSkillInfo.gameObject.SetActive(true);

			Transform tfSprText = tfSkillInfoParent.Find("SprText").Find("LeftSprText");
			tfSprText.gameObject.SetActive(true);

			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(tfSkillInfo.Find("SprCard").GetComponent<UISprite>(), AceCard.data);
			Transform tfSkillInfoLabel = tfSkillInfo.Find("LabelInfo");
			tfSkillInfoLabel.Find("LabelInfoTitle").GetComponent<UILabel>().text = string.Format(c_strSkillInfoTitle, 
				SingletonBehaviour<DBManager>.Instance.GetText(AceCard.data.AceSkill.Sk_na_id_Symbol));
			tfSkillInfoLabel.Find("LabelInfoDesc").GetComponent<UILabel>().text = string.Format(c_strSkillInfoDesc, 
				SingletonBehaviour<DBManager>.Instance.GetText(AceCard.data.AceSkill.GetDescStr(1, 1)));

			TweenAlpha twAlpha = null;
			twAlpha = tfSkillInfoLabel.Find("LabelInfoTitle").GetComponent<TweenAlpha>();
			// Initialize, Reset and Play restart the fade-in each time the bar is shown.
			twAlpha.Initialize();
			twAlpha.Reset();
			twAlpha.Play(true);

			twAlpha = tfSkillInfoLabel.Find("LabelInfoDesc").GetComponent<TweenAlpha>();
			twAlpha.Initialize();
			twAlpha.Reset();
			twAlpha.Play(true);

			nUniqueSkillIndex++;
		}
		else
			tfSkillInfoParent.Find("LeftInfo").gameObject.SetActive(false);

		// nUniqueSkillIndex counts the filled slots, from 0 to 2.
		if (_FriendInfo != null && _FriendInfo.CardInfo.AceSkill != null && _FriendInfo.State != FriendInfo.FriendState.ADVENTURER)
		{
			//right
			tfSkillInfo = tfSkillInfoParent.Find("RightInfo");
			tfSkillInfo.gameObject.SetActive(true);

			Transform tfSprText = tfSkillInfoParent.Find("SprText").Find("RightSprText");
			
			tfSprText.gameObject.SetActive(true);
			tfSprText.GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetHelpCardTypeSprName(eHelp);

			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(tfSkillInfo.Find("SprCard").GetComponent<UISprite>(), _FriendInfo.CardInfo);
			Transform tfSkillInfoLabel = tfSkillInfo.Find("LabelInfo");
			tfSkillInfoLabel.Find("LabelInfoTitle").GetComponent<UILabel>().text = string.Format(c_strSkillInfoTitle, 
				SingletonBehaviour<DBManager>.Instance.GetText(_FriendInfo.CardInfo.AceSkill.Sk_na_id_Symbol));
			tfSkillInfoLabel.Find("LabelInfoDesc").GetComponent<UILabel>().text = string.Format(c_strSkillInfoDesc, 
				SingletonBehaviour<DBManager>.Instance.GetText(_FriendInfo.CardInfo.AceSkill.GetDescStr(1, 1)));

			TweenAlpha twAlpha = null;
			twAlpha = tfSkillInfoLabel.Find("LabelInfoTitle").GetComponent<TweenAlpha>();
			twAlpha.Initialize();
			twAlpha.Reset();
			twAlpha.Play(true);

			twAlpha = tfSkillInfoLabel.Find("LabelInfoDesc").GetComponent<TweenAlpha>();
			twAlpha.Initialize();
			twAlpha.Reset();
			twAlpha.Play(true);

			nUniqueSkillIndex++;
		}
		else
			tfSkillInfoParent.Find("RightInfo").gameObject.SetActive(false);


		// With no skill in either slot, the whole bar is hidden.
		if (nUniqueSkillIndex == 0)
		{
			tfSkillInfoParent.gameObject.SetActive(false);
		}
		else
		{
			// revise label position...
			if(nUniqueSkillIndex == 1)
			{
				// With one skill, the left label sits at (0,0,-4). With two, it is raised 32 units
				// to (0,32,-4).
				tfSkillInfoParent.Find("LeftInfo").Find("LabelInfo").localPosition = (Vector3.back*(4));
			}
			else if(nUniqueSkillIndex == 2)
			{
				tfSkillInfoParent.Find("LeftInfo").Find("LabelInfo").localPosition = new Vector3(0, 32, -4);
			}

			tfSkillInfoParent.gameObject.SetActive(true);
		}
	}

	// 특수기 정보 바 세팅 (인게임 한정으로 사용하기 때문에, card정보가 없이 skill id값만 입력 )
	public void ShowAceSkillInfoBar(User player, int nAceSkillId)
	{
		Transform tfSkillInfoParent = GetSkillInfoParent(player);

		Transform tfSkillInfo = null;

		// An unknown skill id hides the whole bar. The thumbnail comes from player.GetAceCard(),
		// which must therefore return a card.
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(nAceSkillId);
		if (skill != null)
		{
			// right
			tfSkillInfoParent.Find("RightInfo").gameObject.SetActive(false);

			// left
			tfSkillInfo = tfSkillInfoParent.Find("LeftInfo");
			tfSkillInfo.gameObject.SetActive(true);

			Transform tfSprText = tfSkillInfoParent.Find("SprText").Find("LeftSprText");
			tfSprText.gameObject.SetActive(true);

			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(tfSkillInfo.Find("SprCard").GetComponent<UISprite>(), player.GetAceCard().data);
			Transform tfSkillInfoLabel = tfSkillInfo.Find("LabelInfo");
			tfSkillInfoLabel.Find("LabelInfoTitle").GetComponent<UILabel>().text = string.Format(c_strSkillInfoTitle, 
				SingletonBehaviour<DBManager>.Instance.GetText(skill.Sk_na_id_Symbol));
			tfSkillInfoLabel.Find("LabelInfoDesc").GetComponent<UILabel>().text = string.Format(c_strSkillInfoDesc, 
				SingletonBehaviour<DBManager>.Instance.GetText(skill.GetDescStr(1, 1)));
            // This uses the same label position as the single-skill case of the other overload.
            tfSkillInfoLabel.localPosition = (Vector3.back * (4));
            TweenAlpha twAlpha = null;
			twAlpha = tfSkillInfoLabel.Find("LabelInfoTitle").GetComponent<TweenAlpha>();
			twAlpha.Initialize();
			twAlpha.Reset();
			twAlpha.Play(true);

			twAlpha = tfSkillInfoLabel.Find("LabelInfoDesc").GetComponent<TweenAlpha>();
			twAlpha.Initialize();
			twAlpha.Reset();
			twAlpha.Play(true);

			tfSkillInfoParent.gameObject.SetActive(true);
		}
		else
		{
			tfSkillInfoParent.gameObject.SetActive(false);
		}
	}
	// 특수기 정보 바 숨기기 
	public void UnShowAceSkillInfo()
	{// 유저
		Transform tfParent = GetSkillInfoParent(Singleton<BattleInfo>.Instance.UserPlayer);

		if (tfParent != null)
		{
			// Play(false) without Reset reverses from wherever the tween currently is.
			tfParent.GetComponent<TweenPosition>().Play(false);
			tfParent.GetComponent<TweenPosition>().onFinished = EndUnShowSkillInfo;
		}
		// 상대
		tfParent = GetSkillInfoParent(Singleton<BattleInfo>.Instance.RivalPlayer);

		if (tfParent != null)
		{
			tfParent.GetComponent<TweenPosition>().Play(false);
			tfParent.GetComponent<TweenPosition>().onFinished = EndUnShowSkillInfo;
		}
	}

	// 특수기 정보 바가 다 내려올 때 처리
	private void EndUnShowSkillInfo(UITweener tween)
	{
		// The callback clears itself so that it fires only once per hide.
		tween.onFinished = null;
	}


	// 메뉴 버튼 셋팅
	public void SetMenuBtns()
	{
		// 튜토리얼 예외 처리.
		bool IsProgressTutorial = SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL);
		// During the normal tutorial the auto, menu and progress controls are all hidden.
		ShowAuto(!IsProgressTutorial);
		ShowMenu(!IsProgressTutorial);
		ShowColoExtProgress(!IsProgressTutorial);
	}

	// 오토 버튼 왼쪽/ 오른쪽 보여주기
	public void ShowAuto(bool bShow)
	{
		m_transform.Find("Auto").gameObject.SetActive(bShow);
	}

	// 상점NGame 버튼 왼쪽/ 오른쪽 보여주기
	public void ShowMenu(bool bShow)
	{
		m_transform.Find("Menu").gameObject.SetActive(bShow);
	}

	// 0:25 버튼
	public void ShowColoExtProgress(bool bShow)
	{
		ParentColoExt.SetActive(bShow);
		// The panel is always parked at x = -360 first. Outside the colosseum extension chapter it
		// stays there while active.
		Vector3 vHidePos = Vector3.right * -360f;
		ParentColoExt.transform.localPosition = vHidePos;
		
		if(bShow == true)
		{
			if(Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.COLOSSEUM
				&&	Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
			{
				// The panel slides to x = 100 over 0.8 s, then, after a 0.5 s pause, settles back
				// to x = 0 over 1 s.
				TweenPosition tp = TweenPosition.Begin(ParentColoExt.gameObject, 0.8f, Vector3.right * 100f);
				tp.from = vHidePos;
				tp.method = UITweener.Method.EaseInOut;
				tp.onFinished = EndMoveColoExtProgress;
			}
		}
	}

	private void EndMoveColoExtProgress(UITweener tween)
	{
		TweenPosition	tp = TweenPosition.Begin(ParentColoExt.gameObject, 1f, Vector3.zero);
		tp.delay = 0.5f;
		tp.method = UITweener.Method.Linear;
	}

	// 흔들림 가동
	public void SetCameraShake()
	{
		m_CameraShake.enabled = true;
		m_CameraShake.Shake(false);
	}

	// 특수기 발동 준비
	public void SetShowAceSkillInfo()
	{
		TweenPosition twpos = null;
		twpos = m_ParentUserSkillInfo.GetComponent<TweenPosition>();
		twpos.enabled = true;
		twpos.Play(true);

		twpos = m_ParentRivalSkillInfo.GetComponent<TweenPosition>();
		twpos.enabled = true;
		twpos.Play(true);
	}

	public void CreateColoExtProgress()
	{
		// Clearing first keeps repeated calls from stacking rows. Destroy takes effect at the end
		// of the frame, so the old rows remain under the parent until then.
		DestroyColoExtProgress();

		float yStartPos = UIUtil.GetFirstPositionByCenterAlign(0f, c_fProgressHeight, Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count, 0f);

		for (int i = 0; i < Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count; ++i)
		{
			GameObject colProgress = NGUITools.AddChild(ParentColoExtProgress, ColoExtProgressPrefab);
			// Rows are spaced 26 units apart starting at yStartPos: yStart, yStart+26, yStart+52
			// and so on. An empty list creates no rows.
			colProgress.transform.localPosition = Vector3.up * (yStartPos + (i * c_fProgressHeight));
			colProgress.GetComponent<BattleColosseumExtProgress>().SetProgress(Singleton<ColosseumExtManager>.Instance.TypeInstanceList[i], this);
		}
	}
	public void DestroyColoExtProgress()
	{
		// Destroy is deferred, so destroying children while iterating the parent transform does
		// not disturb the loop.
		foreach (Transform child in ParentColoExtProgress.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
	}

	public void ShowColoExtTypes ()
	{
		PopupPanelManager.Instance.ColoExtTypesClick();
	}
}
