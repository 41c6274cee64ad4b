/// <summary>
/// The race's own random numbers, drawn from a generator of its own rather than the engine's.
/// Like the engine's Range: the int form never gives max, the float form may.
/// </summary>
public class CustomRandom
{
	static System.Random ms_Random = new System.Random();

	public static int Range(int min, int max)
	{
		if (max <= min)
		{
			return min;
		}
		return ms_Random.Next(min, max);
	}

	public static float Range(float min, float max)
	{
		return min + (float)ms_Random.NextDouble() * (max - min);
	}
}
