/// <summary>
/// Result data the billing platform's failed answers carry.
/// </summary>
public class BillingPlatformResponseResult
{
	//! 구매 실패
	public class PurchaseFail
	{
		protected BillingPlatformDefines.eResponseError m_ErrorCode;

		public PurchaseFail(BillingPlatformDefines.eResponseError errorCode)
		{
			m_ErrorCode = errorCode;
		}

		public BillingPlatformDefines.eResponseError errorCode
		{
			get { return m_ErrorCode; }
		}
	}

	//! 선물하기 구매 실패
	public class PurchaseSendPresentFail
	{
		protected BillingPlatformDefines.eResponseError m_ErrorCode;

		public PurchaseSendPresentFail(BillingPlatformDefines.eResponseError errorCode)
		{
			m_ErrorCode = errorCode;
		}

		public BillingPlatformDefines.eResponseError errorCode
		{
			get { return m_ErrorCode; }
		}
	}
}
