#region Chain
/// <summary>
/// 연계 선수 강화
/// </summary>
public enum eTRIGGERSTEP_CHAIN
{
    //------------------연계------------------
    /* Tutorial 트리거 연계의 강화 Step 1
     *	- 1 카드 강화 안내 1
     *	- 2 카드 강화 안내 2
     *	- 3 카드 강화 안내 3
     *	- 4 카드 강화 팝업 열림 안내
     *	- 5 카드 강화 1
     *	- 6 강화 성공/실패 안내
     *	- 7 카드 강화 2
     *	- 8 카드 강화 3
     *	- 9 카드 강화 4
     *	- 10 카드 강화 5
     *	- 11 카드 강화 6
     *	- 12 카드 강화 7
     *	- 13 카드 강화 8
     *	- 14 카드 강화 9
     *	- 15 카드 강화 10
     *	- 16 MAX
    */
    NOTHING = 0,
    /// <summary>
    /// Each value equals its step number. TR_CHAIN_MAX = 16 is one past the last step, TR_CHAIN_15.
    /// </summary>
    TR_CHAIN_1 = 1,
    TR_CHAIN_2 = 2,
    TR_CHAIN_3 = 3,
    TR_CHAIN_4 = 4,
    TR_CHAIN_5 = 5,
    TR_CHAIN_6 = 6,
    TR_CHAIN_7 = 7,
    TR_CHAIN_8 = 8,
    TR_CHAIN_9 = 9,
    TR_CHAIN_10 = 10,
    TR_CHAIN_11 = 11,
    TR_CHAIN_12 = 12,
    TR_CHAIN_13 = 13,
    TR_CHAIN_14 = 14,
    TR_CHAIN_15 = 15,
    TR_CHAIN_MAX = 16,
}
#endregion
#region Manager
/// <summary>
/// 매니저 스카우트
/// </summary>
public enum eTRIGGERSTEP_MANAGER
{
    //--------------매니저-------------
    /* Tutorial 트리거 매니저의 스카우트 Step 1
     *	- 1 구단주 윙크
     *	- 2 트리거 발생 / 안내 1
     *	- 3 트리거 발생 / 안내 2
     *	- 4 매니저 뽑기 2차
     *	- 5 존 경기 진출 1
     *	- 6 매니저 스카우트 결과 1
     *	- 7 매니저 스카우트 결과 2
     *	- 8 매니저 스카우트 결과 3
     *	- 9 MAX
    */
    NOTHING = 0,
    /// <summary>
    /// Steps 1 to 8 match their values. TR_MANAGER_MAX = 9 marks the end.
    /// </summary>
    TR_MANAGER_1 = 1,
    TR_MANAGER_2 = 2,
    TR_MANAGER_3 = 3,
    TR_MANAGER_4 = 4,
    TR_MANAGER_5 = 5,
    TR_MANAGER_6 = 6,
    TR_MANAGER_7 = 7,
    TR_MANAGER_8 = 8,
    TR_MANAGER_MAX = 9,
}
#endregion
#region Scout
/// <summary>
/// 선수 스카우트
/// </summary>
public enum eTRIGGERSTEP_SCOUT
{
    //------------스카우트---------------
    /* Tutorial 트리거 스카우트의 스카우트 Step 1
     *	- 1 스카우트 1-1
     *	- 2 스카우트 1-2
     *	- 3 스카우트 2
     *	- 4 스카우트 3
     *	- 5 스카우트 결과 1
     *	- 6 스카우트 결과 2
     *	- 7 팀 셋팅 1
     *	- 8 게임 룰
     *	- 8-1 게임 룰
     *	- 9 매치 준비 1
     *	- 10 매치 준비 2
     *	- 11 팀 셋팅 2
     *	- 12 3D 매치 팝업 1
     *	- 13 3D 매치 팝업 2
     *	- 14 MAX
    */
    NOTHING = 0,
    /// <summary>
    /// Names and values match only through TR_SCOUT_8 = 8.
    /// </summary>
    TR_SCOUT_1 = 1,
    TR_SCOUT_2 = 2,
    TR_SCOUT_3 = 3,
    TR_SCOUT_4 = 4,
    TR_SCOUT_5 = 5,
    TR_SCOUT_6 = 6,
    TR_SCOUT_7 = 7,
    TR_SCOUT_8 = 8,
    /// <summary>
    /// TR_SCOUT_8_1 takes value 9, so every later name is one below its value. For example,
    /// TR_SCOUT_9 = 10 and TR_SCOUT_12 = 13.
    /// </summary>
    TR_SCOUT_8_1 = 9,
    TR_SCOUT_9 = 10,
    TR_SCOUT_10 = 11,
    TR_SCOUT_11 = 12,
    TR_SCOUT_12 = 13,
    /// <summary>
    /// MAX = 14 is one past the last step, TR_SCOUT_12 = 13.
    /// </summary>
    TR_SCOUT_MAX = 14,
}
#endregion
#region Stone
/// <summary>
/// 스톤
/// </summary>
public enum eTRIGGERSTEP_STONE
{
    //-------------스톤---------------------
    /* Tutorial 트리거 스톤의 스톤 Step 1
	 *	- 1 스톤 1
	 *	- 2 스카우트 화면 열림
	 *	- 3 카드 뽑기 1
	 *	- 4 카드 뽑기 2
	 *	- 5 카드 슬롯 팝업 열림
	 *	- 6 카드 슬롯에 세팅 1
	 *	- 7 카드 슬롯에 세팅 2
	 *	- 8 스톤 스카우트 1
	 *	- 9 스톤 스카우트 2
	 *	- 10 스톤 스카우트 3
	 *	- 11 트리거 종료 
     *	- 13 스톤 스카우트 1
     *	- 14 스톤 스카우트 2
    */
    NOTHING = 0,
    /// <summary>
    /// Values run 1 to 14 with no gaps. The list above skips 12, but TR_STONE_12 still exists.
    /// </summary>
    TR_STONE_1 = 1,
    TR_STONE_2 = 2,
    TR_STONE_3 = 3,
    TR_STONE_4 = 4,
    TR_STONE_5 = 5,
    TR_STONE_6 = 6,
    TR_STONE_7 = 7,
    TR_STONE_8 = 8,
    TR_STONE_9 = 9,
    TR_STONE_10 = 10,
    TR_STONE_11 = 11,
    TR_STONE_12 = 12,
    TR_STONE_13 = 13,
    TR_STONE_14 = 14,
    /// <summary>
    /// TR_STONE_MAX = 15 is one past TR_STONE_14.
    /// </summary>
    TR_STONE_MAX = 15,
}
#endregion
