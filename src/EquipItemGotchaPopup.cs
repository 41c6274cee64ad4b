/*
 * Popup that shows the gold and trophy prices of the equipment gotcha and lets the player pay with
 * either. Create instantiates the prefab, records it as ms_Instance and keeps the result handle.
 * Each purchase path checks the balance and free inventory space, opens
 * EquipItemGotchaSuccessPopup when both allow it, and closes itself through OnExit, which reports
 * Done and destroys the object.
 */
using UnityEngine; 

public class EquipItemGotchaPopup : PopupBase
{
	#region static function
	public static EquipItemGotchaPopup ms_Instance = null;

	public static EquipItemGotchaPopup Create(PopupStd.ResultHandle resultHandle)
	{
		GameObject prefab = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefabs/EquipItemGotchaPopup")) as GameObject;


		// When an object tagged Popup exists, the prefab is parented under it with its local
		// transform reset; otherwise it stays at the scene root.
		GameObject pa = GameObject.FindGameObjectWithTag("Popup");
		if (pa!= null)
		{
			prefab.transform.parent = pa.transform;
			prefab.transform.localPosition = new Vector3(0.0f,0.0f,-5.0f);
			prefab.transform.localRotation = Quaternion.identity;
			prefab.transform.localScale = Vector3.one;
		}

		// A second Create overwrites ms_Instance, after which ReleaseObject destroys only the
		// newest popup.
		ms_Instance = prefab.GetComponent<EquipItemGotchaPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.Init(); 

		return ms_Instance;
	}
	#endregion

	#region member variable
	public UILabel GoldCost;
	public UILabel TrophyCost;
	#endregion

	private void Init()
	{
		GoldCost.text = EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaGold.ToString();
		TrophyCost.text = EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaTrophy.ToString();
	}

	#region member function
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}

		DestroyImmediate(ms_Instance.gameObject);

		ms_Instance = null;
	}

	public void OnExit()
	{
		SendResult(PopupResult.eResultType.Done, null);
		ReleaseObject();
	}

	private void OnGoldGotcha()
	{
		if (PlayerDataBase.instance.goldAmount >= EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaGold)
		{
			// The inventory counts as full once the item count reaches its capacity, in which case
			// the player is told and the popup closes without a purchase.
			if (CRSystem.instance.itemInventory.GetEquipItemCount() >= CRSystem.instance.itemInventory.inventorycount)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull");
				OnExit();
			}
			else
			{
				// This must run before OnExit, because ReleaseObject sets ms_Instance to null and
				// its result handle could no longer be read.
				EquipItemGotchaSuccessPopup.Create( EquipItemDefines.eGotchaType.GoldGotcha, ms_Instance.m_ResultHandle, true, null);
				OnExit();
			}
		}
		else
		{
			// Passes this object together with the handler name OnBuyGold to the confirm popup.
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
		}
	}

	private void OnPremiumGotcha()
	{
		if (PlayerDataBase.instance.trophyCount >= EquipItem.EquipItemDataBase.instance.m_EquipItemCost.GotchaTrophy)
		{
			if (CRSystem.instance.itemInventory.GetEquipItemCount() >= CRSystem.instance.itemInventory.inventorycount)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull");
				OnExit();
			}
			else
			{
				EquipItemGotchaSuccessPopup.Create(EquipItemDefines.eGotchaType.PremiumGotcha, ms_Instance.m_ResultHandle, true, null);
				OnExit();
			}
		}
		else
		{
			// Uses the YesNo style, where the gold path uses OkCancel.
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
		}
	}

	private void OnBuyGold()
	{
		Vector3 position = new Vector3(0, 0, -400);
		GoldMain.Create(position);

		OnExit();
	}

	private void OnBuyTrophy()
	{
		Vector3 position = new Vector3(0, 0, -150);
		ShopTrophy.Create(position, HTTP.instance.accountSeq);

		OnExit();
	}
	#endregion
}
