/*
 * Shows the tutorial arrow. It reads x, y and angle from TT_TValue1 to TT_TValue3, reuses the
 * existing TT_Arrow object if there is one, and otherwise instantiates the TP_Arrow prefab under
 * the manager's current-object parent. It places the arrow at z -100 and turns the black mask
 * panel on; OnDisable turns the mask off again.
 */
using UnityEngine;

public class TT_Arrow : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_Arrow";

        Vector3 vec;
        // float.Parse throws if a value's text is not a number, so bad data stops the script
        // before any arrow or mask is shown.
        float fPositionX = float.Parse(m_TutorialData.TT_TValue1.ToString());
        float fPositionY = float.Parse(m_TutorialData.TT_TValue2.ToString());
        float fAngle = float.Parse(m_TutorialData.TT_TValue3.ToString());

        GameObject FingerObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (FingerObject != null)
        {
            vec = new Vector3(fPositionX, fPositionY, -100.0f);
            FingerObject.GetComponent<TP_Arrow>().SetPosAndRot(vec, fAngle);
            SingletonBehaviour<TutorialManager>.Instance.SetShowBlackMaskPanel(true);
            return;
        }

        FingerObject = Instantiate(Resources.Load("Prefab/Tutorial/TP_Arrow")) as GameObject;
        FingerObject.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
        FingerObject.transform.localPosition = Vector3.back * 6.0f;
        FingerObject.transform.localScale = Vector3.one;
        FingerObject.name = m_strObjName;

        vec = new Vector3(fPositionX, fPositionY, -100.0f);
        FingerObject.GetComponent<TP_Arrow>().SetPosAndRot(vec, fAngle);

        SingletonBehaviour<TutorialManager>.Instance.SetShowBlackMaskPanel(true);
    }

    void OnDisable()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetShowBlackMaskPanel(false);
    }
}
