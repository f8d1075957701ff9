/// <summary>
/// TransferMarket에서 Card인지 SpiritStone인지 구분한다.
/// </summary>
public enum eTransType
{
	// 거래소에 카드타입입니다.
	CARD = 0,
	// 거래소에 스톤수집 타입입니다.
	SPIRIT_STONE,
}
