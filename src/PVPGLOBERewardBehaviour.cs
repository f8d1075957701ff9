/*
 * Shows the reward amount in its label after an asterisk, so 25 appears as *25.
 */
using UnityEngine;

public class PVPGLOBERewardBehaviour : BaseRewardBehaviour
{
	public UILabel m_LabelValue;

	public override void SetData( int nValue )
	{
		m_LabelValue.text = "*" + nValue.ToString();
	}
}
