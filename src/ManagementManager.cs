/*
 * Keeps one main and one sub manager slot for each position that passes IsManager, all created
 * once in the constructor and then changed in place. Server data fills the slots through
 * FromServerData, SetSlot and UpdateSlot, and ToServerData writes them back out as a handle array
 * in the same layout. GetFullCards collects the slotted cards, and both the heroine lookup and
 * IsValidInsertManager read from it. The remaining queries count slots whose charge has finished,
 * check whether a card is slotted, and add up manager skill effects by position or across SP, TR
 * and CT.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ManagementManager : Singleton<ManagementManager>
{
	/// <summary>
	/// Both dictionaries get the same keys in the constructor, so their Counts are equal;
	/// ToServerData depends on that for its array layout.
	/// </summary>
	Dictionary<eChPosition, ManagerSlotInfo> m_MainMangerSlotList = new Dictionary<eChPosition, ManagerSlotInfo>();
	Dictionary<eChPosition, ManagerSlotInfo> m_SubMangerSlotList = new Dictionary<eChPosition, ManagerSlotInfo>();
	
	private ManagementManager()
	{
		// Enum.GetValues returns the values sorted by value, and ToServerData walks them in the
		// same order.
		Array values = Enum.GetValues(typeof(eChPosition));
		foreach( eChPosition pos in values )
		{
			if( !pos.IsManager() )
				continue;
			
			m_MainMangerSlotList.Add(pos, new ManagerSlotInfo(pos, eManagerType.MAIN));
			m_SubMangerSlotList.Add(pos, new ManagerSlotInfo(pos, eManagerType.SUB));
		}
	}

	public Selena MainHeroinBodySelenaInfo { get; set; }
	
	/// <summary>
	/// Reloads every main slot and then every sub slot; each ManagerSlotInfo decides what it
	/// reloads.
	/// </summary>
	public void ReloadFromInven()
	{
		foreach(ManagerSlotInfo info in m_MainMangerSlotList.Values)
		{
			info.ReloadFromInven();
		}
		
		foreach(ManagerSlotInfo info in m_SubMangerSlotList.Values)
		{
			info.ReloadFromInven();
		}
	}

	/// <summary>
	/// The default-card check is only a fallback. A heroine found among the slotted cards overrides
	/// it, so with DefaultCard 2 and a slotted Selena of Sn_Type 1 the result is false.
	/// </summary>
	public bool IsHeroineEve()
	{
		// 히로인 복장상 이브타입 체크, 혹시 모를 상황에 대비
		bool bEveType = PlayerAssetManager.Instance.AssetInfo.DefaultCard == 2;

		Selena selenaInfo = Singleton<ManagementManager>.Instance.GetMainHeroineSelenaInfo();
		if(selenaInfo != null)
		{
 			bEveType = (selenaInfo.Sn_Type == 2);
		}
		
		return bEveType;
	}
	
	/// <summary>
	/// Checks every slotted card (main cards first) against every Selena and keeps the last match,
	/// until a match whose Sn_Type equals DefaultCard is found; later matches are then skipped.
	/// Example with DefaultCard 2: card A matches type 1, then card B matches type 2, and B is
	/// kept. Returns null when no slotted card's Ch_ID equals any Sn_id.
	/// </summary>
	public Selena GetMainHeroineSelenaInfo()
	{
		List<InvenCard> fullCardList = GetFullCards();
		List<Selena> sList = DBManager.Instance.GetSelenaList();
		Selena curSelena = null;

		foreach( InvenCard cInfo in fullCardList )
		{
			foreach( Selena selena in sList )
			{
				if( curSelena != null
					&& curSelena.Sn_Type == PlayerAssetManager.Instance.AssetInfo.DefaultCard )
				{
					continue;
				}

				if( cInfo.CharInfo.Ch_ID == selena.Sn_id )
				{
					curSelena = selena;
				}
			}
		}
		return curSelena;
	}

	/// <summary>
	/// Returns the first entry with Sn_id 0 from the Selena list for the player's DefaultCard, or
	/// null if there is none.
	/// </summary>
	public Selena GetMainBaseHeroineSelenaInfo()
	{
		List<Selena> sList = DBManager.Instance.GetSelenaList(PlayerAssetManager.Instance.AssetInfo.DefaultCard);

		foreach( Selena selena in sList )
		{
			if (selena.Sn_id == 0)
			{
				return selena;
			}
		}
		return null;
	}

	/// <summary>
	/// Works like GetMainBaseHeroineSelenaInfo but always reads the list for argument 1, whatever
	/// the player's DefaultCard is.
	/// </summary>
	public Selena GetInitMainBaseHeroineSelenaInfo()
	{
		List<Selena> sList = DBManager.Instance.GetSelenaList(1);

		foreach (Selena selena in sList)
		{
			if (selena.Sn_id == 0)
			{
				return selena;
			}
		}
		return null;
	}

	/// <summary>
	/// Groups the positions of the slotted Selena-backed cards by Sn_Type, at index Sn_Type-1, so
	/// Sn_Type must be 1 or 2 or the indexing throws. It then removes the card being replaced and
	/// adds the new one. Example: a type-1 card sits at SP, and a new type-1 card at TR gives [SP,
	/// TR], which is rejected; replacing the SP card leaves [TR], which is accepted.
	/// </summary>
	public bool IsValidInsertManager(InvenCard SelectCardInfo, InvenCard CurSelMnCard)
	{
		List<eChPosition> [] PosList = {new List<eChPosition>(), new List<eChPosition>()};
		List<InvenCard> fullCardList = GetFullCards();
		foreach( InvenCard cInfo in fullCardList )
		{
			Selena SelectSelenaInfo = DBManager.Instance.GetSelenaInfo(cInfo.CharInfo.Ch_ID);

			if(SelectSelenaInfo != null)
				PosList[SelectSelenaInfo.Sn_Type-1].Add(cInfo.CharInfo.Ch_Position);
		}
		
		// A null CurSelMnCard means an empty slot is being filled, so nothing is removed.
		if(CurSelMnCard != null)
		{ //바꾸는 매니저
			Selena CurSelenaInfo = DBManager.Instance.GetSelenaInfo(CurSelMnCard.CharInfo.Ch_ID);
			
			if(CurSelenaInfo != null)
			{
				eChPosition ePosition = CurSelMnCard.CharInfo.Ch_Position;
				PosList[CurSelenaInfo.Sn_Type-1].Remove(ePosition);
			}
		}
		
		{ //새로운 매니저 
			Selena SelectSelenaInfo = DBManager.Instance.GetSelenaInfo(SelectCardInfo.CharInfo.Ch_ID);
			
			if(SelectSelenaInfo != null)
			{
				eChPosition ePosition = SelectCardInfo.CharInfo.Ch_Position;
				if(PosList[SelectSelenaInfo.Sn_Type-1].Contains(ePosition))
					return false;
				
				PosList[SelectSelenaInfo.Sn_Type-1].Add(ePosition);
			}
		}
		
		// Every group is checked, so a clash that already existed also returns false even if the
		// new card is not part of it.
		for(int i = 0; i < PosList.Length; ++i)
		{
			if(PosList[i].Count > 1)
				return false;
		}
		
		return true;
	}
	
	// 일정슬롯을 제외한 모든 슬롯정보를 리턴.
	// 데이터 생성을 최소화 하기 위해 그때그때 호출하여 사용할 수 있도록 함.
	public List<InvenCard> GetFullCards(eChPosition? exPos = null, eManagerType? exType = null)
	{
		// The exclusion only applies when both exPos and exType are given. A new list is built on
		// every call, with main cards first and then sub cards.
		List<InvenCard> cardInfoList = new List<InvenCard>();
		foreach (ManagerSlotInfo info in m_MainMangerSlotList.Values)
		{
			if (exType == info.ManagerType && exType != null
				&& info.SlotPos == exPos && exPos != null)
				continue;

			if (info.SlotCard != null)
			{
				cardInfoList.Add(info.SlotCard);
			}
		}

		foreach (ManagerSlotInfo info in m_SubMangerSlotList.Values)
		{
			if (exType == info.ManagerType && exType != null
				&& info.SlotPos == exPos && exPos != null)
				continue;

			if (info.SlotCard != null)
			{
				cardInfoList.Add(info.SlotCard);
			}
		}
		return cardInfoList;
	}
	
	public int GetChargeCompletedManagerCnt()
	{
		int nChargeComplCnt = 0;
		// Uses local DateTime.Now, the same clock ManagerSlotBehaviour uses to show the remaining
		// time. Empty slots are never counted, even when their time has passed.
		DateTime curTime = DateTime.Now;
		
		foreach(KeyValuePair<eChPosition,ManagerSlotInfo> kvp in m_MainMangerSlotList)
		{
			if(kvp.Value.SlotCard != null && (curTime >= kvp.Value.ChargeCompleteTime))
				++nChargeComplCnt;
		}
		
		foreach(KeyValuePair<eChPosition,ManagerSlotInfo> kvp in m_SubMangerSlotList)
		{
			if(kvp.Value.SlotCard != null && (curTime >= kvp.Value.ChargeCompleteTime))
				++nChargeComplCnt;
		}

		return nChargeComplCnt;
	}

	/// <summary>
	/// Compares by reference, so only the exact InvenCard instance counts. Cards whose position is
	/// not a manager position return false without scanning the slots.
	/// </summary>
	public bool IsCardUsing( InvenCard card )
	{
		if( card == null
			|| !card.CharInfo.Ch_Position.IsManager() )
		{
			return false;
		}

		foreach( ManagerSlotInfo info in m_MainMangerSlotList.Values )
		{
			if( info.SlotCard == card )
			{
				return true;
			}
		}

		foreach( ManagerSlotInfo info in m_SubMangerSlotList.Values )
		{
			if( info.SlotCard == card )
			{
				return true;
			}
		}
		
		return false;
	}
	
	public ManagerSlotInfo GetSlot(eChPosition pos, eManagerType type)
	{
		// Any type other than MAIN reads the sub dictionary. A position that is not a manager
		// position gets null.
		Dictionary<eChPosition, ManagerSlotInfo> list = 
			type == eManagerType.MAIN ? m_MainMangerSlotList : m_SubMangerSlotList;

		ManagerSlotInfo outInfo = null;
		return list.TryGetValue( pos, out outInfo ) ? outInfo : null;
	}
	
	/// <summary>
	/// A null cardHandle keeps the current card but the timer is still reset. A position with no
	/// slot is ignored silently.
	/// </summary>
	public void SetSlot(eChPosition pos, eManagerType type, long? cardHandle = null
		, double? remainSec = null)
	{
		ManagerSlotInfo slot = GetSlot( pos, type );
		if( slot != null )
		{
			if( cardHandle != null )
			{
				slot.SlotCard = Inventory.Instance.GetCard(cardHandle.Value);
			}
			slot.ResetTime(remainSec);
		}
	}
	
	/// <summary>
	/// Only updates a slot that already holds this exact card at the card's own position, checking
	/// main first and then sub; in every other case it does nothing.
	/// </summary>
	public void UpdateSlot(long cardHandle, double remainSec)
	{
		InvenCard card = Inventory.Instance.GetCard(cardHandle);
		if(card != null)
		{
			eManagerType type = eManagerType.MAIN;
			ManagerSlotInfo slot = GetSlot(card.CharInfo.Ch_Position, type);
			if( slot == null || slot.SlotCard != card )
			{
				type = eManagerType.SUB;
				slot = GetSlot(card.CharInfo.Ch_Position, type);
				if( slot == null || slot.SlotCard != card )
					return;
			}
			SetSlot(card.CharInfo.Ch_Position, type, cardHandle, remainSec);
		}
	}

	/// <summary>
	/// Expects main entries in the first half and sub entries in the second, each ordered by
	/// position starting at SP. Example: 6 entries give SP, TR and CT, with main from 0..2 and
	/// sub from 3..5. With an odd length the last entry is ignored.
	/// </summary>
	public void FromServerData(ref Manager[] managerList)
	{
		int listSlotCount = (managerList.Length) / 2;
		for(int i = 0; i < listSlotCount; ++i)
		{
			// pos is an offset from SP, so the entries line up only when the manager positions are
			// consecutive enum values starting at SP. A computed position with no slot is skipped
			// inside SetSlot.
			eChPosition pos = (eChPosition)(eChPosition.SP + i);
			SetSlot(pos, eManagerType.MAIN, managerList[i].manager_card_handle, managerList[i].remain_cooltime);
			SetSlot(pos, eManagerType.SUB, managerList[i + listSlotCount].manager_card_handle, managerList[i + listSlotCount].remain_cooltime);
		}
	}
	
	/// <summary>
	/// Main handles fill [0, n) and sub handles fill [n, 2n), in enum order. Example: with 3
	/// manager positions the sub handle of the second position lands at index 4. FromServerData
	/// reads this layout back.
	/// </summary>
	public void ToServerData(out long[] outManagerHandleList)
	{
		outManagerHandleList = new long[m_MainMangerSlotList.Count + m_SubMangerSlotList.Count];
		
		int idx = 0;
		
		Array pValues = Enum.GetValues(typeof(eChPosition));
		foreach( eChPosition pos in pValues )
		{
			if( !pos.IsManager() )
				continue;
			
			ManagerSlotInfo info = GetSlot(pos, eManagerType.MAIN);
			outManagerHandleList[idx] = info.SlotCard.GetHandleSafe();
			info = GetSlot(pos, eManagerType.SUB);
			outManagerHandleList[idx+m_MainMangerSlotList.Count] = info.SlotCard.GetHandleSafe();
			idx++;
		}
	}
	
	/// <summary>
	/// Adds up, over the main and sub slot at pos, every effect entry in the card's
	/// Skill_Talant_ID1 skill whose Sk_Effect matches effType. Each entry uses the card's Lv and
	/// ManagerPassiveSkLv and is cut to int before it is added, so entries of 3.7 and 2.2 give 5.
	/// </summary>
	public int GetValueByManager(eChPosition pos, eSKEFFECT effType )
	{
		int val = 0;
		
		ManagerSlotInfo[] list = new ManagerSlotInfo[2] {GetSlot(pos, eManagerType.MAIN), GetSlot(pos, eManagerType.SUB)};
		foreach(ManagerSlotInfo info in list)
		{
			if( info != null && info.SlotCard != null)
			{
				Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(info.SlotCard.CharInfo.Skill_Talant_ID1);
				
				if(skillInfo != null)
				{
					for(int i = 0; i < skillInfo.SkEffectInfoList.Length; ++i)
					{
						if( skillInfo.SkEffectInfoList[i].Sk_Effect == (int) effType )
						{
							val += (int) NumValCalculator.CalcSkillEffectValue(skillInfo, i, info.SlotCard.Lv, info.SlotCard.ManagerPassiveSkLv);
						}
					}
				}
			}
		}
		
		return val;
	}
	
	/// <summary>
	/// Adds only the SP, TR and CT positions.
	/// </summary>
	public int GetValueByAllManagers( eSKEFFECT effType )
	{
		int val = 0;
		val += this.GetValueByManager(eChPosition.SP, effType);
		val += this.GetValueByManager(eChPosition.TR, effType);
		val += this.GetValueByManager(eChPosition.CT, effType);

		return val;
	}

	public int GetIncPowByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllPow);
	}
	
	public int GetIncTecByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllTec);
	}
	
	public int GetIncPhyByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllPhy);
	}
	
	public int GetIncSpdByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_IncAllSpd);
	}
	
	public int GetAddBattleTimeByManager()
	{
		return GetValueByAllManagers(eSKEFFECT.SK_Eff_AddBattleTime);
	}

	/// <summary>
	/// The kick-off lose effects are subtracted from the win effects, so the result can be
	/// negative.
	/// </summary>
	public int GetRateKickOff()
	{
		int val = 0;
		val += this.GetValueByAllManagers(eSKEFFECT.SK_Eff_IncRateKickOffWin);
		val -= this.GetValueByAllManagers(eSKEFFECT.SK_Eff_IncRateKickOffLose);
		return val;
	}
	
	/// <summary>
	/// Club-chapter cards get 0. The player's own cards, and cards flagged IsApplyStatByOutside,
	/// use the local managers; rival cards use the PVP target's managers; any other card gets 0.
	/// CardInfo must not be null.
	/// </summary>
	public int GetIncValueByManager( InvenCard CardInfo, eSKEFFECT eEffect )
	{
		if (CardInfo.UsingChapter == eCHAPTER.CLUB)
			return 0;

		if(Inventory.Instance.HasCard(CardInfo.Handle) || CardInfo.IsApplyStatByOutside)
		{
			return GetValueByAllManagers(eEffect);
		}
		else if(CardInfo.CardOwner == eINVENCARD_OWN.RIVAL)
		{
			return PVPManager.Instance.GetValuePVPTargetByAllManager(eEffect);
		}

		return 0;
	}
}
