using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("engine")]
public class RaceResultJobTests : EngineTest
{
	readonly GameServer m_Server = GameServer.Start(0);
	readonly Glocalization.ServerData m_Settings = Glocalization.instance.server;
	readonly GameServer.Account m_Account;

	// The settings point the game at the server of this test; the player's account is there already.
	public RaceResultJobTests()
	{
		Glocalization.instance.server = new Glocalization.ServerData
		{
			httpServerIP = m_Server.baseUrl,
			secureHttpServerIP = m_Server.baseUrl,
			logServerIP = m_Server.baseUrl + "/log/",
			logGameCode = m_Settings.logGameCode,
			channeldCode = m_Settings.channeldCode,
		};
		AssetBundleManager.instance.cdnReleaseURL_Android = m_Server.baseUrl;
		m_Account = m_Server.CreateAccount("editor_user");
	}

	public override void Dispose()
	{
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();
		Glocalization.instance.server = m_Settings;
		Glocalization.instance.spec.enableHurdleMode = true;
		m_Server.Dispose();
		base.Dispose();
	}

	// The race as the player starts it: the lobby signed in and loaded, the garage's start button,
	// the mode chosen. The Game scene gets the result screens the host's scene does not hold yet.
	Player StartRace(string mode)
	{
		Host.Start();
		Assert.True(EngineHost.RunUntil(() =>
		{
			AssetBundleManager.instance.Init();
			return AssetBundleManager.instance.isCompletePatchResource;
		}, 20f));
		EngineHost.LoadScene("Lobby");
		Assert.True(EngineHost.RunUntil(() => Host.Find("AttendEventPop") != null && CRSystem.instance.GetMyInfo(CRSystem.eRankType.Total) != null, 15f));
		Host.Execute("send AttendEventPop OnExit");
		Host.Execute("tap MyCarHouseTab");
		Host.Execute("send LobbyMyCarHouseMainPage OnGameStart");
		if (mode != null)
		{
			Host.Execute("send DriveModeInfo " + mode);
		}
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game", 10f));
		BuildResults();
		BuildButtons();
		Assert.True(EngineHost.RunUntil(() => Player.instance.isGameStart, 5f));
		return Player.instance;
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
		Player player = StartRace("OnDriveMode");

		// The scene built its road, traffic and coins; the car's own skill lit its icon; the
		// friend ahead is the rival.
		Assert.NotNull(Object.FindObjectOfType<Background>().GetCurrentMap());
		Assert.True(EngineHost.RunUntil(() => Car.carList.Exists(c => c is Enemy) && Car.carList.Exists(c => c is ItemCoin), 3f));
		Assert.Equal("icon_skill_01", GameObject.Find("MaxSpeedFactor").GetComponent<UISprite>().spriteName);
		Assert.Equal(CRSystem.instance.GetRankDataList(CRSystem.ePlayLevel.Normal).Find(r => !r.isMe).nickname, Text("RivalNicknameLabel"));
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
		Player player = StartRace("OnBossMode");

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
		Player player = StartRace("OnTimeAttackMode");

		// The goal line is brought to the car: crossing it stops the clock and the car.
		TimeAttackManager manager = player.m_TimeAttackManager;
		EngineHost.Run(0.3f);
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

		Host.Execute("tap ReturnMyCarHouse");
		Assert.True(EngineHost.RunUntil(() => Host.Find("LobbyMyCarHouseMainPage") != null, 5f));
	}

