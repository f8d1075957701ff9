using UnityEngine;

/// <summary>
/// 클럽 팝업창
/// </summary>
public class ClubBuildInfoPopup : MonoBehaviour 
{		
	/// <summary>
	/// Popup for one club building. Members get only OK; the leader also gets level-up, paid with
	/// the club's invest points.
	/// </summary>
	public ClubMainPanel m_ClubMainPanel;  //!< 클럽 메인 패널

	public UILabel LabelTitle;  //!< 클럽 건물 이름 표시 라벨
	public UILabel LabelLevel;  //!< 클럽 건물 레벨 표시 라벨
	public UISprite SprBuild;  //!< 클럽 건물 스프라이트
	public UILabel LabelSkillDesc;  //!< 클럽 건물 효과 설명 라벨
	public UILabel LabelSkillPrev;  //!< 이전 효과 라벨
	public UILabel LabelSkillCur;  //!< 현재 효과 라벨
	public UILabel LabelSkillNext;  //!< 상위 효과 라벨
	public UILabel LabelNextPoint;  //!< 필요 포인트 라벨
	public UILabel StaticLabelNextPoint;  //!< 필요한 포인트 라벨

	public UISprite SprArrowPrev;  //!< 이전 화살
	public UISprite SprArrowNext;  //!< 이후 화살

	public UIPauseSpriteAnimation SprAnimEffect0;  //!< UI연출, 레벨업 레벨 변경
	public UIPauseSpriteAnimation SprAnimEffect1;  //!< UI연출, 레벨업 레벨 변경

	public GameObject BtnCancel;  //!< 취소 버튼
	public GameObject BtnOK;  //!< 확인 버튼
	public GameObject BtnLevelUp;  //!< 건물 레벨업 버튼

	private ClubInfo m_ClubInfo = null;  //!< 클럽 정보
	private eCLUBBUILD m_eBuild;  //!< 건물 이름
	private int m_nSkillLevel;  //!< 건물 스킬 레벨

	/// <summary>
	/// Each time the popup opens, both level-change effects start paused at their first frame, with
	/// end-of-animation callbacks attached.
	/// </summary>
	void OnEnable()
	{
		SprAnimEffect0.Reset();  //!< 레벨 변경효과 초기화
		SprAnimEffect1.Reset();  //!< 레벨 변경효과 초기화
		SprAnimEffect0.SetPause(true);  //!< 레벨 변경효과 일시정지
		SprAnimEffect1.SetPause(true);  //!< 레벨 변경효과 일시정지
		SprAnimEffect0.SetActionLastIndex(EndSprAnimEffect0);  //!< 레벨 변경효과 마지막 인덱스 액션 설정
		SprAnimEffect1.SetActionLastIndex(EndSprAnimEffect1);  //!< 레벨 변경효과 마지막 인덱스 액션 설정

		// Registered while open so the back key closes this popup; OnDisable removes it again.
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	/// <summary>
	/// 팝업창에 클럽 건물 데이터를 설정합니다.
	/// </summary>
	/// <param name="clubinfo">클럽 정보</param>
	/// <param name="eBuild">건물 이름</param>
	/// <param name="nSkillLevel">건물 스킬 레벨</param>
	public void SetClubBuildInfo(ClubInfo clubinfo, eCLUBBUILD eBuild, int nSkillLevel)
	{
		m_ClubInfo = clubinfo;
		m_eBuild = eBuild;
		m_nSkillLevel = nSkillLevel;
		
		bool bLeader = Singleton<ClubManager>.Instance.IsClubLeader(m_ClubInfo.Club);

		// Leaders see Level Up and Cancel, everyone else only OK, so exactly one of the two
		// layouts is visible.
		BtnOK.SetActive(!bLeader);
		BtnLevelUp.SetActive(bLeader);
		BtnCancel.SetActive(bLeader);

		SprBuild.spriteName = ResourceManager.Instance.GetPopupClubBuildSpriteName(eBuild, nSkillLevel);
		LabelTitle.text = DBManager.Instance.GetText(Singleton<ResourceManager>.Instance.GetClubBuildName(m_eBuild));
		LabelLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), m_nSkillLevel);
		LabelSkillDesc.text = DBManager.Instance.GetText(Singleton<ResourceManager>.Instance.GetClubBuildSkillName(m_eBuild));

		ClubSkill skill = DBManager.Instance.GetClubSkill((int)m_eBuild);
		if (skill != null)
		{
			// Clamped so the table lookups stay inside the six levels. Level 1 gives a previous
			// index of 1 and level 6 gives a next index of 6; those labels are hidden below.
			int nPrevIndex = Mathf.Clamp(m_nSkillLevel - 1, 1, 6);
			int nNextIndex = Mathf.Clamp(m_nSkillLevel + 1, 1, 6);
			string strIsPercent = string.Empty;
			if (Singleton<ClubManager>.Instance.IsRateSkillBuild(m_eBuild)) strIsPercent = "%";

			LabelSkillPrev.text = UIUtil.ConvertToNumStrWithComma((int)skill.Club_Skill_List[nPrevIndex - 1]) + strIsPercent;
			// The current value is read without clamping, so the level must already be within 1..6
			// here.
			LabelSkillCur.text = UIUtil.ConvertToNumStrWithComma((int)skill.Club_Skill_List[m_nSkillLevel - 1]) + strIsPercent;
			LabelSkillNext.text = UIUtil.ConvertToNumStrWithComma((int)skill.Club_Skill_List[nNextIndex - 1]) + strIsPercent;

			LabelNextPoint.text = Singleton<ClubManager>.Instance.GetNextNeedSkillPoint(m_nSkillLevel).ToString();
		}

