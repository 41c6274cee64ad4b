/*
 * Shows the trophy store popup and runs a purchase from it. Create replaces any open store, places
 * the prefab under the Popup-tagged object and fills the labels. A button selects a product and
 * opens a confirm popup whose Ok starts DoPurchase, which runs the billing processor and shows any
 * error. After the player's own purchase it refreshes the user info from the server, and it always
 * ends with a completion message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The trophy store: the six trophy products of StorePayDataBase, bought with real money for the
/// player or, when the target account is another player's, sent to that player as a present. Only
/// one is open at a time.
/// </summary>
public class ShopTrophy : Generic_ShopTrophy
{
	/// <summary>
	/// Slot i is shown by trophyLabel[i] and priceLabel[i] and bought through OnBuyTrophy_(i+1), so
	/// this order must stay in step with the prefab's buttons.
	/// </summary>
	static readonly StorePayDataBase.eItemCode[] ms_ItemCodes =
	{
		StorePayDataBase.eItemCode.ShopItem_1,
		StorePayDataBase.eItemCode.ShopItem_2,
		StorePayDataBase.eItemCode.ShopItem_3,
		StorePayDataBase.eItemCode.ShopItem_4,
		StorePayDataBase.eItemCode.ShopItem_5,
		StorePayDataBase.eItemCode.ShopItem_6,
	};

	static ShopTrophy ms_Instance = null;

	public UILabel[] trophyLabel;
	public UILabel[] priceLabel;

	protected long m_TargetAccountSeq;
	protected StorePayData m_SelectData;

	public static ShopTrophy getThis
	{
		get { return ms_Instance; }
	}

	/// <summary>
	/// Opens the store for sending a present whenever targetAccountSeq differs from the player's
	/// own account; Create(Vector3) always targets the player.
	/// </summary>
	public static ShopTrophy Create(long targetAccountSeq)
	{
		return Create(new Vector3(0f, 0f, -110f), targetAccountSeq);
	}

	public static ShopTrophy Create(Vector3 position)
	{
		return Create(position, HTTP.instance.accountSeq);
	}

	public static ShopTrophy Create(Vector3 position, long targetAccountSeq)
	{
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/ShopTrophyMain")) as GameObject;
		// Without a Popup-tagged object, the store stays at the scene root with only its local
		// position set.
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
		obj.transform.localPosition = position;

		ms_Instance = obj.GetComponent<ShopTrophy>();
		ms_Instance.m_TargetAccountSeq = targetAccountSeq;
		ms_Instance.Init();
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	protected bool isPresent
	{
		get { return m_TargetAccountSeq != HTTP.instance.accountSeq; }
	}

	void Init()
	{
		StorePayDataBase dataBase = StorePayDataBase.instance;
		// Bounded by both lengths, so a prefab with fewer than six trophy labels still works;
		// priceLabel must hold at least as many entries as the slots that are shown.
		for (int i = 0; i < ms_ItemCodes.Length && i < trophyLabel.Length; ++i)
		{
			StorePayData data = dataBase.GetDataByItemCode(ms_ItemCodes[i]);
			trophyLabel[i].text = data.trophyCount.ToString();
			// Price and currency type are joined by one space, so 4.99 with a type ABC shows as
			// "4.99 ABC".
			priceLabel[i].text = string.Format("{0} {1}", data.GetPrice(dataBase.priceCurrencyType), dataBase.priceCurrencyType);
		}
	}

	void OnExitButton()
	{
		ReleaseObject();
	}

	void OnBuyTrophy_1() { SelectItem(0); }
	void OnBuyTrophy_2() { SelectItem(1); }
	void OnBuyTrophy_3() { SelectItem(2); }
	void OnBuyTrophy_4() { SelectItem(3); }
	void OnBuyTrophy_5() { SelectItem(4); }
	void OnBuyTrophy_6() { SelectItem(5); }

	void SelectItem(int index)
	{
		// The selection is kept in m_SelectData, so the last button pressed before Ok decides what
		// is bought.
		m_SelectData = StorePayDataBase.instance.GetDataByItemCode(ms_ItemCodes[index]);
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyOk", string.Empty, isPresent ? "SendTrophyConfirm" : "BuyTrophyConfirm", m_SelectData.trophyCount);
	}

	void BuyOk()
	{
		StartCoroutine(DoPurchase());
	}

	IEnumerator DoPurchase()
	{
		Loading.Create("ShopTrophyPurchase");

		BillingProcessor processor = BillingProcessor.MakeInstance();
		if (isPresent)
		{
			yield return StartCoroutine(processor.PurchaseSendPresent(m_SelectData.itemName, m_TargetAccountSeq));
		}
		else
		{
			yield return StartCoroutine(processor.PurchaseProcess(m_SelectData.itemName));
		}
		// The result is read before DestroyInstance, and the loading screen is released before any
		// popup appears.
		ResponseResult processorResult = processor.result;
		processor.DestroyInstance();

		Loading.ReleaseObject();

		if (!processorResult.isSuccess)
		{
			BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, errorData.errorCode);
			yield break;
		}

		if (!isPresent)
		{
			// The store's trophies are counted by the server; the balance is read back from it.
			NetQuery.UserInfo query = new NetQuery.UserInfo();
			query.Build();
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
			// If the refresh fails after a completed payment, the reboot popup opens instead of
			// the completion message.
			if (!dispatcherResult.isSuccess)
			{
				RebootApplicationPopup.Create();
				yield break;
			}
			CRSystem.instance.SetUserInfo(dispatcherResult.GetReciveData<NetRecive.UserInfo>(), false);
		}

		CompleteBuyMent.Create(new Vector3(0f, 0f, -500f), new Color(0f, 0f, 0f, 0.5f), isPresent ? "SendPresentComplete" : "BuyComplete");
	}
}
