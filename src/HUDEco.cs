/*
 * Sets HUDEcoSprite from an item code: BestOil or TB_BestOil shows "HUDEco1", and any other code
 * shows "HUDEco0".
 */
using UnityEngine;

public class HUDEco : MonoBehaviour 
{
	public UISprite HUDEcoSprite;

    public void SetUI(CRSystem.eItemCode _itemCode)
    {
        switch (_itemCode)
        { 
			case CRSystem.eItemCode.BestOil:
            case CRSystem.eItemCode.TB_BestOil:
				HUDEcoSprite.spriteName = "HUDEco1";
                break;
            default:
				HUDEcoSprite.spriteName = "HUDEco0";
                break;
        }
    }
}
