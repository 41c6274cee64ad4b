namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the object than finishes tweening.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Do nothing.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable after forward playback.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// Disable after reverse playback.
		/// </summary>

		DisableAfterReverse = -1,
	};
}
