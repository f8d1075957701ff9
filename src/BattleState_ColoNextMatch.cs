using UnityEngine;

/// <summary>
/// Next colosseum match from the clear popup. The colosseum info has already arrived
/// (ColosseumNextMatch), so this only takes the new match and starts it the way a colosseum replay
/// does.
/// </summary>
public class BattleState_ColoNextMatch : BattleState_PlayAgainColosseum
{
	protected override void Awake()
	{
		BackGroundPanelManager.Instance.LoadBackgroundTexture();

		CMatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.Match) as CMatch;
		Singleton<BattleInfo>.Instance.BattleMatch = CMatchData;

		SetPlayAgainColosseum();
	}
}
