/*
 * Shows the arrow and plays its TweenPosition on play, and disables the tween and hides the object
 * on stop.
 */
using UnityEngine;

public class MainArrowIcon : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void play()
	{
		base.gameObject.SetActive(true);
		TweenPosition component = base.GetComponent<TweenPosition>();
		component.Play(true);
		component.Reset();
	}
	
	public void stop()
	{
		base.GetComponent<TweenPosition>().enabled = false;
		base.gameObject.SetActive(false);
	}
}
