using UnityEngine;

/// <summary>
/// Rotation tween over Euler angles taken as numbers, so it can turn any number of full turns (from
/// 0 to -2160 on z spins six times), which TweenRotation's shortest way can't.
/// </summary>
public class Tween360Rotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}
