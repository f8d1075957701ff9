using UnityEngine;
using System;

//==========================================================
/// <summary>
/// 매치 정보
/// </summary> 
//==========================================================
public class SubScene_MatchInfo : SubScene
{	
	/// <summary>
	/// Must be set in the inspector; every public method here forwards to it without a null check.
	/// </summary>
	public MainMatchInfo m_MainMatchInfo;

	//==========================================================
	/// <summary>
	/// SubScene 타입
	/// </summary> 
	//==========================================================
	public override eSUBSCENE eSubScne
	{
		get { return eSUBSCENE.MATCHINFO; }
	}

	//==========================================================
	/// <summary>
	/// 불려질 때 처리
	/// </summary> 
	//==========================================================
	public override void OnLoad(GameObject hideSceneObj=null)
	{
        // Back-button handling is put into waiting before the base load runs.
        AppBackButtonManager.Instance.Waiting = true;

        base.OnLoad( hideSceneObj );
	}

	public override void OnUnload()
	{
		base.OnUnload();
	}

	//==========================================================
	/// <summary>
	/// 매치정보 설정
	/// </summary> 
	//==========================================================
	public void SetMainMatchInfo(GameList gamelist, MenuMatchListItem ListItem, eCONTENT eContentType, eCHAPTER eChapterType, int nChapterId, int nMatchId, DateTime? endTime = null)
	{
		// All arguments go through unchanged; endTime stays null unless the caller passes one.
		m_MainMatchInfo.SetMainMatchInfo(gamelist, ListItem, eContentType, eChapterType, nChapterId, nMatchId, endTime);
	}

	//==========================================================
	/// <summary>
	/// 경기버튼 비활성화
	/// 구독신청 다이얼로그가 뜨면서 MainMatchInfo의 백버튼이 눌리지 않아 넣은 코드
	/// </summary> 
	//==========================================================
	public void DisableBattleGoButton()
	{
		m_MainMatchInfo.DisableBattleGoButton();
	}

	/// <summary>
	///  홈버튼 비활성화
	/// 홈버튼 누르면 AppBackButtonManager.Push가 두번 호출됨
	/// 첫번째 Push가 좀 늦어서
	/// 홈으로가는 패킷을 보낸 다음에, 매치메뉴로 이동하는 패킷이 서버에서 받아져 매치메뉴를 여는 문제점 있음
	/// 홈버튼 비활성화 해서 해결
	/// </summary>
	public void DisableHomeButton()
	{
		m_MainMatchInfo.DisableHomeButton();
	}

    //==========================================================
    /// <summary>
    /// Mission 
    /// </summary> 
    //==========================================================
    public void UpdateMission(int matchid)
    {
		m_MainMatchInfo.UpdateMission(matchid);
    }
}
