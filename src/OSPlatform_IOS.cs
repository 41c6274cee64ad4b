/*
 * iOS platform with no plugin sender, so plugin queries return their empty or null fallbacks.
 * Quitting reboots to the Title scene instead of exiting the application.
 */
using UnityEngine;

public class OSPlatform_IOS : OSPlatform {

  #region override function

  protected override IOSPlatformPluginSender _CreatePluginSender() {
	  return null;
  }

  public override void QuitApplication() {
	  RebootApplication();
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
