/*
 * Declares the enums for playback direction, enable and disable conditions and input triggers,
 * with Direction and DisableCondition sharing the values -1, 0 and 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// These values equal Reverse, Toggle and Forward in Direction, so the two enums can be
		/// compared numerically.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum Trigger
	{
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
