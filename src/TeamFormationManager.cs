/*
 * Keeps one TeamFormation per team slot numbered 1 to 5 and creates each one the first time it is
 * looked up. It also tracks the current slot, saved in PlayerPrefs, and the main slot.
 * GetFormation is the single gate: an index outside 1..5 returns null, and any other index gets or
 * creates its entry. Save sends modified formations to the server only while the network manager
 * is activated. The remaining helpers build placeholder cards, apply position bonuses and add up
 * card capacity.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamFormationManager : Singleton<TeamFormationManager> {
	public const string c_strSavePlayTeamIndex = "PlayTeamIdx";

	private Dictionary<sbyte, TeamFormation> m_FormationList = new Dictionary<sbyte, TeamFormation>();
	public Dictionary<sbyte, TeamFormation> FormationList {get{return m_FormationList;}}

	/// <summary>
	/// Starts at 1. LoadCurTeamIdx replaces it with the stored value, and the setter writes every
	/// assignment back to PlayerPrefs.
	/// </summary>
	private sbyte m_CurTeamIdx = 1;
	public TeamFormation CurTeamFormation	{ get { return GetFormation(CurTeamIdx); } }
	public sbyte CurTeamIdx { get { return m_CurTeamIdx; } set {
			m_CurTeamIdx = value;
			PlayerPrefs.SetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSavePlayTeamIndex), value);
		} }

	public TeamFormation MainTeamFormation {get{ return GetFormation(MainTeamIdx); }}
	public sbyte MainTeamIdx { get; set; }
	
	private TeamFormationManager()
	{
	}

	public void LoadCurTeamIdx()
	{
		 // Writes the backing field directly, so loading does not save again. A missing key gives
		 // 1, and stored values are clamped, so 9 becomes 5 and 0 becomes 1.
		 m_CurTeamIdx = (sbyte)Mathf.Clamp(PlayerPrefs.GetInt(Singleton<OptionManager>.Instance.GetPlayerPrefsKey(c_strSavePlayTeamIndex), 1), 1, 5);
	}

	public void ReloadFromInven()
	{
		foreach (TeamFormation player_team in FormationList.Values)
		{
			player_team.ReloadFromInven();
		}
	}
		
	public TeamFormation GetFormation(int teamIdx)
	{
		// Only slots 1 to 5 are valid; any other index returns null and creates nothing.
		if (teamIdx <= 0 || teamIdx > 5)
		{
			return null;
		}
		TeamFormation teamFormation = null;
		// A missing slot is created on demand, so a valid index never returns null and callers can
		// chain calls on the result.
		if (!FormationList.TryGetValue((sbyte)teamIdx, out teamFormation)) {
			teamFormation = new TeamFormation();
			teamFormation.TeamIdx = (sbyte)teamIdx;
			FormationList.Add((sbyte)teamIdx, teamFormation);
		}

		return teamFormation;
	}

	public bool HasCardAtAnyFormation(InvenCard card)
	{
		int maxteamcount = 5;
		// Calling HasCard on the result directly is fine because every index in 1..5 gets a
		// formation from GetFormation.
		for (int team_idx = 1; team_idx <= maxteamcount; ++team_idx)
		{
			if (GetFormation(team_idx).HasCard(card))
			{
				return true; 
			}
		}
		
		return false;
	}

	public void Save(HashSet<int> modifiedIdxs)
	{
		// send to server
		if (NetworkManager.Instance.IsActivated)
		{
		    foreach (int teamIdx in modifiedIdxs)
		    {
		        var teamFormation = GetFormation(teamIdx);
		        if (teamFormation != null)
		        {
					CS_UpdateTeam sfsObject = new CS_UpdateTeam();
					teamFormation.ToServerData(out sfsObject.updated_team);
					sfsObject.ability = teamFormation.CalcTeamCapacityExceptManager();
					NetworkManager.Instance.ReqSendMsg(sfsObject, false);

		            // Slot 5 also copies its support handle to the PVP manager's support card.
		            if (teamIdx == 5)
		            {
		                Singleton<PVPManager>.Instance.SupportCardID = teamFormation.PVPSupportHandle;
		            }
		        }
		    }
		}
	}
	
	public InvenCard CreateExceptitonExtra(eChPosition pos, ushort level, eChElement element)
	{
		int charID = InvenCard.GetIDByPosition(pos, element);
		// A placeholder card where only the character id and level are set; every other argument
		// is zero, null or false.
		InvenCard extraInvenCard = new InvenCard (
			0L, charID, level,
			0, 0, 
			0, 0, 
			0, 0, 
			0, (byte[])null, (long[])null, 
			0, 0,
			0, 0, 0L, false);

		return extraInvenCard;
	}

	public void SetPositionBonus(InvenCard _InvenCard, eChPosition pos, int index)
	{
		_InvenCard.CheckPositionBonus(pos, index);
		// Stats are recalculated after the bonus check so that they include it.
		_InvenCard.CalcGameStats();
	}
	
	public int GetTeamCapacity(List<InvenCard>[] InvenCardList)
	{
		int TeamCapacity = 0;

		for (int i = 0; i < InvenCardList.Length; i++)
		{
			for (int j = 0; j < InvenCardList[i].Count; ++j)
			{
				var __invenCard = InvenCardList[i][j];
				var __character = DBManager.Instance.GetCharacter(__invenCard.CharInfo.Ch_Number);
				// A card adds nothing when its character is not in the database or counts as an
				// extra card.
				if (__character != null && !InvenCard.IsExtraCardID(__character.Ch_ID, __character.Ch_Position, __character.Ch_Element))
				{
					TeamCapacity += UIUtil.GetCardCapacity(__invenCard);
				}
			}
		}

		return TeamCapacity;
	}
}
