using System;

public enum eSkType // SN_skill 테이블의 Type
{
	/// <summary>
	/// Starts at 1, so 0 is not a named skill type here. The rest run up to system = 8.
	/// </summary>
	active = 1,		// 액티브
	passive,		// 패시브
	ace,			// 에이스
	item,			// 아이템
	weather,		// 날씨
	job,			// TS_37 스타
	love,			// TS_50 인연
	system			// SN_system_skill 
}
