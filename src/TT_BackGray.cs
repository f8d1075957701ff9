/*
 * Creates the gray backdrop only once. If an object named TT_BackGray already exists in the
 * tutorial manager, it returns. Otherwise it instantiates TP_BackGray under the current-object
 * parent at the origin with unit scale.
 */
using UnityEngine;

public class TT_BackGray : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_BackGray";

        GameObject BackGray = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (BackGray != null)
        {
            return;
        }

        BackGray = Instantiate(Resources.Load("Prefab/Tutorial/TP_BackGray")) as GameObject;
        BackGray.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
        BackGray.transform.localPosition = Vector3.zero;
        BackGray.transform.localScale = Vector3.one;
        BackGray.name = m_strObjName;
    }
}
