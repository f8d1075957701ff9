using UnityEngine;

/// <summary>
/// Shows the skip button; its tap (TP_SkipStep) jumps to the next TT_SkipStepEnd row, which takes the button away.
/// </summary>
public class TT_SkipStepStart : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_SkipStep";

        // Added once; later calls find the existing one and do nothing.
        GameObject PanelObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (PanelObject != null)
        {
            return;
        }

        PanelObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_SkipStep")) as GameObject;
        PanelObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
        PanelObject.transform.localPosition = Vector3.zero;
        PanelObject.transform.localScale = Vector3.one;
        PanelObject.name = m_strObjName;
    }
}
