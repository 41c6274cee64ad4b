namespace AnimationOrTween
{
	/// <summary>
	/// What to do with a disabled object before it starts tweening.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Applies only to an object that is disabled when tweening starts.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
