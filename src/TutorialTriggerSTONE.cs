/*
 * Trigger for the STONE tutorial. It may start once the base checks pass, the STONE bit is not set
 * in TotalTriggerType, gold is at least 30000, at least one spirit stone is held, and the main
 * menu is on MAIN. Starting enters trigger step 1.
 */
using UnityEngine;

public class TutorialTriggerSTONE : TutorialTriggerBase
{
    void Awake()
    {
        eTriggerValue = eTUTORIAL_TRIGGER.STONE;
    }

    public override bool IsExecuteTrigger()
    {
        if (!base.IsExecuteTrigger())
        {
            return false;
        }

        if ((SingletonBehaviour<TutorialManager>.Instance.TotalTriggerType & eTriggerValue) == eTUTORIAL_TRIGGER.STONE)
        {
            return false;
        }

        // Gold of exactly 30000 passes; 29999 fails.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < 30000 )
        {
            return false;
        }

        if (Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt > 0 && MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.MAIN)
        {
            return true;
        }

        return false;
    }

    public override void ExecuteTrigger()
    {
        base.ExecuteTrigger();
        
        SingletonBehaviour<TutorialManager>.Instance.CreateTutorialTriggerSystem(eTUTORIAL_TRIGGER.STONE);
        SingletonBehaviour<TutorialManager>.Instance.Initialize();
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, 1);
    }
}
