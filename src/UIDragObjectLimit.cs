using System;
using UnityEngine;

/// <summary>
/// Drags its object (by the drags NGUI's input sends it) within the box between LimitStartPos and
/// LimitEndPos (local positions); on release it calls ActionUnPress.
/// </summary>
public class UIDragObjectLimit : MonoBehaviour
{
	public Vector3 LimitStartPos;
	public Vector3 LimitEndPos;
	public Action ActionUnPress;

	private bool m_Pressed;

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		m_Pressed = isPressed;
		if (!isPressed && ActionUnPress != null) ActionUnPress();
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled || !m_Pressed) return;
		Vector3 pos = transform.localPosition + (Vector3)delta;
		for (int i = 0; i < 3; ++i)
			pos[i] = Mathf.Clamp(pos[i], Mathf.Min(LimitStartPos[i], LimitEndPos[i]), Mathf.Max(LimitStartPos[i], LimitEndPos[i]));
		transform.localPosition = pos;
	}
}
