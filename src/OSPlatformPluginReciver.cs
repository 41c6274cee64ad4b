/*
 * Receives plugin callbacks on a game object named OSPlatform_PluginReciver, which the factory
 * creates lazily. It relays resume, restart-request and background events to the OSPlatform
 * singleton and logs each one when debug logging is on. UnityLog only echoes plugin messages to
 * the Unity console, and only when that flag is set.
 */
using UnityEngine;
using Om.Event;
using Om.Util;

public class OSPlatformPluginReciver : PluginReciver {
	#region member variable
	#region static

	protected static OSPlatformPluginReciver ms_Instance = null;

	public static OSPlatformPluginReciver instance {
		get {
			if( ms_Instance == null ) {
				ms_Instance = OSPlatformFactory.CreatePluginReciver();
			}

			return ms_Instance;
		}
	}

	#endregion  // static
	#endregion  // member variable
	#region static

	/// <summary>
	/// Generic so the factory can choose the platform-specific subclass while the game object keeps
	/// one fixed name.
	/// </summary>
	public static T MakeInstance<T>() where T : OSPlatformPluginReciver {
    return NNUtil.MakeGameObject< T >( "OSPlatform_PluginReciver", true );
  }

  #endregion  // static
  #region virtual function

  public virtual void UnityLog(string arg) {
		if( Glocalization.instance.spec.isDebugLog){
			Debug.Log ("[PluginLog] :" + arg);
		}
	}
	public virtual void OnResum( string arg ) {
		if( Glocalization.instance.spec.isDebugLog ){
			Debug.Log( this.name + "OnResum :" + arg );
		}
		OSPlatform.instance.OnResum();
  }

  public virtual void OnRequestRestart( string arg ) {
		if( Glocalization.instance.spec.isDebugLog){
			Debug.Log( this.name + "OnRequestRestart :" + arg );
    }

    OSPlatform.instance.OnRequestRestart( arg );
  }

  public virtual void OnBackground() {
		if( Glocalization.instance.spec.isDebugLog){
			Debug.Log( this.name + "OnBackground" );
		}
    OSPlatform.instance.OnBackground();
  }

  #endregion  // virtual function
}
