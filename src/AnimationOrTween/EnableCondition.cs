namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the object is disabled when Play() is called.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so a default value does nothing.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
