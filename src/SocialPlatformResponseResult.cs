/// <summary>
/// Result data the social platform's answers carry.
/// </summary>
public class SocialPlatformResponseResult
{
	//! 초기화 결과
	public class Initialize
	{
		public enum eSuccessType
		{
			AreadyLogin,			// 이미 로그인 되어있음
			DoLogin,				// 초기화 중 로그인함
			SessionIsNotProper,		// 세션이 유효하지 않음(직접 로그인 필요)
		}

		protected eSuccessType m_SuccessType;

		public Initialize(eSuccessType successType)
		{
			m_SuccessType = successType;
		}

		public eSuccessType successType
		{
			get { return m_SuccessType; }
		}
	}
}
