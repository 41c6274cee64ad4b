namespace NetRecive
{
	/// <summary>
	/// The reply carries no fields.
	/// </summary>
	public class SelectRandomDriver : NetReciveData
	{
	}
}
