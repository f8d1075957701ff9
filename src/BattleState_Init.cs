using UnityEngine;

/// <summary>
/// Entered while the background zooms in, once the match is built. It shows the top bar, which
/// Initialize hid during the build (its command panels carry the intro's kick-off), raises the
/// kick-off curtain (BattleState_Start lowers it after the kick-off) and hands over to the intro,
/// whose kick-off starts when the background tween ends.
/// </summary>
public class BattleState_Init : BattleState
{
	void Awake()
	{
		Debug.Log("BattleState_Init");
	}

	void Start()
	{
		BackBarPanelManager.Instance.m_BackPanel.gameObject.SetActive(true);
		BackBarPanelManager.Instance.EnableKickOff(true, null);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_INTRO);
	}
}
