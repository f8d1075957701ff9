using UnityEngine;

/// <summary>
/// Enabling or disabling a button together with the widgets drawn on it, so a disabled button's
/// text or icons dim with it. isInit applies the colours at once instead of tweening them.
/// </summary>
public static class UIButtonExt
{
	/// <summary>
	/// The button and the labels under it.
	/// </summary>
	public static void SetEnableWithLabel(this UIButton btn, bool bEnable, bool isInit = false)
	{
		SetEnable(btn, bEnable, isInit);
		foreach (UILabel label in btn.GetComponentsInChildren<UILabel>(true))
			SetWidgetColor(btn, label, bEnable, isInit);
	}

	/// <summary>
	/// The button and every other widget under it (labels, icons), apart from the button's own
	/// tween target.
	/// </summary>
	public static void SetEnableWithOtherWidgets(this UIButton btn, bool bEnable, bool isInit = false)
	{
		SetEnable(btn, bEnable, isInit);
		GameObject target = btn.tweenTarget != null ? btn.tweenTarget : btn.gameObject;
		foreach (UIWidget widget in btn.GetComponentsInChildren<UIWidget>(true))
		{
			if (widget.gameObject != target)
				SetWidgetColor(btn, widget, bEnable, isInit);
		}
	}

	private static void SetEnable(UIButton btn, bool bEnable, bool isInit)
	{
		btn.isEnabled = bEnable;
		btn.UpdateColor(bEnable, isInit);
	}

	private static void SetWidgetColor(UIButton btn, UIWidget widget, bool bEnable, bool isInit)
	{
		Color color = bEnable ? btn.defaultColor : btn.disabledColor;
		if (isInit)
			widget.color = color;
		else
			TweenColor.Begin(widget.gameObject, btn.duration, color);
	}
}
