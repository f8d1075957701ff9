using UnityEngine;

/// <summary>
/// Slides the clip range of the UIPanel on this object to the given position over m_fMoveTime
/// seconds (the battle minimap following the user's line), then disables itself.
/// </summary>
public class CPanelClippingMove : MonoBehaviour
{
	public float m_fMoveTime = 0.3f;

	private UIPanel m_Panel;
	private Vector4 m_vStartClip;
	private Vector4 m_vTargetClip;
	private float m_fLocalTime;

	public void SetPosition(Vector4 TargetClip)
	{
		m_Panel = GetComponent<UIPanel>();
		m_vStartClip = m_Panel.clipRange;
		m_vTargetClip = TargetClip;
		m_fLocalTime = 0f;
	}

	void FixedUpdate()
	{
		if (m_Panel == null) return;

		m_fLocalTime += Time.fixedDeltaTime;
		float fRate = m_fMoveTime > 0f ? Mathf.Clamp01(m_fLocalTime / m_fMoveTime) : 1f;
		m_Panel.clipRange = m_vStartClip + (m_vTargetClip - m_vStartClip) * fRate;

		if (fRate >= 1f)
		{
			enabled = false;
		}
	}
}
