using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("engine")]
public class RaceResultJobTests : ServerTest
{
	readonly GameServer.Account m_Account;

	// The player's account is on the server already.
	public RaceResultJobTests()
	{
		m_Account = m_Server.CreateAccount("editor_user");
	}

	public override void Dispose()
	{
		Glocalization.instance.spec.enableHurdleMode = true;
		base.Dispose();
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	// The labels of the score rows on screen, name to value.
	static Dictionary<string, string> Rows()
	{
		Dictionary<string, string> rows = new Dictionary<string, string>();
		foreach (ScoreUnit unit in Object.FindObjectsOfType<ScoreUnit>())
		{
			if (unit.gameObject.activeInHierarchy)
			{
				rows[unit.m_UnitLabel[3].text] = unit.m_UnitLabel[5].text;
			}
		}
		return rows;
	}

	[Fact]
	public void ARaceFromTheGarageRunsWithItsSkillsBuysEmergencyOilAndSendsItsScoreToTheModeResult()
	{
		GameServer.Account friend = m_Server.CreateAccount("editor_friend_1");
		friend.best["001"] = new GameServer.Record { score = 3000, carNo = 1 };
		m_Account.best["001"] = new GameServer.Record { score = 100, carNo = 1 };
		m_Account.items[(int)CRSystem.eItemCode.BestOil] = 1;
		m_Account.toolboxDraw = 102;
		m_Account.items[(int)CRSystem.eItemCode.TB_Magnet] = m_Account.items[(int)CRSystem.eItemCode.TB_DoubleGold] = 1;
		Player player = StartRace("DriveModeButton");

		// The Best Oil and the tool box's draw (a magnet and double gold) act from the start and are used up.
		Assert.Equal(0.6f, player.Ability.m_OilConsumeFactor, 3);
		Assert.Equal(2f, player.Ability.m_GoldGainFactor);
		Assert.Equal(new[] { 0 }, m_Account.items.Values.Distinct());

		// The scene built its road, traffic and coins; the car's own skill lit its icon; the
		// friend ahead is the rival, not the player's own best; no Nos is offered to one who owns none.
		Assert.NotNull(Object.FindObjectOfType<Background>().GetCurrentMap());
		Assert.True(EngineHost.RunUntil(() => Car.carList.Exists(c => c is Enemy) && Car.carList.Exists(c => c is ItemCoin), 3f));
		Assert.Equal("icon_skill_01", GameObject.Find("MaxSpeedFactor").GetComponent<UISprite>().spriteName);
		Assert.Equal(CRSystem.instance.GetRankDataList(CRSystem.ePlayLevel.Normal).Find(r => !r.isMe).nickname, Text("RivalNicknameLabel"));
		Assert.Equal(0, Object.FindObjectOfType<CenterItemButton>().ShowTime());

		// A finger held on the left half of the screen steers a lane to the left.
		Host.Execute("touch left 0.3");
		Assert.True(EngineHost.RunUntil(() => player.transform.localPosition.x == -Background.lineSpace, 2f));

		// The first magnet picked up shows its tutorial, which holds the race until it is touched.
		PlayerPrefs.DeleteKey("PTTutorial4");
		Item magnet = ((GameObject)Object.Instantiate(Resources.Load("Car/Item_Magnet"))).GetComponent<Item>();
		magnet.Init(-1, (int)player.transform.localPosition.z, 0);
		Assert.True(EngineHost.RunUntil(() => player.isTutorial, 2f));
		Assert.Equal("Magnet: the coins nearby fly to you.", Text("tutorialLabel"));
		Host.Execute("tap TutorialManager");
		Assert.True(EngineHost.RunUntil(() => !player.isTutorial, 1f));
		Host.Execute("tap Camera_Checkbox");
		Assert.Equal((int)ChangeCamera.eType.B, PlayerPrefs.GetInt("CameraType"));
		Host.Execute("tap PTJumpButton");
		Assert.Equal(1, player.jumpCount);

		// Twenty units on, the first hurdles of the data base stand on the road ahead: two cones.
		player.moveDistance = 20f;
		Assert.True(EngineHost.RunUntil(() => Car.carList.Count(c => c is HurdleHone) == 2, 2f));

		// Out of oil, the emergency oil is offered for sale; bought, it fills the tank.
		long gold = m_Account.gold;
		player.oil = 0f;
		Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<CenterItemButton>().itemSprite.spriteName == "buy_Emergency", 2f));
		Host.Execute("tap CenterItemButton");
		Assert.True(player.oil > 0f);
		Assert.True(EngineHost.RunUntil(() => m_Account.gold == gold - 1500, 3f));

