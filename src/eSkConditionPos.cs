public enum eSkConditionPos // SN_skill 테이블의 Condition
{
	ALL,			// 전체
	FW,
	MF,
	DF,
	GK,
	SP,				// TS_48 슛터
	TR,				// TS_47 드리벨러
	CT,
}
