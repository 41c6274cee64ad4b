namespace UnityEngine
{
	// Stand-in for the Android device's Java side behind the game's JavaPluginMainActivity: a device
	// with no cheat tool. It answers the calls the game reads ("osPlatform", "draveLioervice") and
	// sends back, by object name as UnitySendMessage does, the callbacks the game's receivers wait
	// for. Every other call does nothing and answers the type's default.
	public static class AndroidDevice
	{
		// The version of the installed app, as the package reports it.
		public static string AppVersion = "1.0.0";

		public static object Answer(string className, string methodName, object[] args)
		{
			if (className == "JavaPluginMainActivity")
			{
				// The activity's static plugin objects, by name.
				return new AndroidJavaObject(methodName);
			}
			switch (className + "." + methodName)
			{
				case "osPlatform.CheckHack":
					return string.Empty;
				case "osPlatform.GetAppVersion":
					return AppVersion;
				case "osPlatform.SystemAlertDialog":
					// The player presses the dialog's OK button.
					UnitySendMessage((string)args[3], (string)args[4], string.Empty);
					return null;
				case "draveLioervice.ShowNotice":
					UnitySendMessage("DraveLioervice_PluginReciver", "OnOkShowNotice", string.Empty);
					return null;
				case "draveLioervice.Webview":
					UnitySendMessage("DraveLioervice_PluginReciver", "OnCloseWebview", string.Empty);
					return null;
				case "draveLioervice.SecurityInit":
					// The security check passes the token on unchanged.
					return args[0];
			}
			return null;
		}

		static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
			{
				Debug.LogWarning("UnitySendMessage: no object " + objectName + " for " + methodName);
				return;
			}
			go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
