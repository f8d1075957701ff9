/// <summary>
/// 거래소 슬롯의 상태
/// </summary>
public enum eTransferMarketSlotState
{
	/// <summary>
	/// Values are implicit. The club and event states follow AVAILABLE at 3 onward.
	/// </summary>
	LOCK = 0,		// 슬롯 오픈 안됨
	EMPTY,			// 슬롯이 비어 있으며 등록 가능
	AVAILABLE,		// 슬롯에 Card 등록됨
	
	EMPTY_CLUB,		// 클럽거래소 등록 가능 슬롯
	EMPTY_EVENT,		// 이벤트 카드 거래소 등록 가능 슬롯
	EMPTY_EVENT2,		// 이벤트 카드 거래소2 등록 가능 슬롯

 	/// <summary>
 	/// AVAILABLE_CLUB = 6 follows EMPTY_EVENT2 = 5, so the EMPTY_* and AVAILABLE_* groups are not
 	/// interleaved.
 	/// </summary>
 	AVAILABLE_CLUB,	// 클럽거래소 카드 등록됨
	AVAILABLE_EVENT,	// 이벤트 카드 거래소 카드 등록됨
	AVAILABLE_EVENT2,	// 이벤트 카드 거래소2 카드 등록됨
}
