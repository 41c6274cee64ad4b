using UnityEngine;

/// <summary>
/// The game's main activity on the device's Java side. Each plugin ("osPlatform",
/// "socialPlatform", "draveLioervice") is a static object of that activity.
/// </summary>
public class JavaPluginMainActivity
{
	protected static JavaPluginMainActivity ms_Instance = null;

	public static JavaPluginMainActivity instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = new JavaPluginMainActivity();
			}

			return ms_Instance;
		}
	}

	protected AndroidJavaClass m_MainActivity;

	public JavaPluginMainActivity()
	{
		m_MainActivity = new AndroidJavaClass("JavaPluginMainActivity");
	}

	public AndroidJavaObject GetStaticObject(string name)
	{
		return m_MainActivity.GetStatic<AndroidJavaObject>(name);
	}
}
