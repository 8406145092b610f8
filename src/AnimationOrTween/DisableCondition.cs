namespace AnimationOrTween
{
	/// <summary>
	/// When the animation completes, it's possible to disable the triggering object (but not animation itself).
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Matches Direction's signs: -1 after reverse, 1 after forward, 0 never.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
