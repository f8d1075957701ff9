/// <summary>
/// 거래소 선택카드의 상태
/// </summary>
public enum eTransferMarketHoldState
{
	// 거래소에 등록 가능한 카드
	HOLDABLE = 0,	// Normal Color
	// 거래소에 등록되어있는 카드
	HOLDING,		// Green Color
	// 선택한 카드 없음
	EMPTY,			// Blue Color
}
