using UnityEngine;

/// <summary>
/// While enabled, the UILabel on this object fades between full alpha and m_fMinAlpha and back,
/// once every m_fFlashTime seconds (the changed value in the rank-up reward popup).
/// </summary>
public class CLabelColorAlphaFlash : MonoBehaviour
{
	public float m_fMinAlpha = 0.2f;
	public float m_fFlashTime = 1f;

	private UILabel m_Label;
	private float m_fLocalTime;

	void Awake()
	{
		m_Label = GetComponent<UILabel>();
	}

	void OnEnable()
	{
		m_fLocalTime = 0f;
		m_Label.alpha = 1f;
	}

	void FixedUpdate()
	{
		m_fLocalTime = (m_fLocalTime + Time.fixedDeltaTime) % m_fFlashTime;
		// Down during the first half, back up during the second.
		float fRate = Mathf.Abs(m_fLocalTime / m_fFlashTime * 2f - 1f);
		m_Label.alpha = Mathf.Lerp(m_fMinAlpha, 1f, fRate);
	}
}
