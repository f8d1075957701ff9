/*
 * Halts card ATB and the round tick once on Awake without checking the scene. After that, it halts
 * them every physics step, but only while the loaded scene is BATTLE. ShowState is overridden with
 * an empty body, so calls to it on this step do nothing.
 */
using UnityEngine;
using System.Collections;

public class STEP_EVENTMATCH6 : TutorialState
{
    void Awake()
    {
        CardPanelManager.Instance.SetStopAllCardATB(); 
        BattlePlayManager.Instance.SetRoundTick(false);
    }
	
	void FixedUpdate()
	{
		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
		}
	}
    
    IEnumerator StopATB()
    {
        yield return new WaitForSeconds(0.3f);

		if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE)
		{
			CardPanelManager.Instance.SetStopAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(false);
		}
    }
    
    public override void ShowState(bool bShow)
    {
    }
}
