/*
 * Sets HUDPowSprite from an item code: OneShot and TB_OneShot show "HUDPow1", TB_OneShotEx shows
 * "HUDPow2", and every other code shows "HUDPow0".
 */
using UnityEngine;

public class HUDPow : MonoBehaviour
{
	public UISprite HUDPowSprite;

    public void SetUI(CRSystem.eItemCode _itemCode)
    {
        switch (_itemCode)
        { 
			case CRSystem.eItemCode.TB_OneShot:
            case CRSystem.eItemCode.OneShot:
				HUDPowSprite.spriteName = "HUDPow1";
                break;
			case CRSystem.eItemCode.TB_OneShotEx:
				HUDPowSprite.spriteName = "HUDPow2";
                break;
            default:
				HUDPowSprite.spriteName = "HUDPow0";
                break;
        }
    }
}
