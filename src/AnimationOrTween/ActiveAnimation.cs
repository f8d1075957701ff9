using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation should go.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign carries the direction: negative is reverse and positive is forward. Toggle is
		/// 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Condition under which the object gets disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These mirror the Direction values. -1 disables after reverse and 1 disables after
		/// forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when you enable an object that has already been played.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing = 0 is the default when no value is set.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay,
	}

	/// <summary>
	/// Trigger condition.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit from OnClick = 0. Reordering the members changes which trigger a
		/// stored number means.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
