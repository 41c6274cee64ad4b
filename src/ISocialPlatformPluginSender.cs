/// <summary>
/// SNS 관련 싱글턴 플러그인용 인터페이스
/// ※인터페이스 구현시 Synchronized로 함수의 재진입을 방지해 주세요.
/// </summary>
public interface ISocialPlatformPluginSender
{
	/// <summary>
	/// StartUp 함수 ( 초기화 함수 )
	/// </summary>
	void StartUp();

	/// <summary>
	/// 초기화
	/// </summary>
	void Initialize();

	/// <summary>
	/// 회원가입
	/// </summary>
	void Register();

	/// <summary>
	/// 로그인
	/// </summary>
	void Login();

	/// <summary>
	/// 로그아웃
	/// </summary>
	void Logout();

	/// <summary>
    /// 고유값 Access Token을 가져온다
    /// </summary>
    /// <returns> 획득된 Access Token 반환 성공한경우</returns>
	string GetAccessToken();

	/// <summary>
	/// 로컬 사용자의 정보를 가져오는 함수.
	/// </summary>
    void GetLocalUser();

	/// <summary>
	/// 친구 리스트 가져오기.(게임 앱을 사용하는 친구)
	/// </summary>
    void GetAppFriendList();

	/// <summary>
	/// 친구 리스트 가져오기.(게임 앱을 사용하지 않는 친구)
	/// </summary>
    void GetNoneAppFriendList();

	/// <summary>
	/// 친구 초대하기
	/// </summary>
    void InviteFriend( SocialPlatformData.InviteFriendData data );

	/// <summary>
	/// 메시지 보내기.
	/// </summary>
    void SendMessage( SocialPlatformData.SendMessageData data );

	/// <summary>
	/// 카카오톡 서버 클라이언트 ID 가져오기.
	/// </summary>
	string GetClientID();
	
	/// <summary>
	/// 회원 탈퇴
	/// </summary>
	void Unregister();

	/// <summary>
	/// 게임에 점수를 보낸다.
	/// </summary>
	void SendGameScore( SocialPlatformData.SendGameScore data );

}
