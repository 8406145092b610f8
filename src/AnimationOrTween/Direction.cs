namespace AnimationOrTween
{
	/// <summary>
	/// Which direction the animation is supposed to play in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Forward and Reverse are +1 and -1, and Toggle is zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
