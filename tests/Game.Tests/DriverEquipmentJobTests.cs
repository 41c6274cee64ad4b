/*
 * Plays the lobby's driver and equipment screens the way a player does, against the in-process
 * server of ServerTest. Each test first shapes the server's account (trophies, items, space) and
 * only then enters the lobby, so the screens load that state. Host.Execute taps objects or sends a
 * method to a named object, Host.Find looks objects up and Host.Screen gives the visible labels as
 * text. After every step, RunUntil pumps frames until the account and the screen agree, and each
 * test ends by checking that no error was logged.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class DriverEquipmentJobTests : ServerTest
{
	// The lobby with its first popup closed.
	static void EnterLobbyPages()
	{
		EnterLobby();
		// The attendance popup opens on entering the lobby; it is closed first so that later taps
		// reach the pages.
		Assert.True(EngineHost.RunUntil(() => Host.Find("AttendEventPop") != null, 15f));
		Host.Execute("send AttendEventPop OnExit");
	}

	static void Open(string tab, string page)
	{
		Host.Execute("tap " + tab);
		// The page counts as open only once it exists and no loading screen is left.
		Assert.True(EngineHost.RunUntil(() => Host.Find(page) != null && Loading.currentLoading == null, 5f));
	}

	// Taps the OK of the message that the step opened.
	static void Ok(string text)
	{
		// The screen text is passed as the failure message, so a missing popup shows what was on
		// screen instead.
		Assert.True(EngineHost.RunUntil(() => PopUp.GetCurrentPopUp() != null && Host.Screen().Contains(text), 5f), Host.Screen());
		Host.Execute("send PopUp OnOkClick");
	}

	static bool Shows(string line)
	{
		// Only a whole label line matches, with its two-space indent and newline, so "MyTrophy:
		// 50" does not match a line reading "MyTrophy: 500".
		return Host.Screen().Contains("  " + line + "\n");
	}

	static LobbyEquipmentPage OpenEquipment()
	{
		Open("EquipmentTab", "LobbyEquipmentPage");
		return (LobbyEquipmentPage)Host.Find("LobbyEquipmentPage");
	}

	// An item of the equipment table of grade C, which sells for 500 gold.
	static GameServer.Equip Item(GameServer.Account a, int equipItemNo)
	{
		// Keys follow the list size, so the first item added is "item0" and the second "item1".
		// The name is the table's text key for that item.
		GameServer.Equip e = new GameServer.Equip
		{
			key = "item" + a.equips.Count, equipItemNo = equipItemNo, name = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(equipItemNo).itemName,
			optionNo1 = 1, saleGoldAmt = 500,
		};
		a.equips.Add(e);
		return e;
	}

	[Fact]
	public void BuyingADriverSeatsItAndChoosingAnotherSeatsThatOne()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		// 150 trophies is too few for Mike at 200 but enough for Reica at 100, leaving 50.
		a.trophy = 150;
		EnterLobbyPages();
		Open("DriverTab", "DriverUnit");
		Assert.True(Shows("DriverTitle: Handol"));

		// Mike costs 200 trophies: the player is sent to the trophy shop instead.
		Host.Execute("send DriverUnit OnChoiceDriver_2");
		Ok("Not enough trophies. Buy trophies?");
		Assert.True(EngineHost.RunUntil(() => Host.Find("ShopTrophy") != null, 5f));
		ShopTrophy.ReleaseObject();

		Host.Execute("send DriverUnit OnChoiceDriver_1");
		Ok("Buy the driver Reica with trophies?");
		Assert.True(EngineHost.RunUntil(() => a.drivers.Contains(2) && Shows("DriverTitle: Reica") && Shows("MyTrophy: 50"), 5f));
		// Buying a driver also seats it, so the selected character is now 2.
		Assert.Equal(2, a.selectedCharacterNo);
		Assert.Equal(50, a.trophy);

		Host.Execute("send DriverUnit OnChoiceDriver_0");
		Assert.True(EngineHost.RunUntil(() => a.selectedCharacterNo == 1 && Shows("DriverTitle: Handol"), 5f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ARandomDriverIsDrawnDrawnAgainSeatedAndTakenOut()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		EnterLobbyPages();
		Open("DriverTab", "DriverUnit");
		long gold = a.gold;

		Host.Execute("send DriverUnit OnChoiceDriver_Random");
		Ok("Buy a random driver with gold?");
		Assert.True(EngineHost.RunUntil(() => Host.Find("UIRandomDriver") != null && Loading.currentLoading == null, 5f));
		Host.Execute("send UIRandomDriver OnRebuyCharacter");
		// Both the first draw and the redraw cost 3000 gold, 6000 in all.
		Assert.True(EngineHost.RunUntil(() => a.gold == gold - 3000 - 3000 && Loading.currentLoading == null, 5f));
		// randomDriverNo counts from 1, so it is lowered to find the driver, and its clientIndex
		// is raised by one to build the name's text key.
		string name = Localization.instance.Get("Char" + (DriverDataBase.inst.GetDriverDataFromServerIndex(a.randomDriverNo - 1).clientIndex + 1));
		Assert.True(Shows("popupDesc: You got " + name + "!"));

		Host.Execute("send UIRandomDriver OnDecisionCharacter");
		Assert.True(EngineHost.RunUntil(() => a.randomCharacterNo == a.randomDriverNo && Shows("DriverTitle: " + name) && Shows("RandomCharacterName: " + name), 5f));

		// Choosing the seated normal driver again takes the random one out.
		Host.Execute("send DriverUnit OnChoiceDriver_0");
		// A randomCharacterNo of 0 means that no random driver is seated.
		Assert.True(EngineHost.RunUntil(() => a.randomCharacterNo == 0 && Shows("DriverTitle: Handol"), 5f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnOwnedDriverIsTradedForAnother()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		a.trophy = 300;
		EnterLobbyPages();
		Open("DriverTab", "DriverUnit");

		// One driver is not enough to trade.
		Host.Execute("send LobbyDriverPage OnDriverTradePop");
		Ok("You need at least two drivers to trade.");

		Host.Execute("send DriverUnit OnChoiceDriver_1");
		Ok("Buy the driver Reica with trophies?");
		Assert.True(EngineHost.RunUntil(() => a.drivers.Contains(2) && Loading.currentLoading == null, 5f));
		Host.Execute("send DriverUnit OnChoiceDriver_0");
		Assert.True(EngineHost.RunUntil(() => a.selectedCharacterNo == 1 && Loading.currentLoading == null, 5f));

		// Handol, seated, goes for Mike, who takes the seat.
		Host.Execute("send LobbyDriverPage OnDriverTradePop");
		// The trade popup opens with Handol on both sides. The two presses below move the buy side
		// from Handol to Mike.
		Assert.True(EngineHost.RunUntil(() => Shows("SellDriver: HANDOL") && Shows("BuyDriver: HANDOL"), 5f));
		Host.Execute("send TradeCharacterPop OnNextBuyDriver");
		Host.Execute("send TradeCharacterPop OnNextBuyDriver");
		Host.Execute("send TradeCharacterPop OnTrade");
		Ok("Trade HANDOL for MIKE?");
		Assert.True(EngineHost.RunUntil(() => Host.Find("TradeCharacterPop") == null, 5f));
		// Handol, number 1, is gone, Reica and Mike remain, and Mike takes the seat. The trophies
		// go 300 − 100 for Reica − 200 for Mike = 0.
		Assert.Equal("2,3", string.Join(",", a.drivers));
		Assert.Equal(3, a.selectedCharacterNo);
		Assert.Equal(300 - 100 - 200, a.trophy);
		Assert.True(Shows("DriverTitle: Mike"));
		Assert.False(CRSystem.instance.driverList[0].haveDriver);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnEquipmentDrawTakesItsPriceAndAddsTheItemToTheList()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		a.trophy = 10;
		EnterLobbyPages();
		OpenEquipment();
		long gold = a.gold;
		// The label reads items held over inventory space.
		Assert.True(Shows("m_equipitemCount: 0/20"));

		Host.Execute("send LobbyEquipmentPage OnEquipmentGotchaPop");
		Host.Execute("send EquipItemGotchaPopup OnPremiumGotcha");
		// The premium draw asks for more than the 10 trophies held, so it offers the trophy shop
		// instead, and the question is cancelled.
		Assert.True(EngineHost.RunUntil(() => Shows("PopupMent_Label: Not enough trophies. Buy trophies?"), 5f));
		Host.Execute("send PopUp OnCancelClick");

		Host.Execute("send EquipItemGotchaPopup OnGoldGotcha");
		Assert.True(EngineHost.RunUntil(() => EquipItemGotchaSuccessPopup.ms_Instance != null && EquipItemGotchaSuccessPopup.ms_Instance.OkBtnObj.activeSelf, 5f));
		Assert.Single(a.equips);
		// The gold draw costs 5000 and adds one item to the account.
		Assert.Equal(gold - 5000, a.gold);
		Assert.True(Shows("equipItemName: " + Localization.instance.Get(a.equips[0].name)));

		// Its OK shows the item in the list and offers the next draw.
		Host.Execute("send EquipItemGotchaSuccessPopup OnOK");
		Assert.True(Shows("m_equipitemCount: 1/20") && Shows("itemName: " + Localization.instance.Get(a.equips[0].name)));
		Assert.NotNull(Host.Find("EquipItemGotchaPopup"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnItemIsEquippedThenSwappedAndTheSecondSlotIsBought()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		// Two items of table entries 1 and 2, each selling for 500.
		GameServer.Equip wheel = Item(a, 1), score = Item(a, 2);
		EnterLobbyPages();
		OpenEquipment();
		long trophy = a.trophy;
		Assert.True(Shows("m_equipitemCount: 2/20"));

		Host.Execute("send EquipItemScroll OnEquip");
		// An equipped item leaves the list, so the count drops from 2 to 1. Slot "1/1" then holds
		// its key.
		Assert.True(EngineHost.RunUntil(() => a.equipSlots.Count == 1 && Shows("m_equipitemCount: 1/20") && Loading.currentLoading == null, 5f));
		// The test does not choose which item is worn first, so the other key is worked out from
		// the one that was.
		string worn = a.equipSlots["1/1"], other = worn == wheel.key ? score.key : wheel.key;
		Assert.Equal(worn, PlayerDataBase.instance.equipitemslot[0].SID);

		// The other item goes into the same slot after a question; the first comes back.
		Host.Execute("send EquipItemScroll OnEquip");
		Ok("in this slot?");
		// The swap is done only when the server slot, the local slot and the inventory all agree.
		// The first item is back in the inventory and the second has left it.
		Assert.True(EngineHost.RunUntil(() => a.equipSlots["1/1"] == other && PlayerDataBase.instance.equipitemslot[0].SID == other
			&& CRSystem.instance.itemInventory.GetItembyIdx(worn) != null && CRSystem.instance.itemInventory.GetItembyIdx(other) == null, 5f));

		Host.Execute("send EquipItemSlotUI OnSlot_2");
		Ok("Unlock the second equipment slot for trophies?");
		Assert.True(EngineHost.RunUntil(() => a.openSlots.Contains("1/2") && Loading.currentLoading == null, 5f));
		// Unlocking the second slot costs 10 trophies and leaves that slot selected.
		Assert.Equal(trophy - 10, a.trophy);
		Assert.Equal(EquipSlotDefines.eSlotState.UnLock, PlayerDataBase.instance.GetSlotState(EquipSlotDefines.eSlotType.Slot_sub2));
		Assert.Equal(EquipSlotDefines.eSlotType.Slot_sub2, ((LobbyEquipmentPage)Host.Find("LobbyEquipmentPage")).equipslotUI.selecedSlot);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ReinforcingUsesUpTheMaterialAndRaisesTheBaseItem()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		Item(a, 1);
		Item(a, 2);
		EnterLobbyPages();
		OpenEquipment();
		long gold = a.gold;

		Host.Execute("send LobbyEquipmentPage OnItemReinforceTab");
		Host.Execute("send EquipItemScroll OnRegister");
		// The first register makes the base item, whose key is read here. The second register adds
		// the material and closes the list.
		string baseKey = ((LobbyEquipmentPage)Host.Find("LobbyEquipmentPage")).reinforceInfoUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eBaseItem).SID;
		Host.Execute("send EquipItemScroll OnRegister");
		Assert.Null(Host.Find("EquipItemScroll"));

		Host.Execute("send EquipmentReinforceInfoUI OnReinforce");
		Assert.True(EngineHost.RunUntil(() => ReinforceResultPopup.ms_Instance != null && ReinforceResultPopup.ms_Instance.exitbtn.gameObject.activeSelf, 6f));
		// The material is used up, so only the base item is left, at reinforce level 1, and the
		// reinforcement cost 500 gold.
		Assert.Single(a.equips);
		Assert.Equal(baseKey, a.equips[0].key);
		Assert.Equal(1, a.equips[0].reinforceLevel);
		Assert.Equal(gold - 500, a.gold);

		Host.Execute("send ReinforceResultPopup OnExit");
		Assert.True(EngineHost.RunUntil(() => Shows("m_equipitemCount: 1/20") && Shows("itemName: " + Localization.instance.Get(a.equips[0].name) + " +1"), 5f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnItemIsSoldAndAFullInventoryIsExpanded()
	{
		GameServer.Account a = m_Server.CreateAccount("editor_user");
		// A space of 2 with two items makes the inventory full, so the warning shows as soon as
		// the page opens.
		a.inventorySpace = 2;
		Item(a, 1);
		Item(a, 2);
		EnterLobbyPages();
		OpenEquipment();
		Ok("The equipment inventory is full. Sell items to make room.");
		long gold = a.gold, trophy = a.trophy;

		Host.Execute("send LobbyEquipmentPage OnEquipmentGotchaPop");
		// With the inventory full, a draw is refused before its popup opens.
		Assert.True(EngineHost.RunUntil(() => Shows("PopupMent_Label: The equipment inventory is full."), 5f));
		Host.Execute("send PopUp OnOkClick");

		Host.Execute("send EquipItemScroll OnSell");
		Ok("Sell this item for 500 gold?");
		// The sale returns the item's 500 gold and frees a place, so the count reads 1/2.
		Assert.True(EngineHost.RunUntil(() => a.equips.Count == 1 && Shows("m_equipitemCount: 1/2") && Shows("MyMoney: " + a.gold), 5f));
		Assert.Equal(gold + 500, a.gold);

		Host.Execute("send LobbyEquipmentPage OnBuyInvenLimit");
		Ok("Buy more equipment inventory space for trophies?");
		// Buying space for 10 trophies raises it from 2 to 7.
		Assert.True(EngineHost.RunUntil(() => Shows("m_equipitemCount: 1/7") && Shows("MyTrophy: " + (trophy - 10)), 5f));
		Assert.Equal(7, a.inventorySpace);
		Assert.Empty(EngineHost.Errors);
	}
}
