using UnityEngine;

/// <summary>
/// The saved-point gauge of the mileage draw: its bar and value, and the step the points reach.
/// The steps are the properties gacha_mileage1, 2 and 3.
/// </summary>
public class GachaMileageGauge : MonoBehaviour
{
	public UISlider m_Slider;
	public UILabel m_ValueLabel;

	/// <summary>
	/// Returns the highest step reached (0 to 2), or -1 below the first.
	/// </summary>
	public int SetValue(int mileage)
	{
		int step = -1;
		int maxMileage = 0;
		for (int i = 0; i < 3; i++)
		{
			maxMileage = SingletonBehaviour<DBManager>.Instance.GetIntProperty(string.Format("gacha_mileage{0}", i + 1), 0);
			if (mileage >= maxMileage) step = i;
		}

		m_Slider.sliderValue = maxMileage > 0 ? Mathf.Clamp01((float)mileage / maxMileage) : 0f;
		m_ValueLabel.text = mileage.ToString();
		return step;
	}
}
