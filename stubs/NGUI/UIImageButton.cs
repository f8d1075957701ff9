// Stands in for NGUI 2.x UIImageButton (as the game had changed it): a button drawn by a sprite,
// which it can switch on or off showing it white or grey.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;

	public void SetEnableWithColor(bool isEnable)
	{
		Collider col = collider;
		if (col != null) col.enabled = isEnable;
		if (target != null) target.color = isEnable ? Color.white : Color.grey;
	}
}
