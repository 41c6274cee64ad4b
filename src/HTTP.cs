/// <summary>
/// The game's HTTP sender, built on Generic_HTTP.
/// </summary>
public class HTTP : Generic_HTTP
{
	public static HTTP instance
	{
		get { return baseInstance; }
	}
}
