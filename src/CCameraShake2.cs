/*
 * Shakes its transform for a set time and then restores it. StartShake records the rest pose and
 * enables the component; FixedUpdate jitters position and rotation at each tick, and once the
 * total time passes it disables itself. BackToOrigin then waits one frame, restores the pose, runs
 * the end callback and can destroy the component.
 */
using UnityEngine;
using System.Collections;


public class CCameraShake2 : MonoBehaviour
{
	private Vector3 OriginPosition = Vector3.zero;
	private Quaternion OriginRotation = Quaternion.identity;

	private float ShakePositionRange = 0f;
	private float ShakeRotateRange = 0f;

	private float ShakeTotalTime = 0f;
	private float ShakeTickTime = 0f;
	private float LocalEnableTime = 0f;
	private float LocalTickTime = 0f;

	public System.Action EndAcitionShake = null;

	private bool CompoDestory = false;


	void Awake()
	{
		OriginPosition = transform.localPosition;
		OriginRotation = transform.localRotation;
	}

	void FixedUpdate()
	{
		// Both timers advance by the fixed step; if the component is enabled without StartShake,
		// the total time is 0, so the first step ends the shake at once.
		LocalEnableTime += Time.fixedDeltaTime;
		LocalTickTime += Time.fixedDeltaTime;

		if(LocalEnableTime >= ShakeTotalTime)
		{
			enabled = false;
			// Disabling stops FixedUpdate but not this coroutine, so the restore still runs.
			StartCoroutine(BackToOrigin());
		}
		else
		{
			// A new offset is picked only once per tick. For example, a time of 0.5 with a tick of
			// 0.05 moves the transform about 10 times.
			if(LocalTickTime >= ShakeTickTime)
			{
				LocalTickTime = 0f;

				float Z = transform.localPosition.z; // Z position is important on ngui
				transform.localPosition = OriginPosition + 
										Random.insideUnitSphere * ShakePositionRange;
				// Only x and y take the random offset; z is put back, because NGUI draw order
				// depends on it.
				transform.localPosition = Vector3.right * transform.localPosition.x + 
										Vector3.up * transform.localPosition.y +
										Vector3.forward * Z;

				transform.localRotation = new Quaternion(OriginRotation.x, OriginRotation.y, 
														OriginRotation.z+(Random.Range(-ShakeRotateRange, ShakeRotateRange)*0.2f),
														OriginRotation.w+(Random.Range(-ShakeRotateRange, ShakeRotateRange)*0.2f));
				transform.localRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, 0f);
			}
		}
	}

	public void SetEndCameraShakeAction( System.Action EndAction )
	{
		EndAcitionShake = EndAction;
	}

	IEnumerator BackToOrigin()
	{
		yield return null;

		transform.localPosition = OriginPosition;
		transform.localRotation = OriginRotation;

		if(EndAcitionShake != null)
		{
			EndAcitionShake();
		}

		if( CompoDestory == true )
		{
			Destroy(this);
		}
	}

	public void StartShake(float fShakePos, float fShakeRot, float fShakeTime, float fShakeTickTime, bool bDestory = false)
	{
		// Rest pose is captured again at each start, so a transform moved after Awake shakes
		// around its new position.
		OriginPosition = transform.localPosition;
		OriginRotation = transform.localRotation;

		ShakePositionRange = fShakePos;
		ShakeRotateRange = fShakeRot;
		ShakeTotalTime = fShakeTime;
		ShakeTickTime = fShakeTickTime;
		LocalEnableTime = 0f;
		LocalTickTime = 0f;

		enabled = true;

		// When true, BackToOrigin removes this component after the shake.
		CompoDestory = bDestory;
	}

	/// <summary>
	/// Resets the timers and pose without changing enabled, so a running shake starts its time
	/// over.
	/// </summary>
	public void InitShake()
	{
		LocalEnableTime = 0f;
		LocalTickTime = 0f;
		transform.localPosition = OriginPosition;
		transform.localRotation = OriginRotation;
	}
}
