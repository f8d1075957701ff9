/*
 * Destroys its GameObject on Start; attached when no patch entry exists.
 */
using UnityEngine;

public class ResourceDownFailComponent : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject);
	}
}
