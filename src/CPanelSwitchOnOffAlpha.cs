using UnityEngine;

/// <summary>
/// Blinks the UIPanel on this object: every tick time its alpha turns toward the other end (1 for
/// on, the off alpha for off) at the given speed per second. After the given number of switches it
/// is left fully on, calls the end action and removes itself.
/// </summary>
public class CPanelSwitchOnOffAlpha : MonoBehaviour
{
	private UIPanel m_Panel;
	private float m_fOffAlpha;
	private int m_nSwitchCount;
	private float m_fAlphaSpeed;
	private float m_fTickTime;
	private System.Action m_EndAction;

	private int m_nCount;
	private float m_fLocalTime;
	private bool m_bOn = true;

	public void SetSwitchOnOff(float fOffAlpha, int nSwitchCount, float fAlphaSpeed, float fTickTime, System.Action EndAction)
	{
		m_Panel = GetComponent<UIPanel>();
		m_fOffAlpha = fOffAlpha;
		m_nSwitchCount = nSwitchCount;
		m_fAlphaSpeed = fAlphaSpeed;
		m_fTickTime = fTickTime;
		m_EndAction = EndAction;
		m_nCount = 0;
		m_fLocalTime = 0f;
		m_bOn = true;
	}

	void FixedUpdate()
	{
		if (m_Panel == null) return;

		m_fLocalTime += Time.fixedDeltaTime;
		if (m_fLocalTime >= m_fTickTime)
		{
			m_fLocalTime = 0f;
			m_bOn = !m_bOn;
			if (++m_nCount > m_nSwitchCount)
			{
				m_Panel.alpha = 1f;
				Destroy(this);
				if (m_EndAction != null)
				{
					m_EndAction();
				}
				return;
			}
		}

		float fStep = m_fAlphaSpeed * Time.fixedDeltaTime;
		m_Panel.alpha = m_bOn ? Mathf.Min(1f, m_Panel.alpha + fStep) : Mathf.Max(m_fOffAlpha, m_Panel.alpha - fStep);
	}
}
