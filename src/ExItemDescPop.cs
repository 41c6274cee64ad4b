using UnityEngine;

/// <summary>
/// Description of the shop's extra items, shown from the shop's notify stage; it only reports Done when closed.
/// </summary>
public class ExItemDescPop : PopupBase
{
	private static ExItemDescPop ms_Instance = null;

	public static ExItemDescPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/ExItemDescPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, -5f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		ms_Instance = obj.GetComponent<ExItemDescPop>();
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
