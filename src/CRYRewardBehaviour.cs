/*
 * Shows a reward amount as an asterisk followed by the value, so 30 shows as "*30".
 */
using UnityEngine;

public class CRYRewardBehaviour : BaseRewardBehaviour
{
	public UILabel m_LabelValue;
	
	public override void SetData( int nValue )
	{
		m_LabelValue.text = "*" + nValue;
	}
}
