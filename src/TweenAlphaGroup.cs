/*
 * NGUI tweener that fades every UIWidget under its object as one group, inactive ones included. It
 * writes alpha or effAlpha depending on justEffect.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Tween/AlphaGroup")]
public class TweenAlphaGroup : UITweener {
	public bool justEffect = false;
	public float from = 1f;
	public float to = 1f;

	private List<UIWidget> mWidgetList = new List<UIWidget>();


	/// <summary>
	/// Current alpha.
	/// </summary>

	public float alpha
	{
		get
		{
			// Reads only the first collected widget and returns 0 when there are none.
			if( mWidgetList.Count > 0 )
			{
				return justEffect ? mWidgetList[0].effAlpha : mWidgetList[0].alpha;
			}
			return 0f;
		}
		set
		{
			foreach(UIWidget w in mWidgetList) {
				if(justEffect)
					w.effAlpha = value;
				else
					w.alpha = value;
			}
		}
	}

	/// <summary>
	/// Awake collects the widgets once, so call this after the children change.
	/// </summary>
	public void RefreshWidgetList(){
		Awake ();
	}

	private void Awake()
	{
		mWidgetList = new List<UIWidget>(GetComponentsInChildren<UIWidget>(true));
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	
	static public TweenAlphaGroup Begin (GameObject go, float duration, float alpha)
	{
		TweenAlphaGroup comp = UITweener.Begin<TweenAlphaGroup>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		// A zero or negative duration applies the target alpha at once and disables the tweener.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
