/*
 * Plain parameter objects for plugin calls: alert text plus callback object and method names for
 * each button, a web view rectangle with URL and post data, and the URL of a web view to destroy.
 */
namespace OSPlatformData {
    public class SystemAlertDialogData {
	  public string title;
	  public string message;
	  public string okButton;
	  public string okReturnObject;
	  public string okReturnMethod;
	  public string cancelButton;
	  public string cancelReturnObject;
	  public string cancelReturnMethod;
	}

	public class CreateWebViewData {
	  public int x;
	  public int y;
	  public int width;
	  public int height;
	  public string url;
	  public string postData;
	}

	public class DestroyWebViewData {
	  public string url;
	}
}
