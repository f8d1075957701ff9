using UnityEngine;

/// <summary>
/// Shows one of a card's four stats: its value, the plus count spent on it, the part that comes
/// from outside (manager skills, suits...), and a bar of the value against what the stat reaches at
/// the card's level cap, worked out with the stat's own calculator.
/// </summary>
public class BasicStatDisplayBehaviour : MonoBehaviour
{
	public delegate int StatCalculator(int curLv, Character charInfo, byte upgCnt);

	public UILabel m_ValueLabel;
	public UILabel m_PlusCntLabel;
	public UILabel m_OutsideLabel;
	public UISlider m_Slider;

	public void Display(int stat, ushort plusCnt, InvenCard card, StatCalculator calculator, int incByOutside)
	{
		m_ValueLabel.text = stat.ToString();

		if (m_PlusCntLabel != null)
			m_PlusCntLabel.text = plusCnt > 0 ? string.Format("+{0}", plusCnt) : string.Empty;

		if (m_OutsideLabel != null)
			m_OutsideLabel.text = incByOutside != 0 ? string.Format("({0:+#;-#})", incByOutside) : string.Empty;

		if (m_Slider != null)
		{
			int maxStat = calculator(card.CurMaxLv, card.CharInfo, card.UpgradedValueCnt) + plusCnt + incByOutside;
			m_Slider.sliderValue = maxStat > 0 ? Mathf.Clamp01((float)stat / maxStat) : 0f;
		}
	}
}
