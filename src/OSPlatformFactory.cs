/// <summary>
/// Chooses the concrete platform classes and builds plugin parameter objects. CreatePlatform always
/// returns a new Android platform, and CreatePluginReciver always makes the Android receiver on a
/// game object through MakeInstance, whatever device runs the code. The three data helpers copy
/// their arguments field by field into new OSPlatformData objects without checking them, so null
/// strings or zero sizes go straight into the returned object.
/// </summary>
public class OSPlatformFactory {
  #region user define function

  public static OSPlatform CreatePlatform() {
    OSPlatform os_platform = null;

    os_platform = new OSPlatform_Android();

    return os_platform;
  }

  public static OSPlatformPluginReciver CreatePluginReciver() {
    OSPlatformPluginReciver pluginReciver = null;

      pluginReciver = OSPlatformPluginReciver.MakeInstance<OSPlatformPluginReciver_Android>();

    return pluginReciver;
  }

  public static OSPlatformData.SystemAlertDialogData CreateSystemAlertDialog(
		  string title,
		  string message,
		  string okButton,
		  string okReturnObject,
		  string okReturnMethod,
		  string cancelButton,
		  string cancelReturnObject,
		  string cancelReturnMethod
		  ) {
	  return new OSPlatformData.SystemAlertDialogData {
		  title = title,
		  message = message,
		  okButton = okButton,
		  okReturnObject = okReturnObject,
		  okReturnMethod = okReturnMethod,
		  cancelButton = cancelButton,
		  cancelReturnObject = cancelReturnObject,
		  cancelReturnMethod = cancelReturnMethod
	  };
  }

  public static OSPlatformData.CreateWebViewData CreateCreateWebViewData(
		  int x,
		  int y,
		  int width,
		  int height,
		  string url,
		  string postData
		  ) {
	  return new OSPlatformData.CreateWebViewData {
		  x = x,
		  y = y,
		  width = width,
		  height = height,
		  url = url,
		  postData = postData
	  };
  }

  public static OSPlatformData.DestroyWebViewData CreateDestroyWebViewData(
		  string url
		  ) {
	  return new OSPlatformData.DestroyWebViewData {
		  url = url
	  };
  }
  
  #endregion  // user define function
}
