/// <summary>
/// Why a BillingProcessor purchase failed; the error code is what the game shows.
/// </summary>
public class BillingProcessorErrorData
{
	public enum eErrorType
	{
		BillingSystemFail,		// 과금 플랫폼 오류
		UserCancel,				// 사용자 취소
		GameServerFail,			// 게임서버 오류
		NetworkError,			// 통신 오류
	}

	protected eErrorType m_ErrorType;
	protected string m_ErrorCode;

	public static BillingProcessorErrorData Create(eErrorType errorType, string errorCode)
	{
		BillingProcessorErrorData data = new BillingProcessorErrorData();
		data.m_ErrorType = errorType;
		data.m_ErrorCode = errorCode;

		return data;
	}

	public string errorCode
	{
		get { return m_ErrorCode; }
	}
}
