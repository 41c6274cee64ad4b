using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("engine")]
public class RaceResultJobTests : EngineTest
{
	GameServer m_Server = GameServer.Start(0);
	readonly Glocalization.ServerData m_Settings = Glocalization.instance.server;
	readonly ITestOutputHelper m_Out;

	public RaceResultJobTests(ITestOutputHelper output)
	{
		m_Out = output;
		Glocalization.instance.server = new Glocalization.ServerData
		{
			httpServerIP = m_Server.baseUrl,
			secureHttpServerIP = m_Server.baseUrl,
			logServerIP = m_Server.baseUrl + "/log/",
			logGameCode = m_Settings.logGameCode,
			channeldCode = m_Settings.channeldCode,
		};
		AssetBundleManager.instance.cdnReleaseURL_Android = m_Server.baseUrl;
	}

	public override void Dispose()
	{
		OSPlatformProcessInvoker.instance.ResetSingletoneModule();
		Glocalization.instance.server = m_Settings;
		m_Server.Dispose();
		base.Dispose();
	}

	void Dump(string what)
	{
		m_Out.WriteLine("---- " + what + " scene " + EngineHost.LoadedScene);
		m_Out.WriteLine(Host.Screen());
		foreach (string e in EngineHost.Errors) m_Out.WriteLine("ERR " + e);
		EngineHost.Errors.Clear();
	}

	[Fact]
	public void Explore()
	{
		Host.Start();
		Assert.True(EngineHost.RunUntil(() =>
		{
			AssetBundleManager.instance.Init();
			return AssetBundleManager.instance.isCompletePatchResource;
		}, 20f));
		EngineHost.LoadScene("Lobby");
		Assert.True(EngineHost.RunUntil(() => Host.Find("AttendEventPop") != null, 15f));
		Host.Execute("send AttendEventPop OnExit");
		EngineHost.Run(0.2f);
		Dump("lobby");
		m_Out.WriteLine(Host.Execute("tap MyCarHouseTab"));
		EngineHost.Run(1f);
		m_Out.WriteLine(Host.Execute("send LobbyMyCarHouseMainPage OnGameStart"));
		EngineHost.Run(0.3f);
		m_Out.WriteLine(Host.Execute("send PopUp OnOkClick"));
		m_Out.WriteLine(Host.Execute("send DriveModeInfo OnDriveMode"));
		EngineHost.Run(1f);
		Dump("after start");
		EngineHost.RunUntil(() => EngineHost.LoadedScene == "Game", 8f);
		BuildResults();
		EngineHost.Run(2f);
		Dump("game");
		Player p = Player.instance;
		m_Out.WriteLine("start " + p.isGameStart + " speed " + p.speed + " oil " + p.oil);
		p.oil = 0f;
		EngineHost.RunUntil(() => !p.isGameStart, 15f);
		EngineHost.Run(3f);
		Dump("end");
		EngineHost.Run(3f);
		Dump("end2");
		m_Out.WriteLine(Host.Execute("tap Ok"));
		EngineHost.Run(3f);
		Dump("total");
		m_Out.WriteLine(Host.Execute("tap ReturnMyCarHouse"));
		EngineHost.Run(3f);
		Dump("lobby again");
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
