/*
 * Writes a reward's integer value as text into its label.
 */
using UnityEngine;

public class STAMINARewardBehaviour : BaseRewardBehaviour {
	public UILabel m_LabelValue;
	
	public override void SetData(int nValue)
	{
		m_LabelValue.text = nValue.ToString();
	}
}
