using UnityEngine;

/// <summary>
/// Removes the one shown object named in TT_TValue1 (an action's object name, e.g. "TT_DescLeft").
/// </summary>
public class TT_Destroy : TT_Common
{
    public override void StartScript()
    {
        m_strObjName = m_TutorialData.TT_TValue1;

        GameObject DestroyObject = SingletonBehaviour<TutorialManager>.Instance.GetObject(m_strObjName);
        if (DestroyObject == null)
        {
            return;
        }

        // Renamed as ClearCurrentObject does, so GetObject no longer finds it before it is gone.
        DestroyObject.name += "(Delete)";
        Destroy(DestroyObject);
    }
}
