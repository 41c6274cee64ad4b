/// <summary>
/// The game's log sender, built on Generic_HTTP_Log.
/// </summary>
public class HTTP_Log : Generic_HTTP_Log
{
}
