/*
 * Enums that configure tween playback: disabling afterward, enabling before play, the starting
 * trigger and the direction.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// DisableAfterForward and DisableAfterReverse use the same numbers as Direction.Forward (1)
	/// and Direction.Reverse (-1).
	/// </summary>
	public enum DisableCondition
	{
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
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

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
