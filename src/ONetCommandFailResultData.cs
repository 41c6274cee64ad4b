/// <summary>
/// Result data of a failed network command: whether the request never got a reply, and the
/// server's error code when it did.
/// </summary>
public class ONetCommandFailResultData
{
	protected bool m_IsNetError;
	protected string m_ErrorCode;

	public ONetCommandFailResultData(bool isNetError, string errorCode)
	{
		m_IsNetError = isNetError;
		m_ErrorCode = errorCode;
	}

	public bool isNetError
	{
		get { return m_IsNetError; }
	}

	public string errorCode
	{
		get { return m_ErrorCode; }
	}
}
