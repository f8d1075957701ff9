/*
 * Trigger for the MANAGER tutorial. It may start once the base checks pass, the MANAGER bit is not
 * set in TotalTriggerType, and the main menu is on the MANAGE page. Starting creates the trigger
 * system, initializes the manager and sets trigger step 1.
 */
using UnityEngine;

public class TutorialTriggerMANAGER : TutorialTriggerBase
{
    void Awake()
    {
        eTriggerValue = eTUTORIAL_TRIGGER.MANAGER;
    }

    public override bool IsExecuteTrigger()
    {
        if (!base.IsExecuteTrigger())
        {
            return false;
        }

        // Masking with this trigger's own flag yields MANAGER only when that bit is already set.
        if ((SingletonBehaviour<TutorialManager>.Instance.TotalTriggerType & eTriggerValue) == eTUTORIAL_TRIGGER.MANAGER)
        {
            return false;
        }

        if (MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.MANAGE)
        {
            return true;
        }

        return false;
    }

    public override void ExecuteTrigger()
    {
        base.ExecuteTrigger();

        SingletonBehaviour<TutorialManager>.Instance.CreateTutorialTriggerSystem(eTUTORIAL_TRIGGER.MANAGER);
        SingletonBehaviour<TutorialManager>.Instance.Initialize();
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, 1);
    }
}
