using UnityEngine;

/// <summary>
/// Shows the grey left image panel, handing it the sprite name in TT_TValue1.
/// </summary>
public class TT_ImgLeftGray : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_ImgLeftGray";

        // Only one exists. If it is already shown it is updated instead of recreated.
        GameObject PanelObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (PanelObject == null)
        {
            PanelObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_ImgLeftGray")) as GameObject;
            PanelObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
            PanelObject.transform.localPosition = Vector3.zero;
            PanelObject.transform.localScale = Vector3.one;
            PanelObject.name = m_strObjName;
        }
        PanelObject.GetComponent<TP_ImgLeftGray>().SetImgLeftGray(m_TutorialData.TT_TValue1);
    }
}