	[Fact]
	public void PauseAndTheBackgroundStopTheRaceThePauseMenuLeavesForTheGarageWhereTheNextRaceStarts()
	{
		Player player = StartRace("OnDriveMode");

		Host.Execute("send PauseMenu OnPressedPauseButton");
		Assert.True(player.isPause);
		Assert.Equal(0f, Time.timeScale);
		float distance = player.moveDistance;
		EngineHost.Run(0.3f);
		Assert.Equal(distance, player.moveDistance);

		Host.Execute("send PauseMenu OnPressedContinuePlayButton");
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
		Host.Execute("send DriveModeInfo OnDriveMode");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game" && GameObject.Find("MaxSpeedFactor") != null, 8f));
		Assert.NotNull(Object.FindObjectOfType<Background>().GetCurrentMap());
		Assert.True(player.isGameStart && !player.isPause);
		distance = player.moveDistance;
		Assert.True(EngineHost.RunUntil(() => player.moveDistance > distance, 2f));
		Assert.Equal(3, m_Account.tires);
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

	// ------------------------------------------------------------------ the Game scene's result screens

	// A link the scene makes: the blank child that stood in for it goes.
	static T Link<T>(T blank, T linked) where T : Object
	{
		if (blank)
		{
			Object.DestroyImmediate(blank is Component c ? c.gameObject : blank);
		}
		return linked;
	}

	static T Child<T>(string name, GameObject parent, params System.Type[] more) where T : Component
	{
		System.Type[] types = new System.Type[more.Length + 1];
		types[0] = typeof(T);
		more.CopyTo(types, 1);
		GameObject go = EngineHost.Spawn(name, types);
		go.transform.parent = parent.transform;
		return go.GetComponent<T>();
	}

	static T[] Children<T>(GameObject parent, params string[] names) where T : Component
	{
		T[] list = new T[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list[i] = Child<T>(names[i], parent);
		}
		return list;
	}

	static T[] PrefabChildren<T>(GameObject prefab, params string[] names) where T : Component
	{
		T[] list = new T[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list[i] = EngineHost.Prefab(names[i], typeof(T)).GetComponent<T>();
			list[i].transform.parent = prefab.transform;
		}
		return list;
	}

	// Buttons under the parent that send their message, with themselves, to the target.
	static UIButton[] Buttons(GameObject parent, Component target, params string[] messages)
	{
		UIButton[] list = new UIButton[messages.Length];
		for (int i = 0; i < messages.Length; i++)
		{
			list[i] = Child<UIButton>(messages[i].Substring(2), parent, typeof(UIButtonMessage), typeof(BoxCollider));
			UIButtonMessage message = list[i].GetComponent<UIButtonMessage>();
			message.target = Link(message.target, target.gameObject);
			message.functionName = messages[i];
		}
		return list;
	}

	// The record celebration of a score list: its sound, its touch blocker, its fireworks.
	static void Record(NewRecordControl record, ResultManager results)
	{
		record.m_ResultManager = Link(record.m_ResultManager, results);
		record.gameObject.AddComponent<AudioSource>();
		record.gameObject.AddComponent<BoxCollider>();
		record.m_FireworksParticleS = Link(record.m_FireworksParticleS, EngineHost.Prefab("FireworksS", typeof(ParticleEmitter)));
		record.m_FireworksParticleB = Link(record.m_FireworksParticleB, EngineHost.Prefab("FireworksB", typeof(ParticleEmitter)));
		record.gameObject.SetActive(false);
	}

	// The jump button's message; the pause panel's ways back to the lobby, which a guest does not get.
	static void BuildButtons()
	{
		GameObject.Find("PTJumpButton").GetComponent<UIButtonMessage>().functionName = "PressedJumpButton";
		GameObject pause = Object.FindObjectOfType<UICamera>().transform.Find("Pause").gameObject;
		ReturnMenu menu = Child<ReturnMenu>("ReturnMenu", pause);
		UIButton[] buttons = Buttons(menu.gameObject, menu, "OnReturnMyCarRoom", "OnReturnShop", "OnReturnReady");
		Object.FindObjectOfType<PauseMenu>().hiddenButton = buttons.Select(b => b.gameObject).ToArray();
	}

	// The five screens the result manager switches between, in its order, under it, hidden.
	static void BuildResults()
	{
		ResultManager results = Object.FindObjectOfType<ResultManager>();
		GameObject row = EngineHost.Prefab("ScoreUnit", typeof(ScoreUnit));
		ScoreUnit unit = row.GetComponent<ScoreUnit>();
		unit.m_UnitSprite = PrefabChildren<UISprite>(row, "BackBar", "BackBarIcon", "BonusIcon", "MoneyIcon");
		unit.m_UnitLabel = PrefabChildren<UILabel>(row, "CharacterBonusValue", "ScoreCenterSubject", "ScoreCenterValue", "ScoreName", "ScoreRightSubject", "ScoreRightValue");

		BackgroundControl background = Child<BackgroundControl>("ResultBackground", results.gameObject);
		background.m_Labels = Children<UILabel>(background.gameObject, "ModeName", "ResultName", "TotalName");

		BoastControl boast = Child<BoastControl>("Boast", results.gameObject);
		boast.m_BoastScrollList.gameObject.AddComponent<UIGrid>();
		boast.m_BoastScrollList.boastUnit = Link(boast.m_BoastScrollList.boastUnit, EngineHost.Prefab("BoastUnit", typeof(UILabel)));
		Buttons(boast.gameObject, boast, "OnExit");
		Buttons(boast.gameObject, boast.m_BoastScrollList, "OnBoast");

		ChangeRankControl changeRank = Child<ChangeRankControl>("ChangeRank", results.gameObject, typeof(AudioSource));
		changeRank.m_ResultManager = Link(changeRank.m_ResultManager, results);
		changeRank.m_AnchorCenter.AddComponent<Animation>();
		Buttons(changeRank.gameObject, changeRank, "OnOk", "OnViewBoast");

		ModeResult mode = Child<ModeResult>("ModeResult", results.gameObject);
		ModeScoreList scores = mode.m_ScoreList;
		scores.gameObject.AddComponent<UIGrid>();
		scores.gameObject.AddComponent<AudioSource>();
		scores.m_ScoreUnit = Link(scores.m_ScoreUnit, row);
		scores.m_DriveModeUnitScoreType = new[] { ScoreUnit.eScoreType.RecordDistance, ScoreUnit.eScoreType.Coin, ScoreUnit.eScoreType.RaceScore,
			ScoreUnit.eScoreType.ComboScore, ScoreUnit.eScoreType.ChaChaBonus, ScoreUnit.eScoreType.RivalScore, ScoreUnit.eScoreType.DriveResultScore };
		scores.m_BossModeUnitScoreType = new[] { ScoreUnit.eScoreType.RecordDistance, ScoreUnit.eScoreType.Coin, ScoreUnit.eScoreType.RaceScore,
			ScoreUnit.eScoreType.BossScroe, ScoreUnit.eScoreType.RivalScore, ScoreUnit.eScoreType.BossResultScore };
		Record(scores.m_NewRecord, results);
		mode.m_ButtonGroup = Buttons(scores.m_ButtonPanel, mode, "OnOk", "OnReturnMyCarHouse", "OnReturnRanking", "OnReturnShop");
		TimeAttackScore timeAttack = mode.m_TimeAttackScore;
		timeAttack.gradeObjs = Children<Transform>(timeAttack.gradePanel, "F", "C", "B", "A", "S", "SS").Select(t => t.gameObject).ToArray();
		timeAttack.m_NewRecord = Link(timeAttack.m_NewRecord, scores.m_NewRecord);
		timeAttack.m_ButtonPanel = Link(timeAttack.m_ButtonPanel, scores.m_ButtonPanel);
		scores.m_NewRecord.gradePanel = Link(scores.m_NewRecord.gradePanel, timeAttack.gradePanel);
		timeAttack.gameObject.SetActive(false);
		timeAttack.gradePanel.SetActive(false);

		TotalResult total = Child<TotalResult>("TotalResult", results.gameObject);
		TotalScoreList totalScores = total.m_TotalScoreList;
		totalScores.gameObject.AddComponent<UIGrid>();
		totalScores.gameObject.AddComponent<AudioSource>();
		totalScores.m_ScoreUnit = Link(totalScores.m_ScoreUnit, row);
		totalScores.m_TotalScoreUnitType = new[] { ScoreUnit.eScoreType.CurrentTotalScore, ScoreUnit.eScoreType.BestTotalScore };
		Record(totalScores.m_NewRecord, results);
		Buttons(totalScores.m_ButtonPanel, total, "OnReturnMyCarHouse", "OnReturnRanking", "OnReturnShop");
		total.m_PartsRewardPop.gameObject.SetActive(false);
		total.m_BossUnlockNoticePop.gameObject.SetActive(false);

		results.m_Objects = new[] { background.gameObject, boast.gameObject, changeRank.gameObject, mode.gameObject, total.gameObject };
		results.HideResult();
	}
}
