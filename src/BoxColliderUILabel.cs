using UnityEngine;

/// <summary>
/// Keeps the touch area of a label fitted to its text: SetSize sizes the box collider to the
/// widgets under this object (called after the label's text changed).
/// </summary>
public class BoxColliderUILabel : MonoBehaviour
{
	public void SetSize()
	{
		NGUITools.AddWidgetCollider(gameObject);
	}
}
