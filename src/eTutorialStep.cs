public enum eTutorialStep
{
	/// <summary>
	/// Every step after NOTHING takes its number from its position. Inserting a step shifts all the
	/// steps after it.
	/// </summary>
	NOTHING = 0,
	/// <summary>
	/// CHARACTER_SEL is 1, and steps advance in declaration order.
	/// </summary>
	STEP_CHARACTER_SEL,				// 캐릭터 선택		
	STEP_STORYEVENT_10000,			// 스토리 이벤트 - TR_Start 
	STEP_EVENTMATCH1,				// 이벤트 매치1
	STEP_EVENTMATCH1_1,				// 이벤트 매치1-1
	STEP_EVENTMATCH2,				// 이벤트 매치2
	STEP_EVENTMATCH2_1,				// 이벤트 매치2-1
	STEP_EVENTMATCH2_2,				// 이벤트 매치2-2
	STEP_EVENTMATCH3,				// 이벤트 매치3
	STEP_EVENTMATCH3_1,				// 이벤트 매치3-1
	STEP_EVENTMATCH4,				// 이벤트 매치4
	STEP_EVENTMATCH4_1,				// 이벤트 매치4-1
	STEP_EVENTMATCH4_2,				// 이벤트 매치4-2
	STEP_EVENTMATCH5,				// 이벤트 매치5
	STEP_EVENTMATCH5_1,				// 이벤트 매치5-1
	STEP_EVENTMATCH5_2,				// 이벤트 매치5-2
	STEP_EVENTMATCH5_3,				// 이벤트 매치5-3
	STEP_EVENTMATCH6,				// 이벤트 매치6
	STEP_EVENTMATCH6_1,				// 이벤트 매치6-1
	STEP_EVENTMATCH6_2,				// 이벤트 매치6-2
	STEP_EVENTMATCH6_3,				// 이벤트 매치6-3
	STEP_EVENTMATCH6_4,				// 이벤트 매치6-4
	STEP_EVENTMATCH6_5,				// 이벤트 매치6-5
	STEP_EVENTMATCH6_6,				// 이벤트 매치6-6
	STEP_EVENTMATCH6_7,				// 이벤트 매치6-7
	STEP_EVENTMATCH6_8,				// 이벤트 매치6-8
	STEP_EVENTMATCH7,				// 이벤트 매치7
	STEP_STORYEVENT_10101,			// 스토리 이벤트 - TR_Chain1
	STEP_FORMAION1,					// 포메이션1
	STEP_FORMAION2,					// 포메이션2
	STEP_FORMAION3,					// 포메이션3
	STEP_FORMAION4,					// 포메이션4
	STEP_FORMAION5,					// 포메이션5
	STEP_FORMAION6,					// 포메이션6
	STEP_FORMAION7,					// 포메이션7
	STEP_FORMAION8,					// 포메이션8
	STEP_FORMAION9,					// 포메이션9
	STEP_FORMAION10,				// 포메이션10
	STEP_FORMAION11,				// 포메이션11
	STEP_FORMAION12,				// 포메이션12
	STEP_FORMAION13,				// 포메이션13
	STEP_FORMAION14,				// 포메이션14
	STEP_FORMAION15,				// 포메이션15
	STEP_MATCH1,					// 3D 매치 화면 1
	STEP_MATCH2,					// 매치 2
	STEP_MATCH3,					// 매치 3
	STEP_MATCH4,					// 매치 4
	STEP_MATCH5,					// 매치 5
	STEP_MATCH6,					// 매치 6
	STEP_MATCH6_1,					// 매치 6_1
	STEP_MATCH7,					// 매치 7
	STEP_MATCH8,					// 매치 8
	STEP_MATCH9,					// 매치 9
	STEP_MATCH10,					// 매치 10
	STEP_MATCH10_1,					// 매치 10_1
	STEP_MATCH11,					// 매치 11
	STEP_MATCH11_1,					// 매치 11_1
	STEP_MATCH11_2,					// 매치 11_2
	STEP_MATCH11_3,					// 매치 11_3
	STEP_MATCH11_4,					// 매치 11_4
	STEP_MATCH11_5,					// 매치 11_5
	STEP_MATCH11_6,					// 매치 11_6
	STEP_MATCH11_7,					// 매치 11_7
	STEP_MATCH11_8,					// 매치 11_8
	STEP_MATCH11_9,					// 매치 11_9
	STEP_MATCH11_10,				// 매치 11_10
	STEP_MATCH11_11,				// 매치 11_11
	STEP_MATCH11_12,				// 매치 11_12
	/// <summary>
	/// STEP_MATCH11_14 directly follows STEP_MATCH11_12 with no gap in value, so suffixes are
	/// labels, not offsets.
	/// </summary>
	STEP_MATCH11_14,				// 매치 11_14
	STEP_MATCH11_15,				// 매치 11_15
	STEP_MATCH12,					// 매치 12
	STEP_MATCH13,					// 매치 13
	STEP_MATCH14,					// 매치 14
	STEP_MATCH14_1,					// 매치 14_1
	STEP_MATCH15,					// 매치 15
	STEP_ENCHANT1,					// 강화 1
	STEP_ENCHANT2,					// 강화 2
	STEP_ENCHANT3,					// 강화 3
	STEP_ENCHANT4,					// 강화 4
	STEP_ENCHANT5,					// 강화 5
	STEP_ENCHANT6,					// 강화 6
	STEP_ENCHANT7,					// 강화 7
	STEP_ENCHANT8,					// 강화 8
	STEP_ENCHANT9,					// 강화 9
	STEP_ENCHANT10,					// 강화 10
	STEP_ENCHANT11,					// 강화 11
	STEP_ENCHANT12,					// 강화 12
	STEP_ENCHANT13,					// 강화 13
	STEP_ENCHANT14,					// 강화 14
	STEP_ENCHANT15,					// 강화 15
	STEP_STORYEVENT_10102,			// 스토리 이벤트 - TR_Chain2
	STEP_GACHA1,					// 가차 1
	STEP_GACHA2,					// 가차 2
	STEP_GACHA3,					// 가차 3
	STEP_GACHA4,					// 가차 4
	STEP_GACHA5,					// 가차 5
	STEP_GACHA6,					// 가차 6
	STEP_GACHA7,					// 가차 7
	STEP_GACHA8,					// 가차 8
	STEP_GACHA8_1,					// 가차 8_1
	STEP_GACHA9,					// 가차 9
	STEP_GACHA10,					// 가차 10
	/// <summary>
	/// The two end steps come right before the terminal marker.
	/// </summary>
	STEP_END_TUTORIAL1,				// Tutorial 종료 1
	STEP_END_TUTORIAL2,				// Tutorial 종료 2
	/// <summary>
	/// TT_MAX_STEP ends the steps and marks the finished tutorial. New steps must go before it;
	/// the names after it are not steps.
	/// </summary>
	TT_MAX_STEP,					// Tutorial 종료
	MatchList_Normal,
	Ch5_Select_Firso_Tap,
	Ch5_Swipe_to_Return,
}
