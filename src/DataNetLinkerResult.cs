/// <summary>
/// Outcome of a data change that went through the server: success, or the error code that
/// stopped it.
/// </summary>
public class DataNetLinkerResult
{
	protected bool m_IsSuccess;
	protected string m_ErrorCode;

	public static DataNetLinkerResult Make(bool isSuccess, string errorCode)
	{
		DataNetLinkerResult result = new DataNetLinkerResult();
		result.m_IsSuccess = isSuccess;
		result.m_ErrorCode = errorCode;
		return result;
	}

	public bool isSuccess
	{
		get { return m_IsSuccess; }
	}

	public string errorCode
	{
		get { return m_ErrorCode; }
	}
}
