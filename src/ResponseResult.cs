/// <summary>
/// The answer of an asynchronous request: success, or failure with its error code, and the data
/// that came with it. A new result counts as a failure until InitSuccess is called.
/// </summary>
public class ResponseResult
{
	protected bool m_IsSuccess = false;
	protected string m_ErrorCode = string.Empty;
	protected object m_ResultData = null;

	public bool isSuccess
	{
		get { return m_IsSuccess; }
	}

	public string errorCode
	{
		get { return m_ErrorCode; }
	}

	public void InitSuccess(object resultData = null)
	{
		m_IsSuccess = true;
		m_ErrorCode = string.Empty;
		m_ResultData = resultData;
	}

	public void InitFail(string errorCode = null, object resultData = null)
	{
		m_IsSuccess = false;
		m_ErrorCode = errorCode ?? string.Empty;
		m_ResultData = resultData;
	}

	/// <summary>
	/// The data given with the result, as T; null when there is none or it is of another type.
	/// </summary>
	public T GetResultData<T>() where T : class
	{
		return m_ResultData as T;
	}
}
