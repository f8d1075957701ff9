// Stands in for NGUI 2.x UITexture: a widget showing a whole texture through its material; it keeps
// the texture, shader and UV rectangle; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public Shader shader
	{
		get { return material != null ? material.shader : null; }
		set { if (material == null) material = new Material(value); else material.shader = value; }
	}
}
