/*
 * Runs the driver trade popup against the server. Create starts RequestTradeInfo, which fetches
 * the sell list and then the buy list before the labels are filled. The Next buttons cycle through
 * both lists, Trade asks for confirmation, and TradeOk starts RequestTrade. A successful trade
 * updates the driver ownership flags, the sold and received driver numbers and the trophy count,
 * then reports Ok and closes; a failed fetch reports Cancel and closes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Character trade: one owned driver is sold back for trophies and another bought with them. The
/// two lists come from the server when the popup opens; a finished trade reports Ok.
/// </summary>
public class TradeCharacterPop : PopupBase
{
	public enum eLabel
	{
		SellDriver = 0,
		SellTrophy,
		BuyDriver,
		BuyTrophy,

		MaxCount,
	}

	public UILabel[] labels;

	private static TradeCharacterPop ms_Instance = null;

	protected NetRecive.CharacterRewardSellInfo m_SellInfo;
	protected NetRecive.CharacterRewardBuyInfo m_BuyInfo;
	protected int m_SellIndex = 0;
	protected int m_BuyIndex = 0;

	public static TradeCharacterPop Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/TradeCharacterPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, -10f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		ms_Instance = obj.GetComponent<TradeCharacterPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		// There is no Init here: the labels keep their prefab text until both lists have arrived.
		ms_Instance.StartCoroutine(ms_Instance.RequestTradeInfo());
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

	IEnumerator RequestTradeInfo()
	{
		Loading.Create("CharacterRewardInfo");

		NetQuery.CharacterRewardSellInfo sellQuery = new NetQuery.CharacterRewardSellInfo();
		sellQuery.Build();
		NetDispatcherResult sellResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(sellQuery, sellResult));

		NetQuery.CharacterRewardBuyInfo buyQuery = new NetQuery.CharacterRewardBuyInfo();
		buyQuery.Build();
		NetDispatcherResult buyResult = new NetDispatcherResult();
		// The buy list is requested only after the sell list succeeds; otherwise buyResult is
		// never dispatched, and the sell error is the one shown.
		if (sellResult.isSuccess)
		{
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(buyQuery, buyResult));
		}

		Loading.ReleaseObject();

		// The error popup shows the code of whichever request failed first, and OnExit then
		// reports Cancel and destroys this popup.
		if (!sellResult.isSuccess || !buyResult.isSuccess)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, sellResult.isSuccess ? buyResult.errorCode : sellResult.errorCode);
			OnExit();
			yield break;
		}

		m_SellInfo = sellResult.GetReciveData<NetRecive.CharacterRewardSellInfo>();
		m_BuyInfo = buyResult.GetReciveData<NetRecive.CharacterRewardBuyInfo>();
		UpdateUI();
	}

	protected int sellCount
	{
		// Returns 0 when the info or its list is missing, which blocks trading and leaves the
		// labels untouched.
		get { return (m_SellInfo == null || m_SellInfo.myCharacterSellList == null) ? 0 : m_SellInfo.myCharacterSellList.Length; }
	}

	protected int buyCount
	{
		get { return (m_BuyInfo == null || m_BuyInfo.characterRewardList == null) ? 0 : m_BuyInfo.characterRewardList.Length; }
	}

	void UpdateUI()
	{
		if (sellCount > 0)
		{
			labels[(int)eLabel.SellDriver].text = m_SellInfo.characterName(m_SellIndex);
			labels[(int)eLabel.SellTrophy].text = m_SellInfo.getSell_reward_trophy_cnt(m_SellIndex).ToString();
		}
		if (buyCount > 0)
		{
			labels[(int)eLabel.BuyDriver].text = m_BuyInfo.characterName(m_BuyIndex);
			labels[(int)eLabel.BuyTrophy].text = m_BuyInfo.getBuy_trophy_cnt(m_BuyIndex).ToString();
		}
	}

	void OnNextSellDriver()
	{
		// Wraps around like the buy side: with two drivers the index alternates 0, 1, 0, and with
		// none it stays 0.
		m_SellIndex = (m_SellIndex + 1) % Mathf.Max(1, sellCount);
		UpdateUI();
	}

	void OnNextBuyDriver()
	{
		m_BuyIndex = (m_BuyIndex + 1) % Mathf.Max(1, buyCount);
		UpdateUI();
	}

	void OnTrade()
	{
		// Returns without a message when either list is empty.
		if (sellCount == 0 || buyCount == 0)
		{
			return;
		}
		PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "TradeOk", string.Empty, "TradeCharacterConfirm", m_SellInfo.characterName(m_SellIndex), m_BuyInfo.characterName(m_BuyIndex));
	}

	void TradeOk()
	{
		// Passes the character numbers from the two infos, not the list positions.
		StartCoroutine(RequestTrade(m_SellInfo.getCharacterNo(m_SellIndex), m_BuyInfo.getCharacterNo(m_BuyIndex)));
	}

	IEnumerator RequestTrade(int sellDriverNo, int buyDriverNo)
	{
		Loading.Create("CharacterRewardBuy");

		NetQuery.CharacterRewardBuy query = new NetQuery.CharacterRewardBuy();
		query.Build(sellDriverNo, buyDriverNo);
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

		Loading.ReleaseObject();

		if (!dispatcherResult.isSuccess)
		{
			// On failure the popup stays open, so another trade can be tried.
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, dispatcherResult.errorCode);
			yield break;
		}

		NetRecive.CharacterRewardBuy packet = dispatcherResult.GetReciveData<NetRecive.CharacterRewardBuy>();
		// The numbers are server indices; the driver page rebuilds from the one sold and the one
		// to seat if that was seated, as the server does.
		CRSystem.instance.driverList[sellDriverNo].haveDriver = false;
		// The received driver is the one the reply names, packet.characterNo, rather than
		// buyDriverNo.
		CRSystem.instance.driverList[packet.characterNo].haveDriver = true;
		CRSystem.instance.soldDriver = sellDriverNo;
		CRSystem.instance.receivedDriver = packet.characterNo;
		// The trophy count is replaced by the server's remaining count, not adjusted locally.
		PlayerDataBase.instance.trophyCount = packet.remainTrophyCnt;

		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}

	void OnExit()
	{
		SendResult(PopupResult.eResultType.Cancel);
		ReleaseObject();
	}
}
