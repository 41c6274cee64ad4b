using System;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class GarageJobTests : ServerTest
{
	GameServer.Account account
	{
		get { return m_Server.FindAccount("editor_user"); }
	}

	// The garage tab, opened as the player opens it.
	void EnterGarage()
	{
		EnterLobbyAndClosePopups();
		Host.Execute("tap MyCarHouseTab");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyMyCarHouseMainPage") != null && Loading.currentLoading == null, 10f));
		EngineHost.Run(0.3f);
	}

	static void Send(string command, float seconds = 0.5f)
	{
		Assert.Equal(string.Empty, Host.Execute(command));
		EngineHost.Run(seconds);
	}

	static bool Shows(string text)
	{
		return Host.Screen().Contains(text + "\n");
	}

	static void AssertShows(params string[] texts)
	{
		foreach (string text in texts)
		{
			Assert.True(Shows(text), text + " not in " + Host.Screen());
		}
	}

	// Waits for the request the last command sent and for its answer to be shown.
	static void Answered(Func<bool> condition)
	{
		Assert.True(EngineHost.RunUntil(() => Loading.currentLoading == null && condition(), 10f));
	}

	[Fact]
	public void TheLobbyLoadsThePlayersDataShowsItsCurrenciesAndSwitchesTabs()
	{
		EnterLobbyAndClosePopups();

		// Signed in and loaded by the lobby itself; the bar shows the server's balances.
		AssertShows("MyMoney: " + account.gold, "MyTrophy: " + account.trophy);
		Assert.Equal(account.tires, PlayerDataBase.instance.tireCount);
		AssertShows("m_PageLabel: Weekly ranking");

		// A tab of the bar, then the ready button of another page, which leads to the garage.
		Send("tap DriverTab");
		Assert.NotNull(Host.Find("LobbyDriverPage"));
		Assert.Null(Host.Find("LobbyRankPage"));
		Send("tap MailBoxTab");
		Send("send LobbyGameReadyButton OnUIClickReadyButton");
		Assert.NotNull(Host.Find("LobbyMyCarHouseMainPage"));
		Assert.Null(Host.Find("LobbyMailBoxAndInvitePage"));
		AssertShows("m_PageLabel: Garage");

		// The bar's trophy button opens the trophy shop.
		Send("send MoneyInfo OnBuyTrophy");
		Assert.NotNull(Host.Find("ShopTrophy"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BackInTheLobbyTheTiresRecoverOnTheTimerAndAWaitingGiftMarksTheMailBox()
	{
		EnterLobbyAndClosePopups();

		// Meanwhile a tire went and is a second from coming back, and a friend sent gold.
		account.tires = GameServer.TireMax - 1;
		account.tireClock = DateTime.UtcNow.AddSeconds(1 - Glocalization.instance.spec.tireRecoverySecondTime);
		account.presents.Add(new GameServer.Present { presentSeq = 1, presentType = "003", presentQty = 100, recvDate = DateTime.Now.ToString("yyyyMMddHHmmss") });

		// The lobby comes back (as after a race), checks the tires and the gifts.
		EngineHost.LoadScene("Lobby");
		Assert.True(EngineHost.RunUntil(() => PlayerDataBase.instance.tireCount == GameServer.TireMax - 1, 10f));
		LobbyTabButtonContents tabBar = (LobbyTabButtonContents)Host.Find("LobbyTabButtonContents");
		Assert.True(EngineHost.RunUntil(() => tabBar.m_MailBoxButton.m_NewMarkObject.activeSelf, 10f));
		TireBoard board = (TireBoard)Host.Find("TireBoard");
		Assert.Equal(0f, board.sprite[GameServer.TireMax - 1].color.a);

		// The timer runs out and asks the server again, which gives the tire back.
		Assert.True(EngineHost.RunUntil(() => PlayerDataBase.instance.tireCount == GameServer.TireMax, 10f));
		Assert.Equal(GameServer.TireMax, account.tires);
		Assert.Equal(1f, board.sprite[GameServer.TireMax - 1].color.a);
		Assert.Equal(string.Empty, board.timeLabel.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheGarageBrowsesTheCarsRefusesWhatTheTrophiesCannotPayAndBuysACarWithGold()
	{
		m_Server.CreateAccount("editor_user").trophy = 50;
		EnterGarage();
		AssertShows("CarName_Label: AVEO", "pageCountLabel: 1 / 1");

		// The cars not owned, then one back, which wraps round to the last.
		Send("send LobbyMyCarHouseMainPage OnDontHaveCarList");
		AssertShows("CarName_Label: VIPER", "pageCountLabel: 1 / 4");

		// The premium car wants more trophies than the player has.
		Send("send LobbyMyCarHouseMainPage OnBuyOrUnLock");
		Assert.Equal("TrophyEmpty", PopupKey());
		Send("send PopUp OnCancelClick");

		Send("send LobbyMyCarHouseMainPage OnLeftArrow", 1f);
		AssertShows("CarName_Label: SPARK", "pageCountLabel: 4 / 4", "BuyCost_Label: 15000");
		long gold = account.gold;
		Send("send LobbyMyCarHouseMainPage OnBuyOrUnLock");
		Assert.Equal("BuyCarMent", PopupKey());
		Send("send PopUp OnOkClick", 0f);
		Answered(() => account.cars.Count == 2 && Shows("MyMoney: " + (gold - 15000)));
		Assert.Equal(gold - 15000, account.gold);

		// The bought car is the one shown among the owned cars; leaving the garage makes it the
		// race car on the server.
		EngineHost.Run(0.5f);
		AssertShows("CarName_Label: SPARK", "pageCountLabel: 1 / 2");
		Send("tap ShopTab");
		Assert.True(EngineHost.RunUntil(() => account.selectedCarSeq == account.CarByNo(2).carSeq, 10f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TuningToTheTopOpensTheClassUpWhichTheGoldLeftCannotTuneFurther()
	{
		m_Server.CreateAccount("editor_user").gold = 21000;
		EnterGarage();
		long gold = account.gold;

		// Each stat three times, each priced by the class and level.
		Send("send LobbyMyCarHouseMainPage OnUpgrade");
		AssertShows("AccelTuneCost_Label: 500");
		GameServer.Car car = account.cars[0];
		int levels = car.accel + car.speed + car.fuel;
		foreach (string button in new[] { "OnTuneAccelButton", "OnTuneSpeedButton", "OnTuneOilButton" })
		{
			for (int i = 0; i < 3; i++)
			{
				Send("send LobbyMyCarHouseMainPage " + button, 0f);
				levels++;
				Answered(() => car.accel + car.speed + car.fuel == levels);
			}
		}
		Assert.Equal(gold - 9800, account.gold);

		// The form closes by itself and the button offers the class-up.
		EngineHost.Run(0.8f);
		Assert.Equal(LobbyMyCarHouseMainPage.eButtonFunc.CarClassUp, ((LobbyMyCarHouseMainPage)Host.Find("LobbyMyCarHouseMainPage")).funcButton);
		AssertShows("ClassUpgradeCount_Label: 10000");
		Send("send LobbyMyCarHouseMainPage OnUpgrade");
		Assert.Equal("GoldUnlock", PopupKey());
		Send("send PopUp OnOkClick", 0f);
		Answered(() => PopupKey() == "UpgradeComplete");
		Assert.Equal("B", car.carClass);
		Assert.Equal(gold - 19800, account.gold);
		AssertShows("MyMoney: " + account.gold);

		// The new class starts its tuning over at its own prices, soon more than the gold left.
		Send("send PopUp OnOkClick");
		Send("send LobbyMyCarHouseMainPage OnUpgrade");
		AssertShows("AccelTuneCost_Label: 1000");
		Send("send LobbyMyCarHouseMainPage OnTuneAccelButton", 0f);
		Answered(() => car.accel == 2);
		Send("send LobbyMyCarHouseMainPage OnTuneSpeedButton");
		Assert.Equal("GoldEmpty", PopupKey());
		Assert.Equal(1, car.speed);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheSkillsOfACarAreBoughtFittedAndTakenOff()
	{
		// The player's car has reached the top class; the tires are used up.
		GameServer.Account player = m_Server.CreateAccount("editor_user");
		player.cars[0].carClass = "R";
		player.tires = 0;
		EnterGarage();
		AssertShows("TireCount_Label: 0", "Upgrade_Label: " + Localization.instance.Get("SetSkill"));
		CarDynamicData car = CarInfoManager.instance.GetCarDataByName("AVEO");
		long gold = account.gold;

		// The skills page of the top class sells a skill, then puts it on the car.
		Send("send LobbyMyCarHouseMainPage OnUpgrade");
		XClassPop page = (XClassPop)Host.Find("XClassPop");
		Send("send XClassPop OnBuySkill_1", 0f);
		Answered(() => account.skills.Count == 1 && car.skillData.GetInventorySkillData(3) != null);
		Assert.True(account.gold < gold && Shows("MyMoney: " + account.gold));
		Assert.EndsWith(" Lv.1", page.buyLabels[0].text);

		Send("send XClassPop OnAttachSkill_1", 0f);
		Answered(() => account.skills[0][3] == 1);
		Assert.Equal(1, car.skillData.GetAddtionEquipSkillCount());
		Assert.StartsWith(Localization.instance.Get("Skill_GoldGain_NoneLv"), page.skillLabels[0].text);

		// Taken off again.
		Send("send XClassPop OnDetachSkill_1", 0f);
		Answered(() => account.skills[0][3] == 0 && page.skillLabels[0].text.Length == 0);
		Assert.Equal(0, car.skillData.GetAddtionEquipSkillCount());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AChanceDrawWinsACarOfItsClassesAndATradeGivesACarForAnother()
	{
		EnterGarage();

		// The chance car, drawn for its price; the result shows the class the server gave.
		Send("send LobbyMyCarHouseMainPage OnDontHaveCarList");
		Send("send LobbyMyCarHouseMainPage OnRightArrow", 1f);
		AssertShows("CarName_Label: " + Localization.instance.Get("CarName_Mustang"));
		long trophy = account.trophy;
		Send("send LobbyMyCarHouseMainPage OnStartGotYaEventCar", 0f);
		Answered(() => Host.Find("GotYaResult") != null);
		GameServer.Car won = account.CarByNo(21);
		Assert.Contains(won.carClass, new[] { "S", "A" });
		Assert.Equal(trophy - 30, account.trophy);
		AssertShows("m_lbCarClass: " + won.carClass + " class", "MyTrophy: " + account.trophy);

		// Closing, confirmed, shows the car among the owned ones.
		Send("send GotYaResult OnClose");
		Assert.Equal("GotYaClose", PopupKey());
		Send("send PopUp OnOkClick", 1f);
		Assert.Null(Host.Find("GotYaResult"));
		AssertShows("CarName_Label: " + Localization.instance.Get("CarName_Mustang"), "pageCountLabel: 1 / 2");

		// The first car given for the first tradeable one not owned, which takes its class.
		Send("send LobbyMyCarHouseMainPage OnTradeCar");
		AssertShows("SellCar: AVEO C", "BuyCar: SPARK");
		Send("send TradeCarPop OnTrade");
		Assert.Equal("TradeCarConfirm", PopupKey());
		Send("send PopUp OnOkClick", 0f);
		Answered(() => Host.Find("TradeCarPop") == null && Shows("CarName_Label: SPARK"));
		Assert.Null(account.CarByNo(1));
		Assert.Equal("C", account.CarByNo(2).carClass);
		AssertShows("pageCountLabel: 2 / 2", "MyTrophy: " + account.trophy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheEventSaleSellsAPackageTheGoldPaysForAndSendsToTheGoldShopOtherwise()
	{
		EnterGarage();

		// The sale from the garage's button; the car package costs more than the gold.
		Send("send LobbyMyCarHouseMainPage OnEventCarList");
		Send("tap Package1");
		Assert.Equal("Package1", PopupKey());
		Send("send PopUp OnOkClick", 0f);
		Answered(() => PopupKey() == "GoldEmpty");
		Assert.Single(account.cars);
		Send("send PopUp OnCancelClick");

		long gold = account.gold;
		// The oil package: paid, its items on the server, the sale closed with its message.
		Send("tap Package8");
		Send("send PopUp OnOkClick", 0f);
		Answered(() => Host.Find("EventSale") == null);
		Assert.Equal(gold - 10000, account.gold);
		Assert.Equal(5, account.items[1]);
		// The game's own counts are synced too, for the race that follows.
		Assert.Equal(5, CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.Emergency));
		AssertShows("mentLabel: " + Localization.instance.Get("OilPackageBuyComplete"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StartingARaceSpendsATireAndLoadsTheRaceWithTheCarShown()
	{
		EnterGarage();

		// The tires went meanwhile, so the server refuses and the garage stays usable.
		account.tires = 0;
		account.tireClock = DateTime.UtcNow;
		Send("send LobbyMyCarHouseMainPage OnGameStart");
		Send("send DriveModeInfo OnDriveMode", 0f);
		Answered(() => PopupKey() == "SVC_5001");
		Send("send PopUp OnOkClick");

		// With a tire back the normal drive mode starts: the car drives off and the race loads.
		account.tires = 1;
		Send("send LobbyMyCarHouseMainPage OnGameStart");
		Send("send DriveModeInfo OnDriveMode", 0f);
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game", 15f));
		Assert.Equal(0, account.tires);
		Assert.Equal(CRSystem.ePlayLevel.Normal, CRSystem.instance.playLevel);
		Assert.Equal(account.accountSeq, Player.instance.memberNo);
		Assert.Equal("AVEO", CRSystem.instance.recentCarName);
		Assert.Empty(EngineHost.Errors);
	}
}
