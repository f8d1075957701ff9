// Stands in for NGUI 2.x UISlider: keeps its value (0 to 1) and, when it changes, sends
// functionName with the new value to eventReceiver. Its foreground (the bar a renderer would
// stretch) is only kept.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value, false); }
	}

	/// <summary>
	/// Notifies the current value again.
	/// </summary>
	public void ForceUpdate() { Set(rawValue, true); }

	void Set(float value, bool force)
	{
		float val = Mathf.Clamp01(value);
		if (val < 0.001f) val = 0f;
		if (rawValue == val && !force) return;
		rawValue = val;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
	}
}
