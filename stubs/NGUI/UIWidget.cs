// Stands in for NGUI 2.x UIWidget: the base of everything NGUI draws. Nothing is drawn here, so a
// widget only keeps its state (color and alpha, depth, pivot, material); its size is its transform's
// scale times relativeSize, as in NGUI 2.x.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth = 0;
	[SerializeField] Material mMat;
	[SerializeField] float mEffAlpha = 1f;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	/// <summary>
	/// A second alpha, for effects, kept apart from the color's alpha.
	/// </summary>
	public float effAlpha { get { return mEffAlpha; } set { mEffAlpha = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture
	{
		get { return material != null ? material.mainTexture : null; }
		set
		{
			if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored"));
			material.mainTexture = value;
		}
	}

	/// <summary>
	/// Size relative to the transform's scale (1 x 1 for sprites and textures).
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Only a renderer would resize the widget to its pixels.
	/// </summary>
	public virtual void MakePixelPerfect() { }

	protected virtual void OnEnable() { }

	void Start() { OnStart(); }

	protected virtual void OnStart() { }
}
