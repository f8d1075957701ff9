using UnityEngine;

/// <summary>
/// One cross-shaped light flash of the evolution and team-affection effects: StartCrossLight shows
/// it at the given angle and scale and replays its tweens; after m_fLifeTime seconds it turns
/// itself off, which is what its owner waits for.
/// </summary>
public class CrossLightEffect : MonoBehaviour
{
	public float m_fLifeTime = 0.4f;

	public void StartCrossLight(float fRotAngle, float fScale)
	{
		gameObject.SetActive(true);
		transform.localRotation = Quaternion.Euler(0f, 0f, fRotAngle);
		transform.localScale = Vector3.one * fScale;

		foreach (UITweener tween in GetComponentsInChildren<UITweener>())
		{
			tween.Reset();
			tween.Play(true);
		}

		Invoke("EndCrossLight", m_fLifeTime);
	}

	private void EndCrossLight()
	{
		gameObject.SetActive(false);
	}
}
