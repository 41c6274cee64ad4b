/// <summary>
/// 서비스 플랫폼 플러그인 전송 인터페이스
/// </summary>
public interface IDraveLioervicePluginSender
{
    /// <summary>
    /// StartUp 함수 ( 초기화 함수 )
    /// </summary>
    void StartUp();

    /// <summary>
    /// 배너 보이기
    /// </summary>
    void ShowBanner();

    /// <summary>
    /// 배너 숨기기
    /// </summary>
    void HideBanner();

    /// <summary>
    /// 종료 팝업 띄우기
    /// </summary>
    void ShowExitPopup();

    /// <summary>
    /// 공지사항 보기
    /// </summary>
    void ShowNotice();

    /// <summary>
    /// 웹뷰보이기
    /// </summary>
    void Webview( bool isFullScreen );

    /// <summary>
	/// DraveLio SDK 고유ID 등록.
	/// </summary>
    void SetUserId( string userid );

	/// <summary>
	/// DraveLio SDK 보안 초기화.
	/// </summary>
    string SecurityInit( string token );

    /// <summary>
    /// DraveLio SDK 보안 결과 전송
    /// </summary>
    void SendSecurityResult();

	/// <summary>
	/// 업적을 띄운다.
	/// </summary>
    void ShowAchievement( string achievementCode );
}
