namespace ResponseHandle
{
	/// <summary>
	/// Receives the answer of an asynchronous request: a platform call, a popup, a network command.
	/// </summary>
	public delegate void Handle(ResponseResult result);
}
