using UnityEngine;

/// <summary>
/// Shows the right description box with the title and text keys of TT_TValue1 and TT_TValue2.
/// </summary>
public class TT_DescRight : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_DescRight";

        // Only one exists. If it is already shown it is updated instead of recreated.
        GameObject PanelObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (PanelObject == null)
        {
            PanelObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_DescRight")) as GameObject;
            PanelObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
            PanelObject.transform.localPosition = Vector3.zero;
            PanelObject.transform.localScale = Vector3.one;
            PanelObject.name = m_strObjName;
        }
        PanelObject.GetComponent<TP_DescRight>().SetDescRight(m_TutorialData.TT_TValue1, m_TutorialData.TT_TValue2);
    }
}
