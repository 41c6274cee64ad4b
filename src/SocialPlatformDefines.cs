public class SocialPlatformDefines 
{ 
	//! 플랫폼
	public enum eSocialPlatform
	{
		Kakao		= 0,		// 카카오톡
		DraveLio	= 1,		// 해외 넷마블 SNG
		/// <summary>
		/// Line and FaceBook have no case in the factory switch, so picking either gives a null
		/// factory.
		/// </summary>
		Line			= 2,
		FaceBook,
		EditorMode,				//에디터 (DevivceID)
		CustomMode,				//커스텀 패지팅때만 사용
		
		MaxCount,
	}

	//! 확장 플랫폼 처리
	public enum eSocialPlatformExpand
	{
		/// <summary>
		/// With DraveLio, None or any unlisted value leaves the factory null.
		/// </summary>
		None,										// Default

		// 넷마블_S(360_OpenPlatform)
		DraveLio_Original,					// 넷마블에스 원형
		DraveLio_360,							// 360 Openplatform
		
		MaxCount,
	}

	public enum eStringCode
	{
		Social_WaitLogin			= 0,
		Social_LoginFail			= 1,
		Social_WaitGetUserInfo	= 2,
		Social_WaitFriendsInfo	= 3,
		Social_ConfirmLogout		= 4,
		
		MaxCount = 5,
	}
	
	public enum eSendMessageType
	{
		Chat		= 0,
		Gift		= 1,
		
		MaxCount = 2,
	}
} 
