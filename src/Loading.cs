using UnityEngine;

/// <summary>
/// The loading overlay shown while the game waits. One at a time: Create shows it (or changes the
/// text of the one shown) with the localized text of a string code, ReleaseObject takes it away.
/// </summary>
public class Loading : MonoBehaviour
{
	public UILabel m_Label;

	protected string m_LabelText = string.Empty;

	protected static Loading ms_CurrentLoading = null;

	/// <summary>
	/// The overlay shown now, or null.
	/// </summary>
	public static Loading currentLoading
	{
		get { return ms_CurrentLoading; }
	}

	/// <summary>
	/// The string code the overlay was created with, to create it again the same way.
	/// </summary>
	public string CurrentLabelText
	{
		get { return m_LabelText; }
	}

	/// <summary>
	/// Shows the overlay in front of the UI under the object tagged Popup. The text is the
	/// localized text of stringCode, a format that args fill when given.
	/// </summary>
	public static void Create(string stringCode = null, params object[] args)
	{
		if (ms_CurrentLoading == null)
		{
			GameObject loadingObject = Instantiate(Resources.Load("UI/Prefabs/Loading")) as GameObject;
			GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
			if (popupRoot != null)
			{
				loadingObject.transform.parent = popupRoot.transform;
				loadingObject.transform.localPosition = new Vector3(0, 0, -300);
				loadingObject.transform.localRotation = Quaternion.identity;
				loadingObject.transform.localScale = Vector3.one;
			}
			ms_CurrentLoading = loadingObject.GetComponent<Loading>();
		}

		ms_CurrentLoading.m_LabelText = stringCode ?? string.Empty;
		string text = Localization.instance.Get(ms_CurrentLoading.m_LabelText);
		if (args != null && args.Length > 0)
		{
			text = string.Format(text, args);
		}
		ms_CurrentLoading.m_Label.text = text;
	}

	public static void ReleaseObject()
	{
		if (ms_CurrentLoading != null)
		{
			DestroyImmediate(ms_CurrentLoading.gameObject);
		}
		ms_CurrentLoading = null;
	}
}
