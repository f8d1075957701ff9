using UnityEngine;

public class LeagueOpenEffect : MonoBehaviour
{
	#region Member Variable
	const string c_strSaveReview = "ReviewReward";

	//--For Stage 0
	public Transform m_ParentStage0;

	//--For Stage 1
	public Transform m_ParentStage1;

	//--For Stage 2
	public Transform m_ParentStage2;

	//--For Stage 0, Stage 1
	public CListTween m_ListTweenEffectHill;
	public UISprite m_SprText0;
	
	public CListTween m_ListTWeenScaleChapter;
	public UISprite m_SprChapterItem;
	public UISprite m_SprChapterItemIcon;
	public UISprite m_SprChapterFlash;

	public UISprite m_SprChapterItemIcon2;
	public UISprite m_SprChapterFlash2;
	public UISprite m_SprFlash2;

	public GameObject m_StarSpread;

	public GameObject m_GroupFragments;
	public TweenScale m_TwScaleFragment;

	TweenRotation m_TwRotationIcon;

	System.Action m_ActionEndLeagueOpenEffect;

	GameListNORMAL m_LeagueOpenGameList;
	GameListSPECIAL m_QuestOpenGameList;

	eOpenType m_Type;

	enum eOpenType
	{
		LEAGUE,
		QUEST,
	}

	public bool IsShowing { get; set; }
	#endregion


	#region Flow Method
	void Update()
	{
		if(MenuMain.instance != null)
		{
			MenuMain.instance.SetScreenCover(true);
		}
		AppBackButtonManager.Instance.Waiting = true;
	}
	#endregion


	#region All Init Method
	public void PlayLeagueOpenEffect(GameListNORMAL LeagueOpenGameList, System.Action EndLeagueOpenEffect)
	{
		IsShowing = true;
		m_Type = eOpenType.LEAGUE;
		m_LeagueOpenGameList = LeagueOpenGameList;
		m_ActionEndLeagueOpenEffect = EndLeagueOpenEffect;
		InitStage0();
		InitStage1();
		InitStage2();
		CSoundManager.Instance.PlaySound("snd_match_Chapter_1", true);
	}
	
	public void PlayQuestOpenEffect(GameListSPECIAL OpenGameList, System.Action EndOpenEffect)
	{
		IsShowing = true;
		m_Type = eOpenType.QUEST;
		m_QuestOpenGameList = OpenGameList;
		m_ActionEndLeagueOpenEffect = EndOpenEffect;
		InitStage0();
		InitStage1();
		InitStage2();
		CSoundManager.Instance.PlaySound("snd_match_Chapter_1", true);
	}
	
	void InitStage0()
	{
		m_ParentStage0.gameObject.SetActive(true);
		switch(m_Type)
		{
		case eOpenType.LEAGUE:
			m_SprText0.spriteName = "leagueOpen_txt_league";	
			break;
		case eOpenType.QUEST:
			m_SprText0.spriteName = "questOpen_txt_quest";	
			break;
		}
		m_SprText0.MakePixelPerfect();
		
		m_ListTweenEffectHill.EndListTween = new CListTween.OnFinished(this.EndEffectHillListTween);
	}
	
	void InitStage1()
	{
		m_ParentStage1.gameObject.SetActive(true);
		
		m_ListTWeenScaleChapter.gameObject.SetActive(false);
		
		m_SprChapterItem.gameObject.SetActive(false);
		switch(m_Type)
		{
		case eOpenType.LEAGUE:
			m_SprChapterItem.spriteName = "leagueOpen_listBar";	
			break;
		case eOpenType.QUEST:
			m_SprChapterItem.spriteName = "questOpen_listBar";	
			break;
		}
		
		m_SprChapterItemIcon.gameObject.SetActive(false);
		
		m_SprChapterFlash.gameObject.SetActive(false);
	}
	
	void InitStage2()
	{
		m_ParentStage2.gameObject.SetActive(true);
		m_TwScaleFragment.onFinished = new UITweener.OnFinished(EndTwScaleFragment);
		
		m_SprChapterFlash2.gameObject.SetActive(false);
		m_SprChapterFlash2.GetComponent<TweenAlpha>().Reset();
		
		m_StarSpread.SetActive(false);
		m_StarSpread.GetComponent<ParticleSystem>().Stop();
		
		m_SprChapterItemIcon2.gameObject.SetActive(false);
		m_SprChapterItemIcon2.GetComponent<TweenAlpha>().Reset();
		
		UISprite[] arrFragments = m_GroupFragments.GetComponentsInChildren<UISprite>();
		
		foreach(UISprite Fragment in arrFragments)
		{
			UITweener[] aryTweens = Fragment.GetComponents<UITweener>();
			foreach(UITweener tw in aryTweens)
			{
				tw.Reset();
			}
		}
		
		m_GroupFragments.SetActive(false);
	}
	#endregion
	
	
	#region Method For Stage 0
	void EndEffectHillListTween(CListTween listtween)
	{
		switch(m_Type)
		{
		case eOpenType.LEAGUE:
			m_LeagueOpenGameList.MoveGridByMCNewLeague();
			break;
		case eOpenType.QUEST:
			m_QuestOpenGameList.MoveGridByMCNewLeague();
			break;
		}
		
		m_ListTWeenScaleChapter.gameObject.SetActive(true);
		
		m_SprChapterItem.gameObject.SetActive(true);
		m_SprChapterItemIcon.gameObject.SetActive(true);
		
		m_SprChapterFlash.gameObject.SetActive(true);
		
		m_ListTWeenScaleChapter.EndListTween = new CListTween.OnFinished(this.EndScaleChapterListTween);
		
		CSoundManager.Instance.PlaySound("snd_match_Chapter_2", true);
	}
	#endregion
	
