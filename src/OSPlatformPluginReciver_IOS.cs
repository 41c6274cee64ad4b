/*
 * iOS plugin receiver whose overrides only call the base relays. Its added QuitApplication hands
 * off to the platform singleton, and the iOS platform class turns that quit into a reboot.
 */
using Om.Event;
using Om.Util;

public class OSPlatformPluginReciver_IOS : OSPlatformPluginReciver {

  #region override function

  public override void UnityLog(string arg) {
		base.UnityLog(arg);
  }

  public override void OnResum( string arg ) {
	  base.OnResum( arg );
  }
  
  public override void OnRequestRestart( string arg ) {
	  base.OnRequestRestart( arg );
  }
  
  public override void OnBackground() {
	  base.OnBackground();
  }
  
  #endregion  // override function
  #region system function

  public virtual void QuitApplication( string arg ) {
	  OSPlatform.instance.QuitApplication();
  }

  #endregion  // system function
}
