/*
 * Creates the event car success popup from its prefab under the Popup root, offset left and toward
 * the front, scaled up, and kept in a public static slot. OnExit sends Ok through the result
 * handler and then destroys the popup immediately.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////
//
// GetEventCarSuccessPopup
//
// 이벤트 차량을 구하는 팝업 (뽑기 팝업에서 첫 획득)
//
////////////////////////////////////////////////////////////////////
public class GetEventCarSuccessPopup : PopupBase
{
	//////////////////////////////////////////////////////////////
	// singleton
	public static GetEventCarSuccessPopup ms_Instance = null;

	//////////////////////////////////////////////////////////////
	// instance functions
	public static GetEventCarSuccessPopup Create(PopupStd.ResultHandle resultHandle)
	{
		GameObject _go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefabs/GetEventCarSuccessPopup"));
		GameObject _root = GameObject.FindGameObjectWithTag("Popup");
		if( _root != null )
		{
			_go.transform.parent = _root.transform;
			_go.transform.localPosition = new Vector3(-50f, 0f, -150f);
			_go.transform.localRotation = Quaternion.identity;
			_go.transform.localScale = Vector3.one;
			// The scale is reset to one and then multiplied, giving a final scale of 1.3 on each
			// axis; this happens only when the root was found.
			_go.transform.localScale *= 1.3f;
		}

		ms_Instance = _go.GetComponent<GetEventCarSuccessPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
			return;
		
		// DestroyImmediate removes the object at once instead of at the end of the frame.
		GameObject.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}
	
	public void OnExit()
	{
		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}
}
