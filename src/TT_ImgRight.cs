using UnityEngine;

/// <summary>
/// Shows the right image panel, handing it the sprite name in TT_TValue1.
/// </summary>
public class TT_ImgRight : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_ImgRight";

        // Only one exists. If it is already shown it is updated instead of recreated.
        GameObject PanelObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (PanelObject == null)
        {
            PanelObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_ImgRight")) as GameObject;
            PanelObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
            PanelObject.transform.localPosition = Vector3.zero;
            PanelObject.transform.localScale = Vector3.one;
            PanelObject.name = m_strObjName;
        }
        PanelObject.GetComponent<TP_ImgRight>().SetImgRight(m_TutorialData.TT_TValue1);
    }
}
