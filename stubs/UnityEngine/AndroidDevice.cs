using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Stand-in for the Android device's Java side behind the game's JavaPluginMainActivity: a device
	// with no cheat tool. It answers the calls the game reads ("osPlatform", "draveLioervice"), shows
	// its web views, dialogs and exit popup on standard output, and sends back, by object name as
	// UnitySendMessage does, the callbacks the game's receivers wait for. Every other call does
	// nothing and answers the type's default.
	public static class AndroidDevice
	{
		// The version of the installed app, as the package reports it.
		public static string AppVersion = "1.0.0";

		// The addresses of the web views on the screen.
		public static readonly List<string> WebViews = new List<string>();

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
					// The dialog shows its title and text; the player presses its OK button.
					Console.WriteLine("[dialog] " + args[0] + ": " + args[1] + " [" + args[2] + "]");
					UnitySendMessage((string)args[3], (string)args[4], string.Empty);
					return null;
				case "osPlatform.CreateWebView":
					// The page is shown at its address until the game destroys its view.
					WebViews.Add((string)args[4]);
					Console.WriteLine("[web view] " + args[4] + (args[5] == null ? string.Empty : " (post " + args[5] + ")"));
					return null;
				case "osPlatform.DestroyWebView":
					if (WebViews.Remove((string)args[0]))
					{
						Console.WriteLine("[web view closed] " + args[0]);
					}
					return null;
				case "draveLioervice.ShowExitPopup":
					// The publisher's exit popup; the player chooses to quit.
					Console.WriteLine("[exit popup] Quit: Do you want to quit the game? [Quit]");
					UnitySendMessage("OSPlatform_PluginReciver", "QuitApplication", string.Empty);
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
