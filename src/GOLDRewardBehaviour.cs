/*
 * Shows a reward amount in its label, prefixed with an asterisk.
 */
using UnityEngine;

public class GOLDRewardBehaviour : BaseRewardBehaviour
{
	public UILabel m_LabelValue;

	public override void SetData(int nValue)
	{
		m_LabelValue.text = "*" + nValue.ToString();
	}
}
