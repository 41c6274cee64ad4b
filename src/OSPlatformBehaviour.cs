/*
 * Lazily creates one game-object component whose Update runs every frame and checks for the Escape
 * key, which Unity reports for the Android back button. When that key is released, it asks the
 * service to show its exit popup.
 */
using Om.Util;
using UnityEngine;

public class OSPlatformBehaviour : MonoBehaviour {
	
	#region member variable
	#region static
	
	protected static OSPlatformBehaviour ms_Instance = null;
	
	public static OSPlatformBehaviour instance {
		get {
			if( ms_Instance == null ) {
				ms_Instance = InstanceMaker.instance.MakeGameObject< OSPlatformBehaviour >();
			}
			
			return ms_Instance;
		}
	}
	
	#endregion  // static
	
	protected bool m_IsExitPopUp;
	
	#region popup check
	
	#region application exit
	
	private void Update() {
		// android back key
		if( Input.GetKeyUp( KeyCode.Escape ) ) {
			DraveLioervice.instance.ShowExitPopup();
		}
	}
	
	#endregion  // application exit
	#endregion  // popup check
	#endregion  // member variable

}
