/// <summary>
///  SNS 플랫폼에서 받아온 응답을 게임으로 전달하기 위한 응답 인터페이스
/// </summary>
public interface ISocialPlatformResponse
{
    /// <summary>
    /// 초기화 응답
    /// </summary>
    void Initialize_Response(ResponseResult result);

    /// <summary>
    /// 회원가입 응답
    /// </summary>
    void Register_Response ( ResponseResult result);

    /// <summary>
    /// 로그인 응답
    /// </summary>
    void Login_Response(ResponseResult result);

    /// <summary>
    /// 로그아웃 응답
    /// </summary>
    void Logout_Response(ResponseResult result);

    /// <summary>
    /// GetUserInfo 응답
    /// </summary>
    void GetUserInfo_Response(ResponseResult result);

    /// <summary>
    /// GetAppFriends 응답
    /// </summary>
    void GetAppFriends_Response(ResponseResult result);

    /// <summary>
    /// GetNoneAppFriends 응답
    /// </summary>
    void GetNoneAppFriends_Response(ResponseResult result);

    /// <summary>
    /// 회원탈퇴 응답
    /// </summary>
    void Unregister_Response(ResponseResult result);

    /// <summary>
    /// SendMessage 응답
    /// </summary>
    void SendMessage_Response(ResponseResult result);

    /// <summary>
    /// InviteFriend 응답
    /// </summary>
    void InviteFriend_Response(ResponseResult result);

    /// <summary>
    /// SendGameScore 응답
    /// </summary>
    void SendGameScore_Response(ResponseResult result);

}
