/*
 * Holds the player's all-star room id, join count and end time. The server's remaining seconds are
 * turned into a local end time when the data arrives. An SID above 0 means a room exists, and
 * Clear resets all three.
 */
using System;


public class MyAllStarRoomInfo
{
	public long SID { get; set; }
	public int JoinCnt { get; set; }
	public DateTime EndTime;


	public void FromServerData(SC_MyAllStar msg)
	{
		this.SID = msg.room_sid;
		this.JoinCnt = msg.my_room_join_cnt;
		this.EndTime = DateTime.Now.AddSeconds(msg.remain_time);
	}

	public void FromServerData(BasicAllStarRoomInfo roomInfo)
	{
		this.SID = roomInfo.room_sid;
		this.JoinCnt = roomInfo.join_count;
		this.EndTime = DateTime.Now.AddSeconds(roomInfo.expire_remain_time);
	}

	public bool IsExist
	{
		get
		{
			return this.SID > 0;
		}
	}

	public void Clear()
	{
		this.SID = 0;
		this.JoinCnt = 0;
		this.EndTime = new DateTime();
	}	
}
