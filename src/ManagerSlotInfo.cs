using System;

public static class eManagerTypeExt
{
	/// <summary>
	/// Maps MAIN to SUB and every other type to MAIN.
	/// </summary>
	public static eManagerType Reverse(this eManagerType type)
	{
		return type == eManagerType.MAIN ? eManagerType.SUB : eManagerType.MAIN;
	}
}

// 운영권 슬롯 (id)
// 슬롯 포지션 (eChPosition.Coach_Card, eChPosition.Manager_Card)
// 슬롯 충전 타입 (eManagerType.Money, eManagerType.KickPoint)
// 값 (InvenCard.Handle)
// 시간 (remainSec)
//  * 시간이 설정이 안되어 있지 않은 상태면 첫 슬롯 선택이거나 원래 정보가 없는 슬롯.
public class ManagerSlotInfo
{
	public ManagerSlotInfo(eChPosition pos, eManagerType type, InvenCard card = null, double? remainSec = null)
	{
		this.SlotPos = pos;
		this.ManagerType = type;
		this.SlotCard = card;
		// This must follow the SlotCard assignment, because ResetTime sets the time only when a
		// card is present.
		this.ResetTime(remainSec);
	}

	private eChPosition m_SlotPos;
	public eChPosition SlotPos
	{
		get { return m_SlotPos; }
		// Non-manager positions are stored as NONE.
		private set {m_SlotPos = value.IsManager() ? value : eChPosition.NONE; }
	}

	public eManagerType ManagerType { get; set; }
	
	public InvenCard SlotCard { get; set; }
	
	public DateTime ChargeCompleteTime { get; set; }

	/// <summary>
	/// With no card the time is left unchanged. A null remainSec means the charge completes now.
	/// </summary>
	public void ResetTime(double? remainSec = null)
	{
		if (this.SlotCard != null)
		{
			this.ChargeCompleteTime = DateTime.Now;
			if (remainSec != null)
			{
				this.ChargeCompleteTime = this.ChargeCompleteTime.AddSeconds(remainSec.Value);
			}
		}
	}
	
	public void ReloadFromInven()
	{
		// Re-fetches by handle, so a card no longer in the inventory leaves SlotCard null.
		this.SlotCard = Inventory.Instance.GetCard(SlotCard.GetHandleSafe());
	}
}
