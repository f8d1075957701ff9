// Stands in for NGUI 2.x UIAtlas: a material and the list of named sprite rectangles cut from its
// texture, plus the game's alpha map (the alpha texture of atlases split into RGB and alpha).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	public Material spriteMaterial;
	public List<Sprite> spriteList = new List<Sprite>();
	public Texture alphaMap;

	public Sprite GetSprite(string name)
	{
		foreach (Sprite sp in spriteList)
			if (sp.name == name) return sp;
		return null;
	}
}
