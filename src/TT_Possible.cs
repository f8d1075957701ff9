using UnityEngine;

/// <summary>
/// Opens a clickable area at x, y (TT_TValue1, TT_TValue2) of width TT_TValue3 and height
/// TT_TValue4, like the command actions do for their fixed buttons.
/// </summary>
public class TT_Possible : TT_Common
{
    public override void StartScript()
    {
        Vector3 vec;

        vec = new Vector3(float.Parse(m_TutorialData.TT_TValue1.ToString()), float.Parse(m_TutorialData.TT_TValue2.ToString()), -1.0f);
        SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(vec, float.Parse(m_TutorialData.TT_TValue3.ToString()), float.Parse(m_TutorialData.TT_TValue4.ToString()));
    }
}
