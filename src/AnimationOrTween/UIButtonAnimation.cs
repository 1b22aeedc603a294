namespace AnimationOrTween
{
	/// <summary>
	/// Animation or tween direction.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// When should the effect be disabled?
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Determine what will happen if the tween is disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if the tween is disabled.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the component temporarily when a tween is forced from the start.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Ignore the fact that the tween is currently disabled and play it anyway.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Controls the event notification system.
	/// Set it to one of the functions within the EventDelegate class.
	/// </summary>

	public enum Trigger
	{
		OnClick,            // Activated OnClick/OnMouseUpAsButton if the collider stays within the specified time range
		OnHover,            // Activated OnHover(true/false)
		OnPress,            // Activated OnPress(true/false)
		OnHoverTrue,        // Activated OnHover(true)
		OnHoverFalse,       // Activated OnHover(false)
		OnPressTrue,        // Activated OnPress(true)
		OnPressFalse,       // Activated OnPress(false)
		OnActivate,         // Activated OnActivate(true/false)
		OnActivateTrue,     // Activated OnActivate(true)
		OnActivateFalse,    // Activated OnActivate(false)
		OnDoubleClick,      // Activated OnDoubleClick() if the collider stays within the specified time range
		OnSelect,           // Activated OnSelect(true/false)
		OnSelectTrue,       // Activated OnSelect(true)
		OnSelectFalse,      // Activated OnSelect(false)
	}
}
