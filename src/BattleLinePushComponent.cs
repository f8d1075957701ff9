using UnityEngine;

/// <summary>
/// 밀기 정지선 컴포넌트
/// </summary>
public class BattleLinePushComponent : MonoBehaviour
{
	/// <summary>
	/// This is the only member, and it is private, so only this class can set it.
	/// </summary>
	private Transform m_transform;
}
