// Stands in for NGUI 2.x UIScrollBar: a draggable panel's bar. It keeps its value (0 to 1), the size
// of its thumb and its alpha, and reports value changes through onChange.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange(UIScrollBar sb);

	public OnScrollBarChange onChange;

	[SerializeField] float mScroll = 0f;
	[SerializeField] float mSize = 1f;
	float mAlpha = 1f;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mScroll == val) return;
			mScroll = val;
			if (onChange != null) onChange(this);
		}
	}

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
