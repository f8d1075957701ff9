/*
 * Trigger for the SCOUT tutorial. It may start once the base checks pass, GP is at least 20, gold
 * is at least 15000, and the main menu shows the MAIN page. ExecuteTrigger enters trigger step 1,
 * while the two exception handlers create the same system but enter steps 4 and 5.
 */
using UnityEngine;

public class TutorialTriggerSCOUT : TutorialTriggerBase
{
    void Awake()
    {
        eTriggerValue = eTUTORIAL_TRIGGER.SCOUT;
    }

    public override bool IsExecuteTrigger()
    {
        if (!base.IsExecuteTrigger())
        {
            return false;
        }

        // For example, GP 19 fails here whatever the gold is, while GP exactly 20 passes.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.GP < 20)
        {
            return false;
        }

        if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < 15000)
        {
            return false;
        }

        if (MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.MAIN)
        {
            return true;
        }

        return false;
    }

    public override void ExecuteTrigger()
    {
        base.ExecuteTrigger();
        
        SingletonBehaviour<TutorialManager>.Instance.CreateTutorialTriggerSystem(eTUTORIAL_TRIGGER.SCOUT);
        SingletonBehaviour<TutorialManager>.Instance.Initialize();
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, 1);
    }

    public void ExceptionScoutBtnClick()
    {
        base.ExecuteTrigger();

        SingletonBehaviour<TutorialManager>.Instance.CreateTutorialTriggerSystem(eTUTORIAL_TRIGGER.SCOUT);
        SingletonBehaviour<TutorialManager>.Instance.Initialize();
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, 4);
    }

    /// <summary>
    /// Unlike ExceptionScoutBtnClick, this does not call base.ExecuteTrigger, which is empty in the
    /// base class.
    /// </summary>
    public void ExceptionGPBtnClick()
    {
        SingletonBehaviour<TutorialManager>.Instance.CreateTutorialTriggerSystem(eTUTORIAL_TRIGGER.SCOUT);
        SingletonBehaviour<TutorialManager>.Instance.Initialize();
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, 5);
    }
}
