/*
 * Creates the OptionMain prefab as a popup under the Popup-tagged object and tracks it in a static
 * field. A later Create or ReleaseObject can then destroy it. Create returns the OptionMain
 * component itself, placed at local z -5.
 */
using UnityEngine;

//------------------------------------------------------------------*/

public class SystemOptionPop : PopupBase
{
	//----------------------------------------------------------------------------*/
	protected static OptionMain ms_OptionMain = null; // 인스턴스.

	//----------------------------------------------------------------------------*/
	public static OptionMain Create( PopupStd.ResultHandle resultHandle )
	{  // 생성..
		ReleaseObject();
		
		GameObject go = Instantiate( Resources.Load("UI/Prefabs/OptionMain") ) as GameObject;

		GameObject popup = GameObject.FindGameObjectWithTag("Popup");
		if(popup == null)
		{
			// Logs an error when no Popup-tagged object exists.
			Debug.LogError("SystemOptionPop Create");
		}
		
		go.transform.parent = popup.transform;
		go.transform.localPosition = new Vector3( 0.0f, 0.0f, -5.0f );
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		ms_OptionMain = go.GetComponent<OptionMain>();
		return ms_OptionMain;
	}

	//----------------------------------------------------------------------------*/
	public static void ReleaseObject()
	{  // 소멸..
		// Destroys the tracked OptionMain when one is held.
		if( ms_OptionMain != null )
		{
			DestroyImmediate( ms_OptionMain.gameObject );
		}
	}

	//----------------------------------------------------------------------------*/
	private void OnExit()
	{
		// Destroys the tracked popup without sending any popup result.
		ReleaseObject();
	}
}
