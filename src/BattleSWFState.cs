using UnityEngine;

/// <summary>
/// 배틀 스킬 SWF 출력 State 처리
/// </summary>

public class BattleSWFState : MonoBehaviour
{ 	
	/// <summary>
	/// Per-state local time, protected so the derived SWF states can use it.
	/// </summary>
	protected float		m_fLocalTime;
}
