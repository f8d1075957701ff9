/*
 * Begins a battle. Start clears both players' element selections, hides the kick-off background,
 * brings both card sets on screen, builds the action order and creates the start passive skills. A
 * coroutine then waits c_fControlStart seconds (1.5), starts every card's ATB, turns on the round
 * tick and switches to STATE_FIGHT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleState_Start : BattleState
{
	const float c_fEnterCardDelay = 0.7f;
    const float c_fControlStart = 1.5f;

	void Start()
	{
		//EnterCard 설정하고 지금꺼 풀어준다.
		Debug.Log("BattleState_Start");
		Singleton<BattleInfo>.Instance.UserPlayer.ClearSelectElementList();
		Singleton<BattleInfo>.Instance.RivalPlayer.ClearSelectElementList();

		BackBarPanelManager.Instance.HideKickOffBG();

		CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_USER);
		CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_RIVAL);

		// The action order list is built only after both card sets have entered the scene.
		CardPanelManager.Instance.SetActionOrderList();

		Singleton<BattleInfo>.Instance.UserPlayer.CreateStartPassiveSkill();
		Singleton<BattleInfo>.Instance.RivalPlayer.CreateStartPassiveSkill();

        StartCoroutine(StartPlay());        
    }

    override public IEnumerator StartPlay(BattleCard TargetCard = null)
    {
        yield return new WaitForSeconds(c_fControlStart);

        CardPanelManager.Instance.SetStartAllCardATB();

        BattlePlayManager.Instance.SetRoundTick(true);
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_FIGHT);
    }

    void EndZoomOut(UITweener _tween)
	{
		BattlePanelManager.Instance.EnableZoomEffect(false);
	}
}
