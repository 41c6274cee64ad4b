/*
 * Runs a lobby shop tab. Picking an item shows its icon, name, description and gold price, and the
 * item counts kept in CRSystem.instance.currentItemCount are mirrored onto "Have" labels. Each
 * selection handler sets itemType and then assigns selectItem, which fills the detail labels, sets
 * itemCost and re-evaluates the buy button through CheckBuy. OnBuyItem sends gold and trophy
 * purchases to their own screens and checks the player's gold. It then buys a package and reloads
 * the item list, or runs InitCoroutine, whose server response updates counts, gold and the two
 * toolbox slots. Toolbox contents live in selectedTBItemList, and a rebuy rerolls them for
 * m_rebuyGoldAmt and reopens the toolbox info dialog.
 */
using System.Collections;
using System.Collections.Generic;
using static CRSystem;
using UnityEngine;

public class LobbyShopPage : NNTabDialogPage
{
	/// <summary>
	/// Gold prices per item. Only Box is read, as the first-purchase toolbox price in selectItem;
	/// the other cases use literals of the same values.
	/// </summary>
	public enum eItemCost
	{
		BestOil = 900,
		Nos = 800,
		Turbo = 300,
		Box = 600,
		OneShot = 1000,
		Emergency = 1500,
		FrontSensor = 700
	}

	/// <summary>
	/// BestOil starts at 8, so the following members take 9 through 12.
	/// </summary>
	public enum eToolboxItemSprite
	{
		BestOil = 8,
		Nos,
		Magnet,
		DoubleGold,
		EmergencyOil
	}

	/// <summary>
	/// MAXCOUNT evaluates to 2, the same slot count ResetToolBoxUI walks through labels and the
	/// toolbox sprite arrays.
	/// </summary>
	public enum eLabel
	{
		ToolBoxItem_1,
		ToolBoxItem_2,
		MAXCOUNT
	}

	public enum eSprite
	{
		SelectItem,
		MAXCOUNT
	}

	/// <summary>
	/// CheckBuy compares against the same limit, 9, written as a literal.
	/// </summary>
	protected const int ItemBuyMaxCount = 9;

	protected LobbyMain m_MainMenu;

	/// <summary>
	/// Every label and name setter writes through this pool; OnActive fetches it from this
	/// GameObject and initializes it when it is not assigned.
	/// </summary>
	public LocalizePool local;

	public GameObject couponButton;

	public UISprite[] sprite;

	public UISprite[] toolboxSprite;

	public UILabel[] labels;

	public UISprite[] toolboxItemSprite;

	public UILabel[] toolboxItemLabel;

	public UISprite[] toolboxExBgSprite;

	protected PopupStd.ResultHandle m_PopHandle;

	[HideInInspector]
	public eItemType itemType = eItemType.BestOil;

	public UICheckbox[] checkBox;

	public UIButton buyButton;

	public bool bToolBoxBuy;

	public UISprite buyBtnSprite;

	public UISprite colliderSprite;

	public UISprite[] toolboxNonItemSprite;

	/// <summary>
	/// Gold price of a toolbox reroll, taken from the item-list response and from each buy response
	/// that returns a toolbox item.
	/// </summary>
	public long m_rebuyGoldAmt;

	public EventSale m_eventSale;

	public LobbyGameReadyButton readyButton;

	/// <summary>
	/// Item codes now rolled into the toolbox; entry i drives slot i of labels, toolboxItemSprite,
	/// toolboxExBgSprite and toolboxNonItemSprite.
	/// </summary>
	private List<eItemCode> selectedTBItemList = new List<eItemCode>();

	/// <summary>
	/// A value of -1 means the price label shows the localized "Buy" text instead of a number.
	/// </summary>
	private long _itemCost;

	protected override void Awake()
	{
	}

	private void OnPopFinished(PopupResult result)
	{
	}

