/*
 * Android platform that supplies the Android plugin sender so plugin calls reach Java. It
 * otherwise keeps the base behaviour, so quitting logs out and exits the application.
 */
using UnityEngine;

public class OSPlatform_Android : OSPlatform {

  #region override function

  protected override IOSPlatformPluginSender _CreatePluginSender() {
	  return new OSPlatformPluginSender_Android();
  }

  public override void QuitApplication() {
	  base.QuitApplication();
  }

  public override void OnResum() {
	  base.OnResum();
  }
  
  public override void OnRequestRestart( string message ) {
	  base.OnRequestRestart( message );
  }
  
  public override void OnBackground() {
	  base.OnBackground();
  }

  #endregion  // override function
}
