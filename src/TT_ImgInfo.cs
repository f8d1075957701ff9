using UnityEngine;

/// <summary>
/// Shows the information image panel; what it shows is in its prefab.
/// </summary>
public class TT_ImgInfo : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_ImgInfo";

        // Added once; later calls find the existing one and do nothing.
        GameObject PanelObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (PanelObject != null)
        {
            return;
        }

        PanelObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_ImgInfo")) as GameObject;
        PanelObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
        PanelObject.transform.localPosition = Vector3.zero;
        PanelObject.transform.localScale = Vector3.one;
        PanelObject.name = m_strObjName;
    }
}
