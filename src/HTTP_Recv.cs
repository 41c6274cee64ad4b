/// <summary>
/// The game's HTTP reply receiver, built on Generic_HTTP_Recv.
/// </summary>
public class HTTP_Recv : Generic_HTTP_Recv
{
	public delegate void ResultHandle(object result);

	public static HTTP_Recv instance
	{
		get { return baseInstance; }
	}
}
