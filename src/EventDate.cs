using System;


/// <summary>
/// Pairs event data with the overall start and end of the event.
/// </summary>
public class EventDate
{
	public EventDate() { }

	/// <summary>
	/// Event 정보
	/// </summary>
	public BasicEventDate EventDateInfo { get; set; }

	/// <summary>
	/// 총 이벤트 시작 시간
	/// </summary>
	public DateTime StartTime { get; set; }

	/// <summary>
	/// 총 이벤트 종료 시간
	/// </summary>
	public DateTime EndTime { get; set; }
}
