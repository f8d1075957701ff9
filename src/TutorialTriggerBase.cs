/*
 * Shared gate for trigger tutorials. IsExecuteTrigger refuses while any listed main-menu popup or
 * subscene is open, and refuses while a trigger step is running. Subclasses add their own
 * conditions and start their tutorial in ExecuteTrigger.
 */
using UnityEngine;

public class TutorialTriggerBase : MonoBehaviour
{
    protected eTUTORIAL_TRIGGER      eTriggerValue;

    public virtual bool IsExecuteTrigger()
    {
        // The popup and subscene checks apply only when the main menu exists; otherwise only the
        // step check below decides.
        if (MenuMain.instance != null)
        {
            if (MenuMain.instance.m_DailyEventPopup.gameObject.activeSelf)
            {
                return false;
            }

            if (MenuMain.instance.m_QuietDailyEventPopup.gameObject.activeSelf)
            {
                return false;
            }

            if (MsgBoxManager.Instance.MsgBoxFP.gameObject.activeSelf)
            {
                return false;
            }

            if (SingletonBehaviour<MainDirectShowPopupManager>.Instance.GetObjectCount() != 0)
            {
                return false;
            }

            if (SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.CARDMANAGE) != null)
            {
                return false;
            }

            if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf)
            {
                return false;
            }

            if (SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PROFILE) != null)
            {
                return false;
            }
        }

        // Any nonzero trigger step blocks a new trigger from starting.
        if(SingletonBehaviour<TutorialManager>.Instance.m_TriggerCurrentStep != 0)
        {
            return false;
        }

        return true;
    }

    public virtual void ExecuteTrigger()
    {

    }
}
