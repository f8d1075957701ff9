using UnityEngine;

/// <summary>
/// Jitters this object's local position (x and y) within the given range around where it stood at
/// StartShake, once per tick time, for the total time. Then it puts it back, disables itself and
/// calls EndAcitionShake.
/// </summary>
public class CShakePosition : MonoBehaviour
{
	public float ShakeTotalTime = 0.5f;
	public float ShakeTickTime = 0.03f;

	public System.Action EndAcitionShake = null;

	private Vector3 OriginPosition = Vector3.zero;
	private float ShakePositionRange = 0f;
	private float LocalEnableTime = 0f;
	private float LocalTickTime = 0f;

	public void StartShake(float fShakePos)
	{
		OriginPosition = transform.localPosition;
		ShakePositionRange = fShakePos;
		LocalEnableTime = 0f;
		LocalTickTime = 0f;
		enabled = true;
	}

	void FixedUpdate()
	{
		LocalEnableTime += Time.fixedDeltaTime;
		LocalTickTime += Time.fixedDeltaTime;

		if (LocalEnableTime >= ShakeTotalTime)
		{
			enabled = false;
			transform.localPosition = OriginPosition;
			if (EndAcitionShake != null)
			{
				EndAcitionShake();
			}
		}
		else if (LocalTickTime >= ShakeTickTime)
		{
			LocalTickTime = 0f;
			// z is kept so NGUI ordering is not changed.
			transform.localPosition = new Vector3(OriginPosition.x + Random.Range(-ShakePositionRange, ShakePositionRange),
												OriginPosition.y + Random.Range(-ShakePositionRange, ShakePositionRange),
												OriginPosition.z);
		}
	}
}
