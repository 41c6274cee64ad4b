/// <summary>
/// OS 관련 플랫폼 플러그인 호출 인터페이스
/// </summary>
public interface IOSPlatformPluginSender
{
    /// <summary>
    /// 초기화
    /// </summary>
    void StartUp();

    /// <summary>
	/// AOS나 iOS 에서 빌드한 app의 버전 return.
	/// </summary>
	string GetAppVersion();

    /// <summary>
    /// 기기에 저장될 저장소의 system key를 return.
    /// </summary>
    byte[] GetSystemSecretKey();

    /// <summary>
    /// Returns a string whose content is defined by each platform implementation.
    /// </summary>
    string CheckHack();

	/// <summary>
	/// 의사 결정(예, 아니오, 종료)을 가진 OS 제공 대화를 보여준다.
	/// </summary>
    void SystemAlertDialog( OSPlatformData.SystemAlertDialogData param );

	/// <summary>
	/// 부가적인 WebView(또는 WebVew와 같은 오브젝트)를 생성하고 사용자에게 보여준다. 
	/// </summary>
    void CreateWebView( OSPlatformData.CreateWebViewData param );

	/// <summary>
	/// CreateWebView로 디스플레이 된 WebView 를 없앤다.
	/// </summary>
	void DestroyWebView( OSPlatformData.DestroyWebViewData param );

}
