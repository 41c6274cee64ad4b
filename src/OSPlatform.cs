/*
 * Holds the app-wide platform object, which the factory creates and starts on first access. It
 * forwards native queries and dialogs to an optional plugin sender and reacts to native lifecycle
 * events. Reboot and quit both log out first. Reboot then resets shared data through the process
 * invoker and loads the Title scene behind a loading screen; the restart popup's OK handler is one
 * path that triggers it. When no sender exists, each plugin call returns an empty string or null,
 * or does nothing.
 */
using Om.Event;
using Om.Util;
using UnityEngine;

public class OSPlatform {

  #region member variable
  #region static

  protected static OSPlatform ms_Instance = null;

  /// <summary>
  /// There is no lock; the first access creates the platform and runs StartUp once for that
  /// instance.
  /// </summary>
  public static OSPlatform instance {
    get {
      if( ms_Instance == null ) {
        ms_Instance = OSPlatformFactory.CreatePlatform();

        ms_Instance.StartUp();
      }

      return ms_Instance;
    }
  }

  #endregion  // static

  protected ResponseHandle.Handle m_RestartPopupHandle;
  protected IOSPlatformPluginSender m_PluginSender;

  #endregion  // member variable
  #region virtual function

  protected virtual void StartUp() {
	  // Cached as a delegate so the popup created by OnRequestRestart can call back into
	  // RestartPopupHandle.
	  this.m_RestartPopupHandle = this.RestartPopupHandle;

	  this.m_PluginSender = this._CreatePluginSender();
	  // The base factory method returns null, so without a subclass sender this step is skipped
	  // and every forwarding method takes its fallback branch.
	  if( this.m_PluginSender != null ) {
		  this.m_PluginSender.StartUp();
	  }
  }

  protected virtual IOSPlatformPluginSender _CreatePluginSender() {
	  return null;
  }

  /// <summary>
  /// 로그아웃 실행.
  /// </summary>	
	void Logout() {
		// Does nothing when not logged in. Otherwise it sends the logout request, logs the gold,
		// tire and trophy counts, and clears the login flag, so a repeated call does nothing.
		if (HTTP.instance.isLogin) {
			NetQuery.Logout query = new NetQuery.Logout();
			query.Build();

			NetDispatcherResult dispatchResult = new NetDispatcherResult();
			// Started and not waited for: the scene reload or the quit that follows goes on while
			// the request is out.
			NetDispatcher.instance.StartCoroutine(NetDispatcher.instance.DispatchSync( query, dispatchResult, true ));

			// 로그아웃 로그
			Generic_HTTP_Log.LogOut(PlayerDataBase.instance.goldAmount, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophyCount);

			HTTP.instance.isLogin = false;
		}
	}
	
	public virtual void RebootApplication() {
		Logout();

		// Clears cached received data and several singleton databases before the Title scene
		// loads, so the restarted session starts from reset state.
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();

		Loading.Create( string.Empty );
		Application.LoadLevelAsync("Title");
	}

	public virtual void QuitApplication() {
		Logout();
		Application.Quit();
	}

  public virtual void OnResum() {
	  OSPlatformProcessInvoker.instance.OnResum();
  }
  
  public virtual void OnRequestRestart( string message ) {
    PopUp.CreateByHandle(
		  PopUp.eStyle.Done,
		  this.m_RestartPopupHandle,
		  "OK",
		  null,
		  message
		  );
  }

  public virtual void OnBackground() {
	  OSPlatformProcessInvoker.instance.OnBackground();
  }

  #endregion  // virtual function
  #region handler

  private void RestartPopupHandle( ResponseResult result ) {
	  PopupResultData popupResult = result.GetResultData< PopupResultData >();
    // Any popup result reboots; the popup is built with an OK button only.
    instance.RebootApplication();
  }
  
  #endregion  // handler

  #region virtual public function

  public virtual string GetAppVersion() {
	  if( this.m_PluginSender != null ) {
		  return this.m_PluginSender.GetAppVersion();
	  } else {
		  return string.Empty;
	  }
  }

  public virtual byte[] GetSystemSecretKey() {
	  if ( Glocalization.instance.spec.isDebugLog)
	  {
		  UnityEngine.Debug.Log("OSPlatform.cs GetsystemSecretKey()");
	  }
	  if( this.m_PluginSender != null ) {
		  return this.m_PluginSender.GetSystemSecretKey();
	  } else {
		  return null;
	  }
  }

  public virtual string CheckHack() {
	  if ( Glocalization.instance.spec.isDebugLog)
	  {
		  UnityEngine.Debug.Log("OSPlatform.cs CheckHack()");
	  }
	  if( this.m_PluginSender != null ) {
		  return this.m_PluginSender.CheckHack();
	  } else {
		  return string.Empty;
	  }
  }

  public virtual void SystemAlertDialog(
		  OSPlatformData.SystemAlertDialogData param ) {
	  if( this.m_PluginSender != null ){
		  this.m_PluginSender.SystemAlertDialog( param );
	  }
  }

  public virtual void CreateWebView( OSPlatformData.CreateWebViewData param ) {
	  if( this.m_PluginSender != null ){
		  this.m_PluginSender.CreateWebView( param );
	  }
  }

  public virtual void DestroyWebView( OSPlatformData.DestroyWebViewData param ) {
	  if( this.m_PluginSender != null ){
		  this.m_PluginSender.DestroyWebView( param );
	  }
  }

  #endregion  // virtual public function
}
