/*
 * Destroys its whole GameObject as soon as the component is disabled.
 */
using UnityEngine;

public class LegendTxt : MonoBehaviour 
{
	void OnDisable () {
		Destroy(this.gameObject);
	}
}
