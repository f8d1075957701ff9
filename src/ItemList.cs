using System;

/// <summary>
/// One store product, filled from six tab-separated fields in the order declared here.
/// </summary>
public class ItemList
{
	public string productID;         // 상품 id, 구글 및 애플 마켓 상에 등록되어 있는 리스트, 미리 정의한 프로덕트아이디 배열   
	public string formattedString;   // 통화 기호, 369.00원, $4.99, MYR2.00 와 같은 형식
    public string localizedTitle;    // 언어/지역에 맞춘 타이틀
    public string localizedDescription;  // 언어/지역에 맞춘 상품에 대한 설명
    public string currencyCode;      // 애플은 NSLocale 타입의 국가 코드, 구글은 ISO-4217 코드
    public Int64 amountMicros;       // 100만분의 1 단위로 나타낸 가격 (amount_micros / 1,000,000 = amount), 애플은 사용되지 않음
}
