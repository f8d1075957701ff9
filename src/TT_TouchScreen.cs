using UnityEngine;

/// <summary>
/// Covers the screen with the touch catcher, whose tap (TP_TouchScreen) moves to the next step. A later TT_Destroy or TT_AllDestroy row takes it away.
/// </summary>
public class TT_TouchScreen : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_TouchScreen";

        // Added once; later calls find the existing one and do nothing.
        GameObject PanelObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (PanelObject != null)
        {
            return;
        }

        PanelObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_TouchScreen")) as GameObject;
        PanelObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
        PanelObject.transform.localPosition = Vector3.zero;
        PanelObject.transform.localScale = Vector3.one;
        PanelObject.name = m_strObjName;
    }
}
