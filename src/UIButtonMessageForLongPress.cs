using UnityEngine;

/// <summary>
/// Like UIButtonMessage, for a long press: a press held m_LongPressTime seconds sends functionName,
/// with this object as argument, to target (this object when none is set).
/// </summary>
public class UIButtonMessageForLongPress : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	[SerializeField] private float m_LongPressTime = 1f;

	private bool m_Pressed;
	private float m_PressTime;

	void OnPress(bool isPressed)
	{
		m_Pressed = isPressed && enabled;
		m_PressTime = Time.time;
	}

	void Update()
	{
		if (!m_Pressed || Time.time - m_PressTime < m_LongPressTime) return;
		m_Pressed = false;
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
