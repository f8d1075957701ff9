/*
 * Shows a ticket reward amount as "*" followed by the number, so SetData(5) displays "*5".
 */
using UnityEngine;

//==========================================================
/// <summary>
/// 티켓 보상
/// </summary>
//==========================================================
public class TICKETRewardBehaviour : BaseRewardBehaviour
{
    public UILabel m_LabelValue;
    public override void SetData(int nValue)
    {
        m_LabelValue.text = "*" + nValue.ToString();
    }
}
