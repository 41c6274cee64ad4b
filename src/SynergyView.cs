/*
 * Shows a driver's synergy text and portrait for a client index, looked up in DriverDataBase.
 */
using UnityEngine;

public class SynergyView : MonoBehaviour {
	
	public UILabel synergyType;			// 시너지 타입
	public UISprite synergyDriver;		// 시너지 대상 드라이버

	// Use this for initialization
	public void InitSynergyViewer(long idx) {
	
		DriverData driverData = DriverDataBase.inst.GetDriverDataFromClientIndex(idx);

		// An unknown index leaves the label and sprite as they were.
		if (driverData != null)
		{
			// The localized text "synergy_" plus the type is used as a format string, with the
			// synergy value as its argument.
			synergyType.text = string.Format(Localization.instance.Get("synergy_" + driverData.synergyType), driverData.synergyValue);
			synergyDriver.atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic","Atlas_DriverPic");
			synergyDriver.spriteName = "PTDriverPc"+idx;
		}
		
	}

}
