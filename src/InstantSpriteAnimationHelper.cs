using UnityEngine;

/// <summary>
/// A one-shot effect on a UISpriteAnimationInstant: Play shows the object and runs the animation
/// from its first frame; the object hides itself again when the animation is over.
/// </summary>
public class InstantSpriteAnimationHelper : MonoBehaviour
{
	public void Play()
	{
		gameObject.SetActive(true);
		UISpriteAnimationInstant animation = GetComponent<UISpriteAnimationInstant>();
		animation.OnFinished = () => gameObject.SetActive(false);
		animation.Reset();
	}
}
