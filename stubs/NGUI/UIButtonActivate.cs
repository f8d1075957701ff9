// Stands in for NGUI 2.x UIButtonActivate: a click sets target active or inactive (state).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick() { if (target != null) target.SetActive(state); }
}
