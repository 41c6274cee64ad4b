/// <summary>
/// The random missions shared by the events. Nothing in the game sets them up yet, so isInit stays
/// false and the invite event, which needs them, does not show.
/// </summary>
public class CommonRandomMission
{
	protected static bool ms_IsInit = false;

	public static bool isInit
	{
		get { return ms_IsInit; }
	}
}
