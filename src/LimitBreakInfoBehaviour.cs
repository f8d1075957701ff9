/*
 * Lights the first cnt point sprites and dims the rest; for example, cnt 2 with five points
 * selects indices 0 and 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitBreakInfoBehaviour : MonoBehaviour {
    public List<UISprite> m_LimitBreakPoints;

    public void SetLimitBreakCnt(int cnt)
    {
        for (int i = 0; i < m_LimitBreakPoints.Count; ++i)
        {
            m_LimitBreakPoints[i].spriteName = cnt > i ? "limitBreak_point_sel" : "limitBreak_point_dis";
        }
    }
}
