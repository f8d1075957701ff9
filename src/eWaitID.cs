public enum eWaitID
{
    /// <summary>
    /// NONE = 0 is the idle state, and the other members take 1 to 6 by position.
    /// </summary>
    NONE = 0,
    PURCHASE,               // 결제 완료 - InventoryManager.cs
    SELECT_BILLINGTARGET,   // 결제모듈(Android-[드림 + Kakao]) : 서버에서 가져온 결제 타겟 선택하기
    INIT_INAPPPURCHASE,     // 인앱 결제 모듈 초기화
    C2S_MERCURY,            // 서버 SystemInfo 초기화
    CONNECT,                // 서버 연결
    FACEBOOK_INVITE_DIALOG, // 페이스북 초대
}
