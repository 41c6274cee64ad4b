/// <summary>
/// The server-kept half of a boss's data: whether the boss is open, its points and the attacks
/// made on it, and the coins a run needs before the hidden boss appears.
/// </summary>
public class Obf_BossData
{
	public static int coinForAppear = 1000;

	public bool isOpen;
	/// <summary>The unlock reward has been bought.</summary>
	public bool unlockone;
	public int curPoint;
	public int attackNum;
}
