/*
 * Android plugin receiver that keeps the base event relays unchanged and adds QuitApplication.
 * Through it the plugin can ask the platform singleton to log out and quit the app.
 */
using Om.Event;
using Om.Util;

public class OSPlatformPluginReciver_Android : OSPlatformPluginReciver {

  #region override function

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
