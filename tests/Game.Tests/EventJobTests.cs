using UnityEngine;
using Xunit;

[Collection("engine")]
public class EventJobTests : ServerTest
{
	readonly GameServer.Account m_Account;

	// The server knows the player already.
	public EventJobTests()
	{
		m_Account = m_Server.CreateAccount("editor_user");
	}

	static bool Shown<T>() where T : Object
	{
		return Object.FindObjectOfType<T>() != null;
	}

	static bool Reach<T>() where T : Object
	{
		return CloseUntil(Shown<T>);
	}

	[Fact]
	public void TheFirstLoginOfADayStampsTheServersAttendanceDayAndTellsItsReward()
	{
		EnterLobby();

		// The board shows the server's seven days; today's stamp comes down and tells the reward.
		Assert.True(EngineHost.RunUntil(() => Shown<AttendRewardPop>(), 15f));
		AttendEventUnit[] days = Object.FindObjectOfType<AttendEventPop>().m_AttendUnit;
		Assert.Equal(7, days.Length);
		Assert.Equal("x3", days[1].m_ItemNumberLabel.text);
		Assert.True(days[0].m_Stamp.activeSelf);
		Assert.False(days[1].m_Stamp.activeSelf);
		Assert.Equal("Today's reward: Gold x1000", Object.FindObjectOfType<AttendRewardPop>().m_RewardExplain.text);
		Assert.Equal(2, AttendDataBase.instance.m_AttendResultCode);
		Assert.Equal(1, m_Account.attendDay);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AReturningPlayerIsToldOfTheComebackRewardAndTakesItInTheGarage()
	{
		m_Account.dormant = true;
		EnterLobby();
		Assert.True(Reach<ComeBackUserEventNotify>());
		Assert.True(Settle());
		long gold = m_Account.gold;

		// The reward is picked in the garage once a race has been run since the garage was seen.
		Host.Execute("tap MyCarHouseTab");
		EngineHost.Run(0.3f);
		Assert.False(Shown<ComeBackUserEvent>());
		Host.Execute("tap RankTab");
		GameEventSystem.instance.OnInGameCompleteFinish();
		Host.Execute("tap MyCarHouseTab");
		Assert.True(EngineHost.RunUntil(() => Shown<ComeBackUserEvent>(), 2f));

		// The second car of the gift, by its index in the car data; the garage shows it as owned.
		Host.Execute("send ComeBackUserEvent OnHummer");
		Host.Execute("send ComeBackUserEvent OnOK");
		Assert.True(EngineHost.RunUntil(() => !Shown<ComeBackUserEvent>(), 5f));
		Assert.NotNull(m_Account.CarByNo(13));
		Assert.True(CarInfoManager.instance.GetCarDataByName("Hummer").isHaveCar);
		Assert.Equal(gold, m_Account.gold);
		Assert.False(m_Account.dormant);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnEquipmentPresentIsToldAtTheLobbyAndItsNoticeLeadsToTheMailbox()
	{
		m_Account.presents.Add(new GameServer.Present { presentSeq = 1, presentType = "101", presentQty = 1, recvDate = "2024-01-01 00:00:00" });
		EnterLobby();

		// The first entry tells the tire event, then the present and the equipment it holds.
		Assert.True(Reach<SendTireEvent>());
		Assert.True(Reach<RecvGiftNotify>());
		Assert.True(Reach<PushEquipmentGotyaPop>());
		Assert.Equal("You got Equipment.", Object.FindObjectOfType<PushEquipmentGotyaPop>().gotyaItemName.text);

		Host.Execute("send PushEquipmentGotyaPop OnGiftPage");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyMailBoxAndInvitePage") != null, 2f));
		Assert.False(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.PushEquipGotya));
		Assert.True(Settle());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheAwardsResultShowsOnceAndAnAwardShowsThePlayersRecordFromTheServer()
	{
		m_Server.contents["AwardEventResult"] = true;
		m_Account.best["001"] = new GameServer.Record { score = 4321 };
		EnterLobby();

		Assert.True(Reach<ChaChaAwardsResultPop>());
		Host.Execute("send ChaChaAwardsResultPop OnExit");
		Assert.False(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.AwardEventResult));
		Assert.True(Settle());

		Host.Execute("send LobbyRank_FriendRankPage OnChaChaAwardsEvent");
		Host.Execute("send ChaChaAwards OnBestScore");
		Assert.True(EngineHost.RunUntil(() => Shown<ChaChaAwardsMyInfoPop>(), 3f));
		ChaChaAwardsMyInfo info = Object.FindObjectOfType<ChaChaAwardsMyInfoPop>().m_MyInfo;
		Assert.Equal("4321", info.iValue.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AfterTheTitleTheLobbyShowsTheServersPromotionRewardAndLetters()
	{
		m_Server.contents["Big100000000Event"] = true;
		m_Account.millionRewardType = 1;
		m_Account.letters.AddRange(new[] { 1, 3 });
		m_Account.wordsMade = 1;
		Host.Start();
		Assert.True(EngineHost.RunUntil(() => Host.Find("Terms") != null, 30f));
		Host.Execute("send Terms OnOkTerms");
		Assert.True(EngineHost.RunUntil(() => HTTP.instance.isLogin, 15f));
		Host.Execute("tap Title");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Lobby", 15f));

		// The promotion: the VIP reward of the server.
		Assert.True(Reach<MillionPromotionPopUP>());
		MillionPromotionPopUP promotion = Object.FindObjectOfType<MillionPromotionPopUP>();
		Assert.True(promotion.VIPItemGroup.activeSelf);
		Assert.False(promotion.ItemGroup.activeSelf);
		Assert.Equal("VIP promotion item 1", promotion.itemName[0].text);
		Host.Execute("send MillionPromotionPopUP OnExit");
		Assert.False(EventDataBase.instance.eventMillionPromotionDataBase.isEventActive);
		Assert.True(Settle());

		// The letter board: the letters the server keeps, and a stamp for the word made.
		Host.Execute("send LobbyRank_FriendRankPage OnGatheringAlphabet");
		GatheringAlphabetEventPopup board = Object.FindObjectOfType<GatheringAlphabetEventPopup>();
		Assert.True(EngineHost.RunUntil(() => board.m_CompleteLabel.text == "1", 3f));
		Assert.True(board.m_AlphabetSprite[0].gameObject.activeSelf);
		Assert.False(board.m_AlphabetSprite[1].gameObject.activeSelf);
		Assert.True(board.m_AlphabetSprite[2].gameObject.activeSelf);
		Assert.True(board.m_StampSprite[0].gameObject.activeSelf);
		Assert.False(board.m_StampSprite[1].gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	// The grand prix panel of the garage page.
	static GrandPrixRateView GarageRateView()
	{
		GameObject garage = ((LobbyMain)Host.Find("LobbyMain")).m_TabPageArray[(int)CRSystem.eLobbyTabPage.MyCarHousePage];
		return garage.GetComponent<LobbyMyCarHouseMainPage>().grandPrixRateView;
	}

	[Fact]
	public void ARunningGrandPrixShowsThePlayersRateInTheGarage()
	{
		m_Server.grandPrixStatus = "001";
		m_Account.grandPrixBest = new GameServer.Record { score = 5000, carNo = 9 };
		EnterLobby();
		Assert.True(Settle());
		Assert.True(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix));

		Host.Execute("tap MyCarHouseTab");
		GrandPrixRateView rate = GarageRateView();
		Assert.True(EngineHost.RunUntil(() => rate.myRateLabel.text == "My rate: 1", 3f));
		Assert.True(rate.myRateLabel.gameObject.activeInHierarchy);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AGrandPrixEntryAfterARaceTellsTheFirstEntrysRewardOnceADay()
	{
		m_Server.grandPrixStatus = "001";
		m_Account.cars[0].carNo = 17;	// the McLaren, the one car the grand prix takes
		Player player = StartRace("DriveModeButton");
		for (int race = 1; race <= 2; race++)
		{
			// Each race ends with a better score, which the garage's button enters.
			player.driveScore = 1000 * race;
			player.oil = 0f;
			player.speed = 0f;
			Assert.True(EngineHost.RunUntil(() => Host.Find("Ok") != null, 8f));
			Host.Execute("tap Ok");
			Assert.True(EngineHost.RunUntil(() => Host.Find("ReturnMyCarHouse") != null, 4f));
			Host.Execute("tap ReturnMyCarHouse");
			// The garage's grand prix panel has started (its title set), so its button is live.
			Assert.True(EngineHost.RunUntil(() => Host.Find("GrandPrixAdd") is GrandPrixAdd add && add.titleLabel.text.Length > 0, 5f));
			Host.Execute("tap grandPrixAddButton");
			Assert.Equal("GrandPrixMessage", PopupKey());
			Host.Execute("send PopUp OnOkClick");
			Assert.True(EngineHost.RunUntil(() => m_Account.grandPrixBest?.score == player.totalResultScore && Loading.currentLoading == null, 5f));
			// Only the day's first entry tells its reward.
			Assert.Equal(race == 1, PopupKey() == "GrandRegistReward");
			if (race == 1)
			{
				// The garage's panel shows the rate of the new entry without the page being opened again.
				GrandPrixRateView rate = GarageRateView();
				Assert.True(EngineHost.RunUntil(() => rate.myRateLabel.text.StartsWith("My rate: "), 3f));
				Host.Execute("send PopUp OnOkClick");
				Host.Execute("send LobbyMyCarHouseMainPage OnGameStart");
				Host.Execute("tap DriveModeButton");
				Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game" && player.isGameStart, 8f));
			}
		}
		Assert.Empty(EngineHost.Errors);
	}
}
