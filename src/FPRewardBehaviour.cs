/*
 * Shows the given reward value as plain text in its label.
 */
using UnityEngine;

public class FPRewardBehaviour : BaseRewardBehaviour
{
    public UILabel m_LabelValue;

    public override void SetData(int nValue)
    {
        m_LabelValue.text = nValue.ToString();
    }
}
