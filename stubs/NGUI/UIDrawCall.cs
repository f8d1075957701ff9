// Stands in for NGUI 2.x UIDrawCall: only its clipping kinds are used (nothing is drawn).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None }
}
