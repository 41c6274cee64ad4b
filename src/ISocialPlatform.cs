/// <summary>
/// SNS Platform 인터페이스
/// </summary>
public interface ISocialPlatform
{
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="handle">응답을 위한 핸들값 </param>
	void Initialize( ResponseHandle.Handle handle );

    /// <summary>
    /// 회원가입
    /// </summary>
    /// <param name="handle">응답을 위한 핸들값</param>
    void Register( ResponseHandle.Handle handle );

	/// <summary>
	/// SNS 로그인
	/// </summary>
	void Login( ResponseHandle.Handle handle );

	/// <summary>
	/// SNS 로그아웃
	/// </summary>
	void Logout( ResponseHandle.Handle handle );

	/// <summary>
	/// 사용자 정보를 가져온다
	/// </summary>
	void GetUserInfo( ResponseHandle.Handle handle );

	/// <summary>
	/// 앱 친구 리스트를 가져온다
	/// </summary>
	void GetAppFriends( ResponseHandle.Handle handle );

	/// <summary>
	/// 일반 친구 리스트를 가져온다
	/// </summary>
	void GetNoneAppFriends( ResponseHandle.Handle handle );

	/// <summary>
	/// 회원탈퇴
	/// </summary>
	/// <param name="handle">응답을 위한 핸들값 </param>
	void Unregister( ResponseHandle.Handle handle );

	/// <summary>
	/// 메시지 전송
	/// </summary>
	void SendMessage( ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param );

	/// <summary>
	/// 친구 초대
	/// </summary>
	void InviteFriend( ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param );

	/// <summary>
	/// 게임 점수 보내기
	/// </summary>
	void SendGameScore( ResponseHandle.Handle handle, SocialPlatformData.SendGameScore param );

	/// <summary>
	/// AssessToken 을 가져온다
	/// </summary>
	/// <returns>로그인한 계정의 AssessToken(UUId)</returns>
	string GetAssessToken();

	/// <summary>
	/// 카카오톡 서버 클라이언트
	/// </summary>
	string GetClientID();
}
