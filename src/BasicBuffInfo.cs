using System;

/// <summary>
/// Pairs a buff definition with the time the buff ends.
/// </summary>
public class BasicBuffInfo
{
	public BasicBuffInfo() { }

	/// <summary>
	/// 기본적으로 제공하는 버프 정보
	/// </summary>
	public BasicBuff BuffInfo { get; set; }

	/// <summary>
	/// 버프가 종료되는 시간
	/// </summary>
	public DateTime EndTime { get; set; }
}
