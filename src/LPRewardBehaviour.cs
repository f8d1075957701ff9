/*
 * Shows a reward amount in its label prefixed with an asterisk; for example, 30 shows as "*30".
 */
using UnityEngine;

public class LPRewardBehaviour : BaseRewardBehaviour
{
    public UILabel m_LabelValue;

    public override void SetData(int nValue)
    {
        m_LabelValue.text = "*" + nValue.ToString();
    }
}
