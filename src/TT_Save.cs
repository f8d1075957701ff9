using UnityEngine;

/// <summary>
/// Saves the normal tutorial's progress: sends the current step (with the finished trigger flags)
/// to the server. Added by a TT_Save table row, or by TutorialManager.ReqSendSaveStep after a
/// tutorial match.
/// </summary>
public class TT_Save : TT_Common
{
    public override void StartScript()
    {
        CS_Tutorial csTutorial = new CS_Tutorial();
        csTutorial.value = SingletonBehaviour<TutorialManager>.Instance.m_NormalCurrentStep;
        csTutorial.trigger = (int)SingletonBehaviour<TutorialManager>.Instance.TotalTriggerType;

        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(csTutorial);
    }
}
