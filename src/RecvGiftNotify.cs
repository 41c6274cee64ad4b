/*
 * Shows a notice that a gift was received; OK sends a Done result and closes it.
 */
using UnityEngine;
using System;

public class RecvGiftNotify : PopupBase
{
	private static RecvGiftNotify ms_Instance = null;
	
	public static RecvGiftNotify Create( PopupStd.ResultHandle resultHandle )
	{
		// Closing any earlier notice first keeps only one of them open.
		ReleaseObject();

		GameObject newPopup = MonoBehaviour.Instantiate( Resources.Load("UI/Prefabs/RecvGiftNotifyPop") ) as GameObject;

		GameObject popupRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		if( popupRoot != null )
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0,0,-5);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}
		
		ms_Instance = newPopup.GetComponent< RecvGiftNotify >();
		
		ms_Instance.m_ResultHandle = resultHandle;		
		
		return ms_Instance;
	}
	
	
	public static void ReleaseObject()
	{
		if( ms_Instance == null )
		{
			return;
		}
	
		UnityEngine.Object.DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	void OnOK()
	{
		// The result goes out before ReleaseObject destroys this object immediately.
		SendResult( PopupResult.eResultType.Done, null );		
	
		ReleaseObject();
	}
}