		// At level 1 the clamped previous value equals the current one, so the previous label and
		// arrow are hidden.
		bool bMinLevel = (m_nSkillLevel == 1);
		LabelSkillPrev.gameObject.SetActive(!bMinLevel);
		SprArrowPrev.gameObject.SetActive(!bMinLevel);

		// At max level there is no next value or cost, so the next label, the points, the arrow
		// and both effects are hidden.
		bool bMaxLevel = Singleton<ClubManager>.Instance.IsMaxSkillLevel(m_nSkillLevel);
		LabelSkillNext.gameObject.SetActive(!bMaxLevel);
		LabelNextPoint.gameObject.SetActive(!bMaxLevel);
		SprArrowNext.gameObject.SetActive(!bMaxLevel);
		StaticLabelNextPoint.gameObject.SetActive(!bMaxLevel);

		SprAnimEffect0.gameObject.SetActive(!bMaxLevel);
		SprAnimEffect1.gameObject.SetActive(!bMaxLevel);
	}

	/// <summary>
	/// 레벨업 버튼 클릭 이벤트 처리기
	/// </summary>
	private void LevelupBtnClick()
	{
		// Six is the same upper bound used by the clamps above.
		if (m_nSkillLevel >= 6)
		{
			// max 레벨 처리
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_build_fail_title", "ui_club_build_max_content");
			return;
		}
		
		int nClubPoint = Singleton<ClubManager>.Instance.GetNextNeedSkillPoint(m_nSkillLevel);
		// The cost is checked here against the cached invest_point. The request itself carries
		// only the club and building id.
		if (nClubPoint > Singleton<ClubManager>.Instance.MyClub.Club.invest_point)
		{
			// 클럽 포인트 부족
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_build_fail_title", "ui_club_build_fail_content");
			return;
		}

		CS_Club_Mst_Invest_Update msg = new CS_Club_Mst_Invest_Update();
		msg.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		msg.invest = (byte)m_eBuild;

		// Registered before sending so the reply cannot arrive with no receiver.
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MST_INVEST_UPDATE, this);
		NetworkManager.Instance.ReqSendMsg(msg);
	}

	private void OnRecv_SC_Club_Mst_Invest_Update(SC_Club_Mst_Invest_Update msg)
	{
		// Deregistered first so each request is handled once.
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MST_INVEST_UPDATE, this);
		// Club info is refreshed only on result 0, and only if the player is still leader.
		if (msg.result == 0 && Singleton<ClubManager>.Instance.IsClubLeader(Singleton<ClubManager>.Instance.MyClub.Club))
		{
			CS_Club_Mem_ClubInfo _msg = new CS_Club_Mem_ClubInfo();

			NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);
			NetworkManager.Instance.ReqSendMsg(_msg);
		}
	}

	private void OnRecv_SC_Club_Mem_ClubInfo(SC_Club_Mem_ClubInfo msg)
	{
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_MEM_CLUBINFO, this);
		// Stored before the panels are rebuilt, because they and the effect's new level all read
		// MyClub.
		Singleton<ClubManager>.Instance.MyClub.Club = msg.club_info;
		m_ClubMainPanel.m_ClubBuildPanel.SetBuildItemList();
		
		m_ClubMainPanel.m_MyInClubPanel.SetInvestPoint();
		m_ClubMainPanel.m_ClubRankUpEffect.StartClubBuildEffect(m_eBuild, Singleton<ClubManager>.Instance.GetMyClubSkillLevel(m_eBuild));
		
		CloseBtnClick();
	}

	/// <summary>
	/// UI연출 끝나는 프레임일 때 처리 (레벨업시 레벨숫자 연출)
	/// </summary>
	private void EndSprAnimEffect0()
	{
		// At its last frame, effect 0 loops back to frame 0.
		SprAnimEffect0.SetIndex(0);
	}

	/// <summary>
	/// UI연출 끝나는 프레임일 때 처리
	/// </summary>
	private void EndSprAnimEffect1()
	{
		// When effect 1 ends, both effects return to their start.
		SprAnimEffect0.Reset();
		SprAnimEffect1.Reset();
	}

	/// <summary>
	/// 클럽 팝업창 닫기 클릭 이벤트 처리기
	/// </summary>
	private void CloseBtnClick()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// [AppBackButtonManager 사용] 뒤로가기 키 처리를 위한 선언
	/// </summary>
	public void AppBackButtonClick()
	{
		CloseBtnClick();
	}
}
