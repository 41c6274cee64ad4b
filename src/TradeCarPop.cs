/*
 * Runs the trade-car popup. Init splits all cars into owned ones that can be given up and unowned
 * tradeable ones that can be received. The Next buttons cycle through each list, and Trade asks
 * for confirmation before the trade request is sent. The reply arrives through
 * TradeBuyCompleteServer or TradeBuyFailServer; success updates the car data and trophy count,
 * reports the received car and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The trade-car event: one owned car is given up for a tradeable car not yet owned, which takes
/// over the given car's class. Ok carries the new car; closing without a trade reports Cancel.
/// </summary>
public class TradeCarPop : PopupBase
{
	public enum eLabel
	{
		SellCar = 0,
		BuyCar,

		MaxCount,
	}

	/// <summary>
	/// Indexed by eLabel, so it needs at least MaxCount entries.
	/// </summary>
	public UILabel[] labels;

	private static TradeCarPop ms_Instance = null;

	protected List<CarDynamicData> m_SellCarList = new List<CarDynamicData>();
	protected List<CarDynamicData> m_BuyCarList = new List<CarDynamicData>();
	protected int m_SellIndex = 0;
	protected int m_BuyIndex = 0;

	public static TradeCarPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/TradeCarPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, -10f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		ms_Instance = obj.GetComponent<TradeCarPop>();
		ms_Instance.m_ResultHandle = resultHandle;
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

	void Init()
	{
		// An owned car never lands in the buy list, because the else branch only runs for cars not
		// owned.
		foreach (CarDynamicData carData in CarInfoManager.instance.carInfoArrayContainer)
		{
			if (carData.isHaveCar)
			{
				m_SellCarList.Add(carData);
			}
			else if (carData.isPossibleTradeCar)
			{
				m_BuyCarList.Add(carData);
			}
		}
		UpdateUI();
	}

	protected CarDynamicData sellCar
	{
		// Null when the list is empty, which UpdateUI shows as an empty label.
		get { return m_SellCarList.Count == 0 ? null : m_SellCarList[m_SellIndex]; }
	}

	protected CarDynamicData buyCar
	{
		get { return m_BuyCarList.Count == 0 ? null : m_BuyCarList[m_BuyIndex]; }
	}

	void UpdateUI()
	{
		labels[(int)eLabel.SellCar].text = (sellCar == null) ? string.Empty : Localization.instance.Get(sellCar.carNameCode) + " " + sellCar.userCarClassType;
		labels[(int)eLabel.BuyCar].text = (buyCar == null) ? string.Empty : Localization.instance.Get(buyCar.carNameCode);
	}

	void OnNextSellCar()
	{
		// Max(1, count) keeps the modulo off zero: with three cars the index runs 0, 1, 2, 0, and
		// with none it stays 0.
		m_SellIndex = (m_SellIndex + 1) % Mathf.Max(1, m_SellCarList.Count);
		UpdateUI();
	}

	void OnNextBuyCar()
	{
		m_BuyIndex = (m_BuyIndex + 1) % Mathf.Max(1, m_BuyCarList.Count);
		UpdateUI();
	}

	void OnTrade()
	{
		// The last owned car cannot be given away.
		if (m_SellCarList.Count < 2 || buyCar == null)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "DontTryTradeCar");
			return;
		}
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "TradeOk", string.Empty, "TradeCarConfirm", Localization.instance.Get(sellCar.carNameCode), Localization.instance.Get(buyCar.carNameCode));
	}

	void TradeOk()
	{
		Loading.Create("TradeBuyCar");
		// Sends the received car's index along with the given car's index, its sequence and its
		// class as text.
		Generic_HTTP.TradeBuyCar(gameObject, HTTP_Recv.instance.WaitForTradeBuy, buyCar.index, sellCar.index, sellCar.carSeq, sellCar.userCarClassType.ToString());
	}

	void TradeBuyCompleteServer()
	{
		Loading.ReleaseObject();

		HTTP_TradeBuy packet = (HTTP_TradeBuy)HTTP_Recv.instance.GetRecvData("HTTP_TradeBuy");
		// The bought car is held in a local before UpdateServerData runs, and that is the car
		// SendResult reports.
		CarDynamicData boughtCar = buyCar;
		CarInfoManager.UpdateServerData(packet, boughtCar, sellCar, sellCar.userCarClassType);
		PlayerDataBase.instance.trophyCount = packet.remainTrophyCnt;

		// The result goes out before ReleaseObject destroys the popup.
		SendResult(PopupResult.eResultType.Ok, boughtCar);
		ReleaseObject();
	}

	void TradeBuyFailServer(string errorCode)
	{
		// On failure the popup stays open with its selections, so the player can retry or exit.
		Loading.ReleaseObject();
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, errorCode);
	}

	void OnExit()
	{
		SendResult(PopupResult.eResultType.Cancel);
		ReleaseObject();
	}
}
