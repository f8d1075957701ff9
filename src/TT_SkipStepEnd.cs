using UnityEngine;

/// <summary>
/// Marks where a skip lands (TutorialManager.SetSkipStep looks for this row) and takes away the skip
/// button that TT_SkipStepStart showed.
/// </summary>
public class TT_SkipStepEnd : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = "TT_SkipStep";

        GameObject SkipObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (SkipObject == null)
        {
            return;
        }

        SkipObject.name += "(Delete)";
        Destroy(SkipObject);
    }
}
