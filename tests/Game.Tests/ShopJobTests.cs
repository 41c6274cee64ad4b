using UnityEngine;
using Xunit;

// The shop and payment jobs, run in the lobby against the server of each test.
[Collection("engine")]
public class ShopJobTests : ServerTest
{
	// The lobby, done when it shows the player's gold and its first automatic popup.
	GameServer.Account EnterShop()
	{
		EnterLobby();
		GameServer.Account account = null;
		Assert.True(EngineHost.RunUntil(() => (account = m_Server.FindAccount("editor_user")) != null
			&& Host.Screen().Contains("MyMoney: " + account.gold + "\n") && Host.Find("AttendEventPop") != null, 10f));
		return account;
	}

	// The player answers the confirmation that the last step opened.
	static void Confirm(string key)
	{
		Assert.True(EngineHost.RunUntil(() => PopupKey() == key, 5f));
		Host.Execute("send PopUp OnOkClick");
	}

	[Fact]
	public void ItemsAndToolBoxesAreBoughtWithGoldAndTheCouponPageOpens()
	{
		GameServer.Account account = EnterShop();
		Host.Execute("tap ShopTab");
		Host.Execute("wait 0.5");
		long gold = account.gold;

		Host.Execute("send LobbyShopPage OnNos");
		Host.Execute("send LobbyShopPage OnBuyItem");
		Assert.True(EngineHost.RunUntil(() => Host.Screen().Contains("MyMoney: " + (gold - (long)LobbyShopPage.eItemCost.Nos) + "\n"), 5f));
		Assert.Equal(1, account.items[(int)CRSystem.eItemCode.Nos]);
		Assert.Equal(1, CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.Nos));
		Assert.Contains("NOSHave_Label: 1\n", Host.Screen());
		Assert.Contains("Cost_Label: " + (long)LobbyShopPage.eItemCost.Nos + "\n", Host.Screen());

