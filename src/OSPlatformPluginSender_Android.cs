/*
 * Forwards platform requests to a Java object, fetched from the main activity plugin under the
 * name osPlatform, calling its methods by name. StartUp must run before any other call, because
 * every method uses the cached object; OSPlatform calls it right after creating the sender. Return
 * values go straight back to the caller unchanged.
 */
using UnityEngine;

public class OSPlatformPluginSender_Android : IOSPlatformPluginSender {

  #region member variable

  protected AndroidJavaObject m_JavaObject;

  #endregion  // member variable
  #region override function

  public virtual void StartUp() {
	  this.m_JavaObject = JavaPluginMainActivity.instance.GetStaticObject( "osPlatform" );
  }

  #endregion  // override function
  #region virtual public function

  public virtual string GetAppVersion() {
	  return this.m_JavaObject.Call< string >( "GetAppVersion" );
  }

  public virtual byte[] GetSystemSecretKey() {
    byte[] sign = this.m_JavaObject.Call< byte[] >( "GetSystemSecretKey" );
	  
    return sign;
  }

  public virtual string CheckHack() {
	  string appState = this.m_JavaObject.Call< string >( "CheckHack" );
	  
    return appState;
  }

  public virtual void SystemAlertDialog(OSPlatformData.SystemAlertDialogData param) {
	  // The argument order must match the Java method's parameter list, because the call is
	  // resolved at runtime by name and argument types.
	  this.m_JavaObject.Call(
		  "SystemAlertDialog",
		  param.title,
		  param.message,
		  param.okButton,
		  param.okReturnObject,
		  param.okReturnMethod,
		  param.cancelButton,
		  param.cancelReturnObject,
		  param.cancelReturnMethod
		  );
  }

  public virtual void CreateWebView(OSPlatformData.CreateWebViewData param) {
	  this.m_JavaObject.Call(
		  "CreateWebView",
		  param.x,
		  param.y,
		  param.width,
		  param.height,
		  param.url,
		  param.postData
		  );
  }

  public virtual void DestroyWebView(OSPlatformData.DestroyWebViewData param) {
	  this.m_JavaObject.Call(
		  "DestroyWebView",
		  param.url
		  );
  }

  #endregion  // virtual public function
}
