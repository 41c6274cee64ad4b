using UnityEngine;

/// <summary>
/// Base of every network command. A command lives on its own GameObject, which is the sender of
/// its request, so the reply handler's SendMessage lands on the command's own result methods.
/// Those forward to OnNetResultSuccess, OnNetResultFail or OnNetError, which build the
/// responseResult and hand it to responseHandle (set by ODNetCommandDispatcher).
/// </summary>
public class OANetCommand : MonoBehaviour, System.NClt.Mvc.ICommand, System.NClt.Events.INetResultListener
{
	/// <summary>
	/// What ODNetCommandDispatcher does after a network error: ask with a popup and resend, wait
	/// and resend, or give the failure back at once.
	/// </summary>
	public enum eRetryType
	{
		None,
		MessageBox,
		WaitForSecond,
	}

	public eRetryType retryType = eRetryType.WaitForSecond;
	public string retryMessage = "RetryNetworkError";
	public float retryWaitForSecond = 3.0f;

	public ResponseHandle.Handle responseHandle = null;
	protected ResponseResult m_ResponseResult = null;

	public ResponseResult responseResult
	{
		get { return m_ResponseResult; }
	}

	public static T MakeInstance<T>() where T : OANetCommand
	{
		GameObject commandObject = new GameObject(typeof(T).Name);
		return commandObject.AddComponent<T>();
	}

	public void DestroyInstance()
	{
		Destroy(gameObject);
	}

	public virtual void Execute()
	{
	}

	public void OnNetResultSuccess()
	{
		m_ResponseResult = new ResponseResult();
		m_ResponseResult.InitSuccess();
		_SendResult();
	}

	public void OnNetResultFail(string errorCode)
	{
		m_ResponseResult = new ResponseResult();
		m_ResponseResult.InitFail(errorCode, new ONetCommandFailResultData(false, errorCode));
		_SendResult();
	}

	public void OnNetError()
	{
		m_ResponseResult = new ResponseResult();
		m_ResponseResult.InitFail("NetworkError", new ONetCommandFailResultData(true, "NetworkError"));
		_SendResult();
	}

	private void _SendResult()
	{
		if (responseHandle != null)
		{
			responseHandle(m_ResponseResult);
		}
	}
}
