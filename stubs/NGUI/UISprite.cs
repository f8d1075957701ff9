// Stands in for NGUI 2.x UISprite: a widget showing one sprite of an atlas. It keeps the atlas,
// the sprite's name and the fill amount; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public virtual string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	/// <summary>
	/// The sprite's borders (left, bottom, right, top): how far its inner rectangle lies within
	/// the outer one.
	/// </summary>
	public Vector4 border
	{
		get
		{
			UIAtlas.Sprite sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
			if (sp == null) return Vector4.zero;
			Rect o = sp.outer, i = sp.inner;
			return new Vector4(i.xMin - o.xMin, i.yMin - o.yMin, o.xMax - i.xMax, o.yMax - i.yMax);
		}
	}

	/// <summary>
	/// The sprite's outer rectangle in texture coordinates (in pixels when the atlas has no
	/// texture to divide by).
	/// </summary>
	public Rect outerUV
	{
		get
		{
			UIAtlas.Sprite sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
			if (sp == null) return new Rect();
			Texture tex = mAtlas.spriteMaterial != null ? mAtlas.spriteMaterial.mainTexture : null;
			if (tex == null || tex.width == 0 || tex.height == 0) return sp.outer;
			Rect r = sp.outer;
			return new Rect(r.x / tex.width, 1f - r.yMax / tex.height, r.width / tex.width, r.height / tex.height);
		}
	}
}
