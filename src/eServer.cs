public enum eServer
{
	// 순서 바꾸지 마세요.
    live_ko, //실 서버
    /// <summary>
    /// The Korean comment asks that this order not change. Each member's number comes from its
    /// position, counting up from live_ko = 0.
    /// </summary>
    live_global, //실 서버
    dev_ko, // 개발서버
    dev_global, // 개발서버
	review,		//리뷰서버
	custom_1, // 암호화 없는 서버
	qa_ko, // QA 테스트용 서버(서버 변경 테스트 진행 or 긴급패치 필요시 사용)
	qa_global, // QA 테스트용 서버(서버 변경 테스트 진행 or 긴급패치 필요시 사용)
	cn_renbeza,	// 중국서버
    live_ja, // 일본 실 서버
    dev_ja, // 일본 개발서버
    qa_ja, // 일본 QA 테스트용 서버
}