		// Stopped with no oil, the race sends its score; the mode result shows what the server
		// recorded, celebrates the first record, then offers the next screen.
		player.driveScore = 1000;
		player.oil = 0f;
		player.speed = 0f;
		Assert.True(EngineHost.RunUntil(() => Host.Find("ModeResult") != null, 5f));
		Assert.Equal(1, m_Account.playCount);
		Assert.Equal(1, PlayerPrefs.GetInt("Camera_B_Type_Count"));
		Dictionary<string, string> rows = Rows();
		Assert.True(m_Account.best["001"].score >= 1000);
		Assert.Equal(m_Account.best["001"].score.ToString(), rows[Localization.instance.Get("DriveModeState")]);
		Assert.Equal(m_Account.totalDistance.ToString(), rows[Localization.instance.Get("RecordDistance")]);
		Assert.NotNull(Host.Find("NewRecordControl"));
		Assert.Null(Host.Find("Ok"));
		Assert.True(EngineHost.RunUntil(() => Host.Find("Ok") != null, 4f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ABossRaceSendsItsBossPointsFromTheTotalResultAndReturnsToTheShop()
	{
		// A best boss score the run will not reach: no record to celebrate.
		m_Account.best["002"] = new GameServer.Record { score = 900000000, carNo = 1 };
		Player player = StartRace("BossModeButton");
		Assert.Equal(GameServer.TireMax - 2, m_Account.tires);
		Assert.Equal(m_Account.tires, PlayerDataBase.instance.tireCount);

		// Far enough down the road the scene sends the boss; a quick and weak one is beaten.
		BossEnemyManager boss = Object.FindObjectOfType<BossEnemyManager>();
		player.moveDistance = boss.appearDistance;
		boss.readyTime = 0.1f;
		boss.weaponCooltime = 0.05f;
		boss.weaponDamage = 100000;
		Assert.True(EngineHost.RunUntil(() => player.isBossFinished, 5f));
		Assert.True(player.isBossSuccess);
		int bossScore = player.bossScore;
		Assert.True(bossScore > 0);

		player.oil = 0f;
		player.speed = 0f;
		Assert.True(EngineHost.RunUntil(() => Host.Find("Ok") != null, 5f));
		Assert.Equal(1, m_Account.playCount);
		Host.Execute("tap Ok");

		// The total result claims the boss reward with this run's points.
		Assert.NotNull(Host.Find("TotalResult"));
		Assert.True(EngineHost.RunUntil(() => m_Account.hiddenBossPoint == bossScore, 3f));
		Assert.Equal(PlayerDataBase.instance.goldAmount.ToString(), Text("m_HaveGold"));

		Host.Execute("tap ReturnShop");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyShopPage") != null, 5f));
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ATimeAttackSendsItsTimeShowsItsGradeAndReturnsToTheGarage()
	{
		Player player = StartRace("TimeAttackModeButton");
		long gold = m_Account.gold;

		// The goal line comes down the course as the car drives; brought to the car, crossing it
		// stops the clock and the car.
		TimeAttackManager manager = player.m_TimeAttackManager;
		float goal = manager.m_ItemManager.m_GoalLine.transform.localPosition.z;
		Assert.True(EngineHost.RunUntil(() => manager.m_ItemManager.m_GoalLine.transform.localPosition.z < goal, 2f));
		manager.m_ItemManager.m_GoalLine.GetComponent<ItemGoalLine>().Init(0, (int)player.transform.localPosition.z, 0);
		Assert.True(EngineHost.RunUntil(() => player.m_TimeAttack_PassPinishLine, 3f));
		player.speed = 0f;

		// The server keeps the time; the result shows it as the new best with its grade and prize,
		// then offers the way back.
		Assert.True(EngineHost.RunUntil(() => Host.Find("TimeAttackScore") != null, 5f));
		Assert.Equal(1, m_Account.playCount);
		int time = (int)m_Account.best["003"].score;
		Assert.Equal((int)(manager.m_UIManager.m_TimeAttackTimer.GetPlayTime() * 1000), time);
		string shown = TimeAttackRankingDataBase.instance.GetTimeToString(time);
		Assert.Equal(shown, Text("currentTime"));
		Assert.Equal(shown, Text("bestTime"));
		Assert.True(EngineHost.RunUntil(() => Host.Find("ReturnMyCarHouse") != null, 4f));
		int prize;
		Assert.NotNull(Host.Find(TimeAttackRankingDataBase.instance.GetGradeToTime(time, out prize)));
		Assert.Equal(prize.ToString(), Text("prizeLabel"));
		Assert.Equal(gold + player.coin + prize, m_Account.gold);

		Host.Execute("tap ReturnMyCarHouse");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyMyCarHouseMainPage") != null, 5f));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PauseAndTheBackgroundStopTheRaceThePauseMenuLeavesForTheGarageWhereTheNextRaceStarts()
	{
		Player player = StartRace("DriveModeButton");

		Host.Execute("tap BTStop");
		Assert.True(player.isPause);
		Assert.Equal(0f, Time.timeScale);
		float distance = player.moveDistance;
		EngineHost.Run(0.3f);
		Assert.Equal(distance, player.moveDistance);

		Host.Execute("tap PressedContinuePlayButton");
		Assert.Null(Host.Find("ReturnMenu"));
		Assert.True(EngineHost.RunUntil(() => player.moveDistance > distance, 2f));

		// The device sends the game to the background: the race pauses itself.
		Host.Execute("send OSPlatform_PluginReciver OnBackground");
		Assert.True(player.isPause);
		Assert.Equal(0f, Time.timeScale);

		Host.Execute("tap ReturnMyCarRoom");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyMyCarHouseMainPage") != null, 5f));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, m_Account.playCount);

		// From the garage the next race starts afresh.
		Host.Execute("send LobbyMyCarHouseMainPage OnGameStart");
		Host.Execute("tap DriveModeButton");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game" && GameObject.Find("MaxSpeedFactor") != null, 8f));
		Assert.NotNull(Object.FindObjectOfType<Background>().GetCurrentMap());
		Assert.True(player.isGameStart && !player.isPause);
		distance = player.moveDistance;
		Assert.True(EngineHost.RunUntil(() => player.moveDistance > distance, 2f));
		Assert.Equal(3, m_Account.tires);
		Assert.Empty(EngineHost.Errors);
	}

	// With the hurdle mode, as shipped, the total result of a run past a friend shows the rank change.
	[Fact]
	public void WithTheHurdleModeTheTotalResultOfARunPastAFriendShowsTheRankChange()
	{
		GameServer.Account friend = m_Server.CreateAccount("editor_friend_1");
		friend.best["001"] = new GameServer.Record { score = 3000, carNo = 1 };
		Player player = StartRace("DriveModeButton");

		player.driveScore = 4000;
		player.oil = 0f;
		player.speed = 0f;
		Assert.True(EngineHost.RunUntil(() => Host.Find("Ok") != null, 8f));
		Host.Execute("tap Ok");
		Assert.True(EngineHost.RunUntil(() => Host.Find("ChangeRankControl") != null, 6f));
		Assert.Equal("Friend 1", Object.FindObjectOfType<ChangeRankControl>().m_OtherRank.nickName.text);
		Host.Execute("tap ViewBoast");
		Assert.Equal("Friend 1", Object.FindObjectOfType<BoastScrollList>().GetComponentInChildren<UILabel>().text);
		Assert.Empty(EngineHost.Errors);
	}

	// Without the hurdle mode a race goes straight from the garage and its mode result leads back.
	[Fact]
	public void ARecordThatPassesAFriendShowsTheRankChangeAndTheBoastListThenTheRankingPage()
	{
		GameServer.Account friend = m_Server.CreateAccount("editor_friend_1");
		friend.best["001"] = new GameServer.Record { score = 3000, carNo = 1 };
		Glocalization.instance.spec.enableHurdleMode = false;
		Player player = StartRace(null);

		// A run that scores past the friend: after the record, the change of rank.
		player.driveScore = 4000;
		player.oil = 0f;
		player.speed = 0f;
		Assert.True(EngineHost.RunUntil(() => Host.Find("ChangeRankControl") != null, 6f));
		ChangeRankControl change = Object.FindObjectOfType<ChangeRankControl>();
		Assert.Equal(m_Account.best["001"].score.ToString(), change.m_MyRank.score.text);
		Assert.Equal("Friend 1", change.m_OtherRank.nickName.text);
		Assert.Equal("3000", change.m_OtherRank.score.text);

		// The boast list names the friend passed; leaving it comes back to the change of rank.
		Host.Execute("tap ViewBoast");
		Assert.Equal("Friend 1", Object.FindObjectOfType<BoastScrollList>().GetComponentInChildren<UILabel>().text);
		Host.Execute("tap Exit");
		Assert.NotNull(Host.Find("ChangeRankControl"));
		Host.Execute("tap Ok");
		Assert.NotNull(Host.Find("ModeResult"));

		Host.Execute("tap ReturnRanking");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyRankPage") != null && EngineHost.LoadedScene == "Lobby", 5f));
		Assert.Empty(EngineHost.Errors);
	}
}
