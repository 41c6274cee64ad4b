/*
 * Lazily created singleton holding the game's reactions to platform events. It resets cached
 * received data and shared databases for a reboot, pauses the player when the app goes to the
 * background, and does nothing on resume.
 */
using Om.Util;
using UnityEngine;

public class OSPlatformProcessInvoker {
  #region member variable
  #region static

  protected static OSPlatformProcessInvoker ms_Instance = null;

  public static OSPlatformProcessInvoker instance {
    get {
      if( ms_Instance == null ) {
        ms_Instance = InstanceMaker.instance.MakeInstance< OSPlatformProcessInvoker >();
      }

      return ms_Instance;
    }
  }

  #endregion  // static
  #endregion  // member variable
  #region virtual function

  /// <summary>
  /// 싱굴턴 모듈 리셋.
  /// </summary>	
  public virtual void ResetSingletoneModule() {
	  HTTP_Recv.instance.RemoveRecvData ();
	  // Cleared by assigning null, unlike the other modules here, which are reset in place.
	  CRSystem.instance = null;
	  SocialPlatformDataBase.instance.Reset();
	  CarInfoManager.instance.Reset();
    EventDataBase.instance.Reset();
  }

  public virtual void OnResum() {

  }

  public virtual void OnBackground() {
	  Player.instance.PressedPauseButton();
  }

  #endregion  // virtual function
}