	/// <summary>
	/// Each count property reads the shared item store, and on set it writes both the matching
	/// "Have" label and the store.
	/// </summary>
	public int bestOil
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.BestOil);
		}
		set
		{
			long arg = value;
			local.SetLabel("OilHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.BestOil, value);
		}
	}

	public int nos
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.Nos);
		}
		set
		{
			long arg = value;
			local.SetLabel("NOSHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.Nos, value);
		}
	}

	public int turbo
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.Turbo);
		}
		set
		{
			long arg = value;
			local.SetLabel("TurboHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.Turbo, value);
		}
	}

	public int toolbox
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.ToolBox);
		}
		set
		{
			// The toolbox count is kept at 0 or 1: a plain purchase returns toolboxItemNo -1,
			// which stores 0, and any positive item number stores 1.
			int num = Mathf.Clamp(value, 0, 1);
			long arg = num;
			local.SetLabel("BoxHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.ToolBox, num);
		}
	}

	public int oneShot
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.OneShot);
		}
		set
		{
			long arg = value;
			local.SetLabel("OneShotHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.OneShot, value);
		}
	}

	public int emergency
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.Emergency);
		}
		set
		{
			long arg = value;
			local.SetLabel("EmergencyHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.Emergency, value);
		}
	}

	public int frontSensor
	{
		get
		{
			return CRSystem.instance.currentItemCount.GetItemCount(eItemCode.FrontSensor);
		}
		set
		{
			long arg = value;
			local.SetLabel("FrontSensorHave_Label", arg.ToString());
			CRSystem.instance.currentItemCount.SetItemCount(eItemCode.FrontSensor, value);
		}
	}

	public string itemName
	{
		set
		{
			local.SetLocalize("ItemName_Label", value);
		}
	}

	public string itemComment
	{
		set
		{
			local.SetLocalize("ItemCommnet_Label", value);
		}
	}

	public long itemCost
	{
		get
		{
			return _itemCost;
		}
		set
		{
			_itemCost = value;
			// Trophy and Gold set -1 because they are bought on other screens, so no numeric price
			// is shown for them.
			if (_itemCost == -1)
			{
				string value2 = Localization.instance.Get("Buy");
				local.SetLabel("Cost_Label", value2);
				return;
			}
			long arg = _itemCost;
			local.SetLabel("Cost_Label", arg.ToString());
		}
	}

	/// <summary>
	/// Opens the web view prefab on a fixed notice page.
	/// </summary>
	private void OntrophyFreeCharge()
	{
		GameObject gameObject = Object.Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		NoticeUrl component = gameObject.GetComponent<NoticeUrl>();
		component.Show("http://notice.example/notice/chachacha/");
	}

	public eItemType selectItem
	{
		set
		{
			// The icon is switched on before the switch; only MAX_COUNT_ITEM_TYPE hides it again.
			NGUITools.SetActiveSelf(sprite[0].gameObject, true);
			switch (value)
			{
			case eItemType.BestOil:
				sprite[0].spriteName = "PTAddIcon_1";
				itemName = "BestOil";
				itemComment = "HighGasExp";
				itemCost = 900L;
				break;
			case eItemType.Nos:
				sprite[0].spriteName = "PTAddIcon_2";
				itemName = "Nos";
				itemComment = "NOSExp";
				itemCost = 800L;
				break;
			case eItemType.Turbo:
				sprite[0].spriteName = "PTAddIcon_7";
				itemName = "Turbo";
				itemComment = "TurboExp";
				itemCost = 300L;
				break;
			case eItemType.ToolBox:
			{
				sprite[0].spriteName = "PTAddIcon_4";
				itemName = "ToolBox";
				itemComment = "ToolBoxExp";
				// A retry count above 0 marks the box as already held: it costs the rebuy amount of
				// the last item-list response. The first box costs the table's box price.
				HTTP_GetItemList hTTP_GetItemList = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData(typeof(HTTP_GetItemList).Name);
				if (hTTP_GetItemList.toolboxRetryCount > 0)
				{
					itemCost = hTTP_GetItemList.toolboxRebuyGoldAmt;
					// Forcing the ToolBox count here keeps the stored ownership in step with the
					// price just shown.
					CRSystem.instance.currentItemCount.SetItemCount(eItemCode.ToolBox, 1);
				}
				else
				{
					itemCost = (long)eItemCost.Box;
					CRSystem.instance.currentItemCount.SetItemCount(eItemCode.ToolBox, 0);
				}
				break;
			}
			case eItemType.OneShot:
				sprite[0].spriteName = "PTAddIcon_5";
				itemName = "OneShot";
				itemComment = "OneShotExp";
				itemCost = 1000L;
				break;
			case eItemType.Emergency:
				sprite[0].spriteName = "PTAddIcon_6";
				itemName = "Emergency";
				itemComment = "Efuel_exp";
				itemCost = 1500L;
				break;
			case eItemType.FrontSensor:
				sprite[0].spriteName = "PTAddIcon_3";
				itemName = "FrontSensor";
				itemComment = "FrontSensorExp";
				itemCost = 700L;
				break;
			case eItemType.Trophy:
				sprite[0].spriteName = "PTAddIcon1_02";
				itemName = "Buytrophy";
				itemComment = "BuyTrophyComment";
				itemCost = -1L;
				break;
			case eItemType.Gold:
				sprite[0].spriteName = "PTAddIcon2_02";
				itemName = "BuyGold";
				itemComment = "BuyGoldComment";
				itemCost = -1L;
				break;
			case eItemType.UserItempackage:
				sprite[0].spriteName = "PTAddIcon07";
				itemName = "UseItempackage";
				itemComment = "UseItempackageDesc";
				itemCost = 30000L;
				break;
			case eItemType.OilPackage:
				sprite[0].spriteName = "PTAddIcon_6";
				itemName = "Oilpackage";
				itemComment = "OilPackageDesc";
				itemCost = 10000L;
				break;
			case eItemType.MAX_COUNT_ITEM_TYPE:
				NGUITools.SetActiveSelf(sprite[0].gameObject, false);
				itemName = "EmptyKey";
				itemComment = "EmptyKey";
				itemCost = 0L;
				break;
			}
			// Every caller sets itemType before assigning selectItem, so the logged itemType
			// equals the chosen value.
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("[selectItem : " + itemType);
			}
			// Uses the cost just set, so the button state always matches the new selection.
			CheckBuy(itemType, itemCost);
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void OnInitialize()
	{
		base.OnInitialize();
		m_PopHandle = OnPopFinished;
		// parents is cast with as, so m_MainMenu is null when the parent page is not a LobbyMain.
		m_MainMenu = parents as LobbyMain;
	}

	public override void OnActive()
	{
		base.OnActive();
		if (local == null)
		{
			local = GetComponent<LocalizePool>();
			local.Init();
		}
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Shop");
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Shop);
		// Every activation returns the page to BestOil; all checkboxes are cleared first so only
		// the first one stays ticked.
		itemType = eItemType.BestOil;
		selectItem = eItemType.BestOil;
		UICheckbox[] array = checkBox;
		foreach (UICheckbox uICheckbox in array)
		{
			uICheckbox.isChecked = false;
		}
		checkBox[0].isChecked = true;
		// Besides redrawing the slots, this also requests a fresh item list from the server.
		_UpdateToolBoxUI();
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
	}

	/// <summary>
	/// Rebuilds all counts from the last HTTP_GetItemList response. Counts and CRSystem's item list
	/// are cleared, each entry's code is expanded into one or more item codes, and each gets that
	/// entry's count. InitItemCount then pushes the result to the labels.
	/// </summary>
	private void GetItemListCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[ShopMain::GetItemListcompleteServer]");
		}
		Loading.ReleaseObject();
		HTTP_GetItemList hTTP_GetItemList = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData(typeof(HTTP_GetItemList).Name);
		if (hTTP_GetItemList != null)
		{
			// Creating the ItemInfo when absent lets the loop below write counts into it.
			if (CRSystem.instance.currentItemCount == null)
			{
				CRSystem.instance.currentItemCount = new ItemInfo();
			}
			CRSystem.instance.currentItemCount.ClearData();
			CRSystem.instance.RemoveItemList();
			for (int i = 0; i < hTTP_GetItemList.itemsCount; i++)
			{
				List<eItemCode> itemCodes;
				ItemDataBase.inst.GetItemIndexFromRandomIndex(hTTP_GetItemList.itemCode(i), out itemCodes);
				for (int j = 0; j < itemCodes.Count; j++)
				{
					eItemCode itemCode = itemCodes[j];
					CRSystem.instance.currentItemCount.SetItemCount(itemCode, hTTP_GetItemList.itemCount(i));
					// Any expanded code at or above TB_BestOil marks the toolbox as owned.
					if (itemCode >= eItemCode.TB_BestOil)
					{
						CRSystem.instance.currentItemCount.SetItemCount(eItemCode.ToolBox, 1);
					}
				}
			}
			m_rebuyGoldAmt = hTTP_GetItemList.toolboxRebuyGoldAmt;
		}
		// Runs even without a response, redisplaying whatever counts are already stored.
		InitItemCount();
	}

	/// <summary>
	/// Assigns each count through its property so the labels refresh; toolbox passes through the
	/// 0..1 clamp on the way.
	/// </summary>
	private void InitItemCount()
	{
		ItemInfo userPlayBuyInfo = CRSystem.instance.currentItemCount;
		if (userPlayBuyInfo != null)
		{
			bestOil = userPlayBuyInfo.GetItemCount(eItemCode.BestOil);
			nos = userPlayBuyInfo.GetItemCount(eItemCode.Nos);
			turbo = userPlayBuyInfo.GetItemCount(eItemCode.Turbo);
			toolbox = userPlayBuyInfo.GetItemCount(eItemCode.ToolBox);
			oneShot = userPlayBuyInfo.GetItemCount(eItemCode.OneShot);
			emergency = userPlayBuyInfo.GetItemCount(eItemCode.Emergency);
			frontSensor = userPlayBuyInfo.GetItemCount(eItemCode.FrontSensor);
			selectedTBItemList.Clear();
			// Item codes 8 through 18 are scanned; each with a count of at least 1 is appended in
			// ascending code order, so slot 0 gets the lowest code.
			for (int i = 8; i < 19; i++)
			{
				eItemCode eItemCode = (eItemCode)i;
				if (userPlayBuyInfo.GetItemCount(eItemCode) >= 1)
				{
					selectedTBItemList.Add(eItemCode);
				}
			}
			// Redraws the slots without resetting them or requesting the item list, unlike
			// _UpdateToolBoxUI.
			_UpdateToolOnlyInit();
		}
	}

	private void GetItemListFailServer()
	{
		Loading.ReleaseObject();
	}

	/// <summary>
	/// Any checkbox change makes every checkbox refuse an empty selection, keeping one option
	/// ticked.
	/// </summary>
	private void OnChangeCheckBoxState(bool flag)
	{
		UICheckbox[] array = checkBox;
		foreach (UICheckbox uICheckbox in array)
		{
			uICheckbox.optionCanBeNone = false;
		}
	}

	private void OnBestOil()
	{
		itemType = eItemType.BestOil;
		selectItem = itemType;
	}

	private void OnNos()
	{
		itemType = eItemType.Nos;
		selectItem = itemType;
	}

	private void OnTurbo()
	{
		itemType = eItemType.Turbo;
		selectItem = itemType;
	}

	private void OnBox()
	{
		itemType = eItemType.ToolBox;
		selectItem = itemType;
	}

	private void OnOneShot()
	{
		itemType = eItemType.OneShot;
		selectItem = itemType;
	}

	private void OnEmergency()
	{
		itemType = eItemType.Emergency;
		selectItem = itemType;
	}

	private void OnFrontSensor()
	{
		itemType = eItemType.FrontSensor;
		selectItem = itemType;
	}

	/// <summary>
	/// Trophy and Gold open their screens right away, as well as again from the buy button.
	/// </summary>
	private void OnTrophy()
	{
		itemType = eItemType.Trophy;
		selectItem = itemType;
		ShopTrophy.Create(HTTP.instance.accountSeq);
	}

	private void OnGold()
	{
		itemType = eItemType.Gold;
		selectItem = itemType;
		GoldMain.Create();
	}

	private void OnBuyItem()
	{
		// Gold and Trophy are handled before the gold check, so their -1 price never blocks them.
		// Otherwise, with 850 gold and BestOil at 900, CheckGold fails and a Yes/No popup offers
		// OnBuyGold.
		if (itemType == eItemType.Gold)
		{
			GoldMain.Create();
		}
		else if (itemType == eItemType.Trophy)
		{
			ShopTrophy.Create(HTTP.instance.accountSeq);
		}
		else if (!CheckGold(itemType, itemCost))
		{
			PopUp.Create(PopUp.eStyle.YesNo, base.gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
		}
		else if (itemType == eItemType.OilPackage)
		{
			m_eventSale._BuyPackage(EventPackage.eSelectType.Package8);
			// Package purchases reload the whole item list afterwards, since counts for several
			// items may change.
			StartCoroutine(GetItemList());
		}
		else if (itemType == eItemType.UserItempackage)
		{
			m_eventSale._BuyPackage(EventPackage.eSelectType.Package7);
			StartCoroutine(GetItemList());
		}
		else
		{
			bool flag = false;
			// For the toolbox, already owning one turns the request into a reroll (isRetry true);
			// every other item is a first buy.
			if (itemType == eItemType.ToolBox)
			{
				flag = CRSystem.instance.currentItemCount.IsHaveItem(eItemCode.ToolBox);
			}
			StartCoroutine(InitCoroutine(flag));
		}
	}

	/// <summary>
	/// Shows a loading overlay, waits for the synchronous item-list command, then destroys the
	/// command before branching. On failure it offers to reboot the application.
	/// </summary>
	private IEnumerator GetItemList()
	{
		Loading.Create("GetItemList");
		ODGetItemListCommand command = OANetCommand.MakeInstance<ODGetItemListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			GetItemListCompleteServer();
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}

	private void OnBuyOilPacakage()
	{
		itemType = eItemType.OilPackage;
		selectItem = itemType;
	}

	private void OnBuyUseItemPacakage()
	{
		itemType = eItemType.UserItempackage;
		selectItem = itemType;
	}

	private void OnBuyGold()
	{
		GoldMain.Create();
	}

	/// <summary>
	/// Closes any open toolbox info dialog and opens a new one with the rebuy price and the
	/// localized names of the first one or two toolbox items; with a single item the second name is
	/// empty.
	/// </summary>
	public void ReBuyToolDialog()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("======================================================================================ReBuyToolDialog");
		}
		UIToolBoxInfo.ReleaseObject();
		if (selectedTBItemList.Count >= 2)
		{
			string arg = Localization.instance.Get(selectedTBItemList[0].ToString());
			string arg2 = Localization.instance.Get(selectedTBItemList[1].ToString());
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("////////////////////1");
			}
			UIToolBoxInfo.Create(m_PopHandle, this, m_rebuyGoldAmt, arg, arg2);
		}
		else
		{
			string arg3 = Localization.instance.Get(selectedTBItemList[0].ToString());
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("////////////////////2");
			}
			UIToolBoxInfo.Create(m_PopHandle, this, m_rebuyGoldAmt, arg3, string.Empty);
		}
	}

	public void ReBuyToolBoxOk()
	{
		// Affordability is checked against the rebuy price, not itemCost.
		if (!CheckGold(itemType, m_rebuyGoldAmt))
		{
			PopUp.Create(PopUp.eStyle.YesNo, base.gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
			return;
		}
		// OnBox reselects the toolbox, so itemType is ToolBox when InitCoroutine builds the query.
		OnBox();
		StartCoroutine(InitCoroutine(true));
	}

	/// <summary>
	/// Restores the shown price to the rebuy amount. SetToolBoxItem calls it after every roll, so
	/// the label follows the newest rebuy price.
	/// </summary>
	public void ReBuyToolBoxCancel()
	{
		itemCost = m_rebuyGoldAmt;
	}

	private void ReBuyToolBoxCompleteServer(NetRecive.BuyShopItem packet)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[ShopMain::ReBuyToolBoxCompleteServer]");
		}
		// A toolboxItemNo of -1 means no new roll, so only the gold amount and the button state
		// are refreshed.
		if (packet.toolboxItemNo != -1)
		{
			m_rebuyGoldAmt = packet.rebuyGoldAmt;
			long num = PlayerDataBase.instance.goldAmount - packet.remainGoldAmt;
			SetToolBoxItem(packet.toolboxItemNo);
		}
		PlayerDataBase.instance.goldAmount = packet.remainGoldAmt;
		CheckBuy(itemType, itemCost);
	}

	private void ReBuyToolBoxFailServer()
	{
		Loading.ReleaseObject();
		selectedTBItemList.Clear();
	}

	/// <summary>
	/// Zeroes the counts of the previous toolbox codes while the list still holds them, replaces
	/// the list with the codes expanded from toolboxItemNo, then redraws the slots, reopens the
	/// rebuy dialog and resets the price.
	/// </summary>
	private void SetToolBoxItem(int toolboxItemNo)
	{
		for (int i = 0; i < selectedTBItemList.Count; i++)
		{
			eItemCode itemCode = selectedTBItemList[i];
			CRSystem.instance.currentItemCount.SetItemCount(itemCode, 0);
		}
		List<eItemCode> arrSelectShopItem;
		ItemDataBase.inst.GetItemIndexFromRandomIndex(toolboxItemNo, out arrSelectShopItem);
		selectedTBItemList.Clear();
		for (int j = 0; j < arrSelectShopItem.Count; j++)
		{
			selectedTBItemList.Add(arrSelectShopItem[j]);
		}
		_UpdateToolBoxUI();
		ReBuyToolDialog();
		ReBuyToolBoxCancel();
	}

	private void _UpdateToolOnlyInit()
	{
		for (int i = 0; i < selectedTBItemList.Count; i++)
		{
			labels[i].alpha = 1f;
			toolboxItemSprite[i].alpha = 1f;
			eItemCode eItemCode = selectedTBItemList[i];
			labels[i].text = Localization.instance.Get(eItemCode.ToString());
			// Codes at or above TB_NosEx get the extra background sprite.
			toolboxExBgSprite[i].alpha = ((eItemCode < eItemCode.TB_NosEx) ? 0f : 1f);
			// The icon name comes from the base item; for example, TB_Nos maps to Nos and the
			// sprite becomes "PTAddIcon_" plus Nos's numeric value.
			toolboxItemSprite[i].spriteName = "PTAddIcon_" + (int)_GetLowItemByEx(eItemCode);
			toolboxNonItemSprite[i].alpha = 0f;
		}
		readyButton.CheckToolBoxItem();
	}

	/// <summary>
	/// Requests the item list, blanks both slots, then fills one slot per list entry.
	/// readyButton.CheckToolBoxItem runs inside ResetToolBoxUI, before the slots are refilled.
	/// </summary>
	private void _UpdateToolBoxUI()
	{
		Generic_HTTP.GetItemList(base.gameObject, HTTP_Recv.instance.WaitForGetItemList);
		ResetToolBoxUI();
		for (int i = 0; i < selectedTBItemList.Count; i++)
		{
			labels[i].alpha = 1f;
			toolboxItemSprite[i].alpha = 1f;
			eItemCode eItemCode = selectedTBItemList[i];
			labels[i].text = Localization.instance.Get(eItemCode.ToString());
			toolboxExBgSprite[i].alpha = ((eItemCode < eItemCode.TB_NosEx) ? 0f : 1f);
			toolboxItemSprite[i].spriteName = "PTAddIcon_" + (int)_GetLowItemByEx(eItemCode);
			toolboxNonItemSprite[i].alpha = 0f;
		}
	}

	private void ResetToolBoxUI()
	{
		for (int i = 0; i < 2; i++)
		{
			toolboxNonItemSprite[i].alpha = 1f;
			toolboxExBgSprite[i].alpha = 0f;
			labels[i].alpha = 0f;
			toolboxItemSprite[i].alpha = 0f;
		}
		readyButton.CheckToolBoxItem();
	}

	/// <summary>
	/// Maps a toolbox code to the base item whose icon it shares; Magnet and DoubleGold use the
	/// ToolBox icon, and any other code is returned unchanged.
	/// </summary>
	private eItemCode _GetLowItemByEx(eItemCode _ex)
	{
		eItemCode result = _ex;
		switch (_ex)
		{
		case eItemCode.TB_BestOil:
			result = eItemCode.BestOil;
			break;
		case eItemCode.TB_Nos:
		case eItemCode.TB_NosEx:
			result = eItemCode.Nos;
			break;
		case eItemCode.TB_Magnet:
			result = eItemCode.ToolBox;
			break;
		case eItemCode.TB_DoubleGold:
			result = eItemCode.ToolBox;
			break;
		case eItemCode.TB_Emergency:
		case eItemCode.TB_EmergencyEx:
			result = eItemCode.Emergency;
			break;
		case eItemCode.TB_OneShot:
		case eItemCode.TB_OneShotEx:
			result = eItemCode.OneShot;
			break;
		case eItemCode.TB_FrontSensor:
		case eItemCode.TB_FrontSensorEx:
			result = eItemCode.FrontSensor;
			break;
		}
		return result;
	}

	/// <summary>
	/// The loop body runs once, since every path ends in break. The log is sent before branching,
	/// so first buys and rerolls are both recorded. Rerolls go to ReBuyToolBoxCompleteServer, first
	/// buys to BuyItemCompleteSever, and the loading overlay is released again after the loop on
	/// every exit.
	/// </summary>
	public IEnumerator InitCoroutine(bool isRetry)
	{
		Loading.Create("InitCoroutineLobbyShop");
		while (true)
		{
			NetQuery.BuyShopItem query = new NetQuery.BuyShopItem();
			query.Build((int)itemType, isRetry);
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
			if (dispatcherResult.isNetError)
			{
				Loading.ReleaseObject();
				break;
			}
			if (!dispatcherResult.isSuccess)
			{
				break;
			}
			NetRecive.BuyShopItem packet = dispatcherResult.GetReciveData<NetRecive.BuyShopItem>();
			_SendLog(packet, isRetry);
			if (isRetry)
			{
				ReBuyToolBoxCompleteServer(packet);
				Loading.ReleaseObject();
				break;
			}
			BuyItemCompleteSever(packet, isRetry);
			break;
		}
		Loading.ReleaseObject();
	}

	private void BuyItemCompleteSever(NetRecive.BuyShopItem item, bool _retry)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[ShopMain::BuyItemCompleteServer]");
		}
		Loading.ReleaseObject();
		toolbox = item.toolboxItemNo;
		_UpdateToolBoxUI();
		// Gold spent is computed before goldAmount is overwritten; for example, 5000 held and 4100
		// remaining gives 900.
		long num = PlayerDataBase.instance.goldAmount - item.remainGoldAmt;
		if (item.toolboxItemNo != -1)
		{
			List<eItemCode> arrSelectShopItem;
			ItemDataBase.inst.GetItemIndexFromRandomIndex(item.toolboxItemNo, out arrSelectShopItem);
			for (int i = 0; i < arrSelectShopItem.Count; i++)
			{
				eItemCode itemCode = arrSelectShopItem[i];
				CRSystem.instance.currentItemCount.SetItemCount(itemCode, 1);
				CRSystem.instance.currentItemCount.SetItemCount(eItemCode.ToolBox, 1);
			}
			m_rebuyGoldAmt = item.rebuyGoldAmt;
			SetToolBoxItem(item.toolboxItemNo);
		}
		else
		{
			// A plain item adds one to its count, with itemType cast directly to eItemCode as the
			// key.
			int num2 = CRSystem.instance.currentItemCount.GetItemCount((eItemCode)itemType) + 1;
			CRSystem.instance.currentItemCount.SetItemCount((eItemCode)itemType, num2);
			int num3 = (int)itemType;
			string msg = Localization.instance.Get(((eItemCode)num3).ToString());
			CompleteBuyMent.Create(new Vector3(0f, 0f, -10f), new Color(0f, 0f, 0f, 0.5f), "BuyItemComplete", msg);
			Generic_HTTP_Log.ItemBuy(num3, num, item.remainGoldAmt);
		}
		PlayerDataBase.instance.goldAmount = item.remainGoldAmt;
		// Runs after gold is updated, refreshing every count label and rebuilding
		// selectedTBItemList from the stored counts.
		InitItemCount();
		CheckBuy(itemType, itemCost);
		readyButton.CheckToolBoxItem();
	}

	private void BuyItemFailServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[ShopMain::BuyItemFailServer]");
		}
		Loading.ReleaseObject();
	}

	/// <summary>
	/// Affordable when gold is at least the cost; 900 gold with a 900 cost passes, and a -1 cost
	/// passes with any gold.
	/// </summary>
	private bool CheckGold(eItemType type, long cost)
	{
		if (PlayerDataBase.instance.goldAmount < cost)
		{
			return false;
		}
		return true;
	}

	private void _SetBuyButtonEnable(bool Enable)
	{
		if (Enable)
		{
			buyButton.enabled = true;
			buyBtnSprite.spriteName = "BTMyCar0";
			buyBtnSprite.color = new Color(1f, 1f, 1f);
			NGUITools.SetActive(colliderSprite.gameObject, false);
		}
		else
		{
			buyButton.enabled = false;
			buyBtnSprite.spriteName = "BTMyCar0_grey";
			buyBtnSprite.color = new Color(0.3f, 0.3f, 0.3f);
			// In the disabled state the collider sprite is shown over the greyed button.
			NGUITools.SetActive(colliderSprite.gameObject, true);
		}
	}

	/// <summary>
	/// The toolbox button is always enabled. Other items stay buyable while their count is below 9,
	/// so a count of 8 enables the button and 9 disables it. A missing item store counts as 0.
	/// </summary>
	private bool CheckBuy(eItemType type, long cost)
	{
		int num = ((CRSystem.instance.currentItemCount == null) ? 0 : CRSystem.instance.currentItemCount.GetItemCount((eItemCode)type));
		if (type == eItemType.ToolBox)
		{
			_SetBuyButtonEnable(true);
			return true;
		}
		if (num < 9)
		{
			_SetBuyButtonEnable(true);
			return true;
		}
		_SetBuyButtonEnable(false);
		return false;
	}

	/// <summary>
	/// Opens the web view on a coupon URL built from the game server user ID.
	/// </summary>
	private void OnCoupon()
	{
		GameObject gameObject = Object.Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		NoticeUrl component = gameObject.GetComponent<NoticeUrl>();
		string url = Generic_HTTP.CouponUrl(SocialPlatformDataBase.instance.userData.gameServerUserID);
		component.Show(url);
	}

	/// <summary>
	/// Gold spent is the current amount minus the remaining amount, so this must run before
	/// goldAmount is updated from the packet.
	/// </summary>
	private void _SendLog(NetRecive.BuyShopItem packet, bool _retry)
	{
		Generic_HTTP_Log.Chance(0L, packet.toolboxItemNo, PlayerDataBase.instance.goldAmount - packet.remainGoldAmt, packet.remainGoldAmt, _retry);
	}
}
