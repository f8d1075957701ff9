// Stands in for NGUI 2.x UIPanel: the widgets under it are drawn through it, clipped to clipRange
// (center x, y and size z, w in its own space) and faded by its alpha. It keeps these values.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange = Vector4.zero;
	public float alpha = 1f;

	public Transform cachedTransform { get { return transform; } }
}
