/*
 * Sets HUDSensorSprite from an item code: FrontSensor and TB_FrontSensor show "HUDSensor1",
 * TB_FrontSensorEx shows "HUDSensor2", and every other code shows "HUDSensor0".
 */
using UnityEngine;

public class HUDSensor : MonoBehaviour
{
	public UISprite HUDSensorSprite;

    public void SetUI(CRSystem.eItemCode _itemCode)
    {
        switch (_itemCode)
        {
			case CRSystem.eItemCode.FrontSensor:
            case CRSystem.eItemCode.TB_FrontSensor:
				HUDSensorSprite.spriteName = "HUDSensor1";
				break;
			case CRSystem.eItemCode.TB_FrontSensorEx:
				HUDSensorSprite.spriteName = "HUDSensor2";
				break;
            default:
				HUDSensorSprite.spriteName = "HUDSensor0";
                break;
        }
    }
}
