namespace System.NClt.Events
{
	/// <summary>
	/// Takes the three outcomes of a network request: success, a failure the server reports with
	/// an error code, and a network error with no reply.
	/// </summary>
	public interface INetResultListener
	{
		void OnNetResultSuccess();
		void OnNetResultFail(string errorCode);
		void OnNetError();
	}
}