	void EndScaleChapterListTween(CListTween listtween)
	{
		m_ListTWeenScaleChapter.GetComponent<CCameraShake2>().SetEndCameraShakeAction(this.EndChapterRotate);
		m_ListTWeenScaleChapter.GetComponent<CCameraShake2>().StartShake(8.0f, 3.0f, 0.6f, 0.06f);
		
		m_SprChapterItemIcon.GetComponent<CCameraShake2>().StartShake(5.0f, 2.0f, 0.5f, 0.05f);		
	}
	
	void EndChapterRotate()
	{
		m_SprChapterItemIcon.GetComponent<TweenScale>().Reset();
		m_SprChapterItemIcon.GetComponent<TweenScale>().enabled = true;
		m_SprChapterItemIcon.GetComponent<TweenScale>().Play(true);
		m_SprChapterItemIcon.GetComponent<TweenScale>().onFinished = new UITweener.OnFinished(EndChapterItemIconScale1);
	}
	
	void EndChapterItemIconScale1(UITweener tween)
	{
		m_TwRotationIcon = TweenRotation.Begin(m_SprChapterItemIcon.gameObject, 0.15f, Quaternion.Euler(Vector3.up * 90));
		m_TwRotationIcon.onFinished = EndChapterItemIconRotation1;
	}
	
	void EndChapterItemIconRotation1(UITweener tween)
	{
		m_SprChapterItemIcon.spriteName = "leagueOpen_listBtn_blue";
		
		m_TwRotationIcon.Play(false);
		m_TwRotationIcon.onFinished = EndChapterItemIconRotation2;
	}
	
	
	void EndChapterItemIconRotation2(UITweener tween)
	{
		TweenScale ts = m_SprChapterItemIcon.GetComponent<TweenScale>();
		ts.from = ts.from * 0.8f;
		ts.Play(false);
		
		ts.method = UITweener.Method.EaseIn;
		ts.onFinished = EndChapterItemIconScale2;
	}
	
	void EndChapterItemIconScale2(UITweener tween)
	{
		m_SprChapterItem.gameObject.SetActive(false);
		m_SprChapterItemIcon.gameObject.SetActive(false);
		
		m_SprChapterItemIcon2.gameObject.SetActive(true);
		m_SprChapterItemIcon2.GetComponent<TweenAlpha>().onFinished = EndChapterItemIcon2Alpha;
		
		m_SprChapterFlash2.gameObject.SetActive(true);
		m_SprFlash2.gameObject.SetActive(true);
		
		m_StarSpread.SetActive(true);
		m_StarSpread.GetComponent<ParticleSystem>().Play();
		
		m_GroupFragments.SetActive(true);
		
		switch(m_Type)
		{
		case eOpenType.LEAGUE:
			m_LeagueOpenGameList.ShowNewChapterByMCNewLeague();
			break;
		case eOpenType.QUEST:
			m_QuestOpenGameList.ShowNewChapterByMCNewLeague();
			break;
		}
	}
	
	void EndChapterItemIcon2Alpha(UITweener tween)
	{}
	
	void EndTwScaleFragment(UITweener tween)
	{
		IsShowing = false;
		m_ParentStage0.gameObject.SetActive(false);
		m_ParentStage1.gameObject.SetActive(false);
		m_ParentStage2.gameObject.SetActive(false);
		
		if(m_ActionEndLeagueOpenEffect != null)
			m_ActionEndLeagueOpenEffect();
		
		Destroy(this.gameObject);
		
		if(m_Type == eOpenType.QUEST)
			return;
		
		if(MenuMain.instance != null)	// Android Review Reward
		{
			int nSaveData = PlayerPrefs.GetInt(c_strSaveReview);
			
			if(nSaveData == 0 && Singleton<MatchManager>.Instance.m_PlayStartChapterId == 1003)
			{
				MsgBoxManager.Instance.MsgBoxYN.Open(this.OkMsgBoxYN, string.Empty, "ui_review_contents", "ui_ch_array_confirm", "ui_ch_button_cancel");
			}
		}
		
		if(Singleton<MatchManager>.Instance.CurrentMode == eSTORYMODE.NORMAL)
		{
			if(Singleton<MatchManager>.Instance.GetLeagueChapterIndex(Singleton<MatchManager>.Instance.CurrentMode) == 30)
			{
				if(Singleton<MatchManager>.Instance.GetSaveShowNewLeagueMCId(eSTORYMODE.CHALLENGE) == 0)
				{
					// 챌린지모드 오픈
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_match_ui_challenge_open_title", "ui_match_ui_challenge_open");
					
					Singleton<PartytrackManager>.Instance.SendEventOpenChallengeMode();
				}
				
				Singleton<MatchManager>.Instance.SetSaveShowNewLeagueMC(eSTORYMODE.CHALLENGE, 1);
			}
		}
		else if(Singleton<MatchManager>.Instance.CurrentMode == eSTORYMODE.CHALLENGE)
		{}
	}
	
	void OkMsgBoxYN()
	{
		PlayerPrefs.SetInt(c_strSaveReview, 1);
		#if UNITY_ANDROID || UNITY_WP8
		Application.OpenURL("http://m.review-portal.example/b?i=9598&g=9601");
		#endif
	}
}