		// The first tool box, at the table's price, draws a set of items, shown in its slots, and
		// offers a re-draw at the server's price.
		gold = account.gold;
		Host.Execute("send LobbyShopPage OnBox");
		Assert.Contains("Cost_Label: " + (long)LobbyShopPage.eItemCost.Box + "\n", Host.Screen());
		Host.Execute("send LobbyShopPage OnBuyItem");
		Assert.True(EngineHost.RunUntil(() => Host.Find("UIToolBoxInfo") != null, 5f));
		gold -= (long)LobbyShopPage.eItemCost.Box;
		Assert.Equal(gold, account.gold);
		long price = ((HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList")).toolboxRebuyGoldAmt;
		Assert.Contains("gold: " + price + "\n", Host.Screen());
		foreach (var item in account.items)
		{
			if (item.Key >= (int)CRSystem.eItemCode.TB_BestOil)
			{
				Assert.Contains(": " + Localization.instance.Get(((CRSystem.eItemCode)item.Key).ToString()) + "\n", Host.Screen());
			}
		}

		Host.Execute("send UIToolBoxInfo OnRebuy");
		Assert.True(EngineHost.RunUntil(() => account.toolboxRetryCount == 2 && Host.Screen().Contains("MyMoney: " + (gold - price) + "\n"), 5f));
		Host.Execute("send UIToolBoxInfo OnCancel");
		Assert.Null(Host.Find("UIToolBoxInfo"));
		Host.Execute("wait 0.5");

		// The oil package is bought through the event sale; the item list is read again after it.
		Host.Execute("send LobbyShopPage OnBuyOilPacakage");
		Host.Execute("send LobbyShopPage OnBuyItem");
		Assert.True(EngineHost.RunUntil(() => CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.BestOil) == 5, 5f));
		Assert.Equal(5, account.items[(int)CRSystem.eItemCode.BestOil]);
		Assert.True(EngineHost.RunUntil(() => Host.Screen().Contains("MyMoney: " + account.gold + "\n"), 5f));

		// The coupon page is a web view for this player (the page itself is the device's); its exit closes it.
		Host.Execute("send LobbyShopPage OnCoupon");
		string coupon = AndroidDevice.WebViews[AndroidDevice.WebViews.Count - 1];
		Assert.StartsWith("http://coupon-webview.example/coupon/form?couponReq=/", coupon);
		Host.Execute("send NoticeUrl OnExit");
		Assert.Null(Host.Find("NoticeUrl"));
		Assert.DoesNotContain(coupon, AndroidDevice.WebViews);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AFullItemCannotBeBoughtAndShortGoldLeadsToTheGoldShop()
	{
		GameServer.Account account = m_Server.CreateAccount("editor_user");
		account.items[(int)CRSystem.eItemCode.BestOil] = 9;
		account.gold = 0;
		EnterShop();
		Host.Execute("tap ShopTab");
		LobbyShopPage shop = (LobbyShopPage)Host.Find("LobbyShopPage");

		Host.Execute("send LobbyShopPage OnBestOil");
		Assert.False(shop.buyButton.enabled);
		Host.Execute("send LobbyShopPage OnNos");
		Assert.True(shop.buyButton.enabled);

		Host.Execute("send LobbyShopPage OnEmergency");
		Host.Execute("send LobbyShopPage OnBuyItem");
		Confirm("GoldEmpty");
		Assert.True(EngineHost.RunUntil(() => Host.Find("GoldMain") != null, 2f));
		Assert.False(account.items.ContainsKey((int)CRSystem.eItemCode.Emergency));
	}

	[Fact]
	public void TrophiesAreExchangedForGoldAndForTires()
	{
		m_Server.CreateAccount("editor_user").trophy = 50;
		GameServer.Account account = EnterShop();
		long gold = account.gold, trophy = account.trophy;
		int tires = account.tires;

		Host.Execute("send MoneyInfo OnBuyGold");
		Host.Execute("send GoldMain OnBuyGold_2");
		Confirm("BuyGoldExp");
		Assert.True(EngineHost.RunUntil(() => PopupKey() == "BuyCompleteGold", 5f));
		Assert.Equal(gold + 6000, account.gold);
		Assert.Equal(trophy - 10, account.trophy);
		Assert.Contains("MyMoney: " + account.gold + "\n", Host.Screen());
		Assert.Contains("MyTrophy: " + account.trophy + "\n", Host.Screen());
		Assert.Null(Host.Find("GoldMain"));

		Host.Execute("send PopUp OnOkClick");
		Host.Execute("send TireBoard OnBuyTire");
		Host.Execute("send ShopTire OnBuyTire_1");
		Confirm("BuyTireExp");
		Assert.True(EngineHost.RunUntil(() => PopupKey() == "BuyCompleteTire", 5f));
		Assert.Equal(tires + 5, account.tires);
		Assert.Equal(account.tires, PlayerDataBase.instance.tireCount);
		Assert.Contains("MyTrophy: " + (trophy - 15) + "\n", Host.Screen());

		// Too few trophies for the offer: the trophy store is offered in its place.
		Host.Execute("send PopUp OnOkClick");
		Host.Execute("send TireBoard OnBuyTire");
		Host.Execute("send ShopTire OnBuyTire_6");
		Confirm("ShortTrophy");
		Assert.True(EngineHost.RunUntil(() => Host.Find("ShopTrophy") != null && Host.Find("ShopTire") == null, 2f));
		Assert.Equal(trophy - 15, account.trophy);
		Assert.Empty(EngineHost.Errors);
	}

	// The store flow that registers the purchase with the game server, which gives the trophies
	// once the store has been paid.
	[Fact]
	public void TrophiesBoughtInTheStoreArriveOnlyWhenPaid()
	{
		Glocalization.instance.billingPlatform = BillingPlatformDefines.eBillingPlatform.DraveLio;
		GameServer.Account account = EnterShop();
		long trophy = account.trophy;

		Host.Execute("send MoneyInfo OnBuyTrophy");
		Assert.Contains("0: 35\n", Host.Screen());
		Host.Execute("send ShopTrophy OnBuyTrophy_1");
		Confirm("BuyTrophyConfirm");
		Assert.True(EngineHost.RunUntil(() => PopupKey() == BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001.ToString(), 5f));
		Assert.Equal(trophy, account.trophy);
		Assert.Empty(account.pendingPurchases);

		Host.Execute("send PopUp OnOkClick");
		((BillingPlatform_Editor)BillingPlatform.instance).isPaid = true;
		Host.Execute("send ShopTrophy OnBuyTrophy_1");
		Confirm("BuyTrophyConfirm");
		Assert.True(EngineHost.RunUntil(() => Host.Screen().Contains("MyTrophy: " + (trophy + 35) + "\n"), 5f));
		Assert.Equal(trophy + 35, account.trophy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TrophiesBoughtAsAPresentGoToTheFriend()
	{
		GameServer.Account friend = m_Server.CreateAccount("editor_friend_1");
		Glocalization.instance.billingPlatform = BillingPlatformDefines.eBillingPlatform.DraveLio;
		((BillingPlatform_Editor)BillingPlatform.instance).isPaid = true;
		GameServer.Account account = EnterShop();
		long trophy = account.trophy;

		// The friend's row on the friend ranking shows the send-trophy button, which sends
		// OnGiveTrophyGift.
		FriendRankScrollUnit row = null;
		Assert.True(EngineHost.RunUntil(() =>
		{
			foreach (FriendRankScrollUnit unit in Object.FindObjectsOfType<FriendRankScrollUnit>())
			{
				if (unit.rankData != null && unit.rankData.accountSeq == friend.accountSeq && unit.sendTrophyButton.gameObject.activeSelf)
				{
					row = unit;
				}
			}
			return row != null;
		}, 5f));
		row.SendMessage("OnGiveTrophyGift");
		Host.Execute("send SendOrPleaseTrophy OnSendTrophy");
		Confirm("SendPresentMent");
		Host.Execute("send ShopTrophy OnBuyTrophy_2");
		Confirm("SendTrophyConfirm");

		Assert.True(EngineHost.RunUntil(() => friend.presents.Count == 1, 5f));
		Assert.Equal("002", friend.presents[0].presentType);
		Assert.Equal(60, friend.presents[0].presentQty);
		Assert.Equal(account.accountSeq, friend.presents[0].fromAccountSeq);
		Assert.Equal(trophy, account.trophy);
		Assert.Empty(EngineHost.Errors);
	}

	// The lobby offers a first purchase after two races; the garage's offer leads to the event sale.
	[Fact]
	public void TheOffersToNonBuyersShowAfterTwoRaces()
	{
		EnterShop();
		Host.Execute("tap MyCarHouseTab");
		GameEventSystem.instance.OnInGameCompleteFinish();
		GameEventSystem.instance.OnInGameCompleteFinish();
		Host.Execute("send AttendRewardPop OnExit");
		Host.Execute("send AttendEventPop OnExit");
		Assert.True(EngineHost.RunUntil(() => Host.Find("SendTireEvent") != null, 5f));
		Host.Execute("send SendTireEvent OnExit");

		// Unpaid, the store's failure is shown and the offer closes.
		Assert.True(EngineHost.RunUntil(() => Host.Find("NoneBuyUser") != null, 5f));
		Host.Execute("send NoneBuyUser BuyOk");
		Confirm(BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001.ToString());
		Assert.True(EngineHost.RunUntil(() => Host.Find("NoneBuyUser") == null, 2f));

		// The garage's offer waits for the lobby's popups (the player closes any other); its Ok
		// opens the event sale.
		Assert.True(EngineHost.RunUntil(() =>
		{
			Host.Execute("send PopUp OnOkClick");
			Host.Execute("send RecvGiftNotify OnOK");
			return Host.Find("GotyaNoneBuyUser") != null;
		}, 5f));
		Host.Execute("send GotyaNoneBuyUser BuyOk");
		Assert.True(EngineHost.RunUntil(() => Host.Find("EventSale") != null, 2f));
		Assert.Null(Host.Find("GotyaNoneBuyUser"));
		Assert.Empty(EngineHost.Errors);
	}
}
