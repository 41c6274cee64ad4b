using UnityEngine;

/// <summary>
/// Notice of what the latest update brought; it only reports Done when closed.
/// </summary>
public class UpdateNotifyPop : PopupBase
{
	private static UpdateNotifyPop ms_Instance = null;

	public static UpdateNotifyPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/UpdateNotifyPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, -5f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		ms_Instance = obj.GetComponent<UpdateNotifyPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	void OnExit()
	{
		// The result goes out before the popup is destroyed.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
