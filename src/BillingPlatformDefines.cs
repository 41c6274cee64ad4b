public class BillingPlatformDefines
{
	//! 과금 플랫폼
	public enum eBillingPlatform
	{
		DraveLio,				// DraveLio 과금(게임서버 raven 등록/확인)
		CustomMode,				// 커스텀 패키징때만 사용
	}

	//! 과금 플랫폼 오류
	public enum eResponseError
	{
		BilingPlatform_ER_1001	= 1001,		// 과금 실패
		BilingPlatform_ER_2000	= 2000,		// 등록된 거래를 취소하지 않는 오류
	}
}
