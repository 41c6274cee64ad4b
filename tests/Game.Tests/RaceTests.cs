using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RaceTests : ServerTest
{
	// The cars a race of another test left listed.
	public RaceTests()
	{
		Car.carList.Clear();
	}

	public override void Dispose()
	{
		Car.carList.Clear();
		base.Dispose();
	}

	// The Game scene's HUD, as the race finds it by name and by type, then the race's start: the title
	// patches the art, the garage loads the car, the scene sets the player up and lets it go.
	Player StartRace(CRSystem.ePlayLevel level)
	{
		AssetBundleManager.instance.Init();
		Assert.True(EngineHost.RunUntil(() => AssetBundleManager.instance.isCompletePatchResource, 20f));
		CRSystem.instance.playLevel = level;
		CRSystem.instance.mode = CRSystem.eMode.Game;
		string car = CRSystem.instance.recentCarName;
		AssetBundleManager.instance.StartCoroutine(AssetBundleManager.instance.GetLoadResource(car));
		Assert.True(EngineHost.RunUntil(() => AssetBundleManager.instance.GetResourceBundle(car) != null, 10f));

		EngineHost.Spawn("Main Camera", typeof(Camera), typeof(CameraQuake));
		EngineHost.Spawn("UI Root", typeof(UIRoot));
		foreach (string name in new[] { "PTTurboCount", "PTgold", "Numeric_RivalScore", "Numeric_RivalRank", "TxtFont", "TxtSpeed" })
		{
			EngineHost.Spawn(name, typeof(SortNumericSprite));
		}
		EngineHost.Spawn("RivalNicknameLabel", typeof(UILabel));
		EngineHost.Spawn("DefaultRivalPhoto", typeof(UISprite));
		EngineHost.Spawn("RivalPhoto", typeof(UITexture));
		EngineHost.Spawn("HUDEco", typeof(HUDEco));
		EngineHost.Spawn("HUDSensor", typeof(HUDSensor));
		EngineHost.Spawn("HUDPow", typeof(HUDPow));
		EngineHost.Spawn("BTStop", typeof(UICheckbox));
		EngineHost.Spawn("Camera_Checkbox", typeof(ChangeCamera));
		EngineHost.Spawn("LeftHandle", typeof(UIButton));
		EngineHost.Spawn("RightHandle", typeof(UIButton));
		EngineHost.Spawn("PTJumpButton", typeof(UIButtonMessage));
		NGUITools.AddChild<UISprite>(EngineHost.Spawn("GetItemIcon"));
		EngineHost.Spawn("ResultManager", typeof(ResultManager));
		EngineHost.Spawn("CollectParts", typeof(CollectParts));
		EngineHost.Spawn("BossAppearCutin", typeof(BossAppearCutin));
		EngineHost.Spawn("Pause");
		EngineHost.Spawn("ChaEffect", typeof(ChaEffect));
		EngineHost.Spawn("ChaChaEffect", typeof(ChaChaEffect));
		EngineHost.Spawn("TutorialManager", typeof(TutorialManager), typeof(BoxCollider));
		RivalResultCutin cutin = EngineHost.Spawn("RivalResultCutin", typeof(RivalResultCutin)).GetComponent<RivalResultCutin>();
		cutin.soundList = new[] { NGUITools.AddChild<AudioSource>(cutin.gameObject), NGUITools.AddChild<AudioSource>(cutin.gameObject) };
		foreach (System.Type hud in new[] { typeof(SkillIconList), typeof(CenterItemButton), typeof(Cutin), typeof(OilLengthUI), typeof(CheckPointNumber),
			typeof(ChaComboNumeric), typeof(RivalTimer), typeof(UIManager), typeof(SynergyUIEffect),
			typeof(TimeAttackTimer), typeof(TimeAttackBestRecord), typeof(TimeAttackSectionRapTime), typeof(ItemGroup) })
		{
			EngineHost.Spawn(hud.Name, hud);
		}
		GameObject skills = new GameObject("EquipItemSkillList");
		skills.SetActive(false);
		EquipItemSkillList list = skills.AddComponent<EquipItemSkillList>();
		list.m_arrSkillIcon = new[] { NGUITools.AddChild<UISprite>(skills), NGUITools.AddChild<UISprite>(skills) };
		list.m_arrSkillEffect = new[] { NGUITools.AddChild<UISprite>(skills), NGUITools.AddChild<UISprite>(skills) };
		list.m_arrSkillCooltime = new[] { NGUITools.AddChild<UILabel>(skills), NGUITools.AddChild<UILabel>(skills) };
		skills.SetActive(true);
		EngineHost.Frame();

		Player player = Player.instance;
		player.Init();
		player.GameStart();
		return player;
	}

	static T Place<T>(string prefab, int line, int z) where T : Car
	{
		T car = ((GameObject)Object.Instantiate(Resources.Load(prefab))).GetComponent<T>();
		if (car is Enemy enemy)
		{
			enemy.Create();
			enemy.gameObject.SetActive(true);
			enemy.Init(line, z);
		}
		else
		{
			(car as Item).Init(line, z, 0);
		}
		return car;
	}

	[Fact]
	public void ARunScoresItsNitroClashesCoinsAndDistanceByTheRules()
	{
		Player player = StartRace(CRSystem.ePlayLevel.Normal);
		float start = player.transform.localPosition.z;

		Place<Item>("Car/Item_Nitro", 0, (int)start);
		Place<Item>("Car/Item_Coin", 0, (int)start);
		Assert.True(EngineHost.RunUntil(() => player.IsNitroState() && player.coin > 0, 3f));
		// A coin pays its value times the gold gain; a nitro hit the booster points of the stage.
		Assert.Equal((int)(1 * player.Ability.m_GoldGainFactor), player.coin);
		Enemy bus = Place<Enemy>("Car/Enemy_Bus", 0, (int)start + 3);
		Assert.True(EngineHost.RunUntil(() => player.destroyCount == 1, 5f));
		Assert.Equal(CarCalculation.GetNitroScore(0, 0f, 0f), player.driveScore);
		Assert.DoesNotContain(bus, Car.carList);
		EngineHost.Frame();
		Assert.Equal(player.driveScore.ToString(), GameObject.Find("TxtFont").GetComponent<SortNumericSprite>().text);
		Assert.True(player.moveDistance > 0f && player.topSpeed > 0);

		// Without nitro a car ahead is a crash: the car loses speed and its combo.
		player.nitroTime = 0f;
		player.nitroRemainTime = 0f;
		float before = player.speed;
		Place<Enemy>("Car/Enemy_Truck", 0, (int)player.transform.localPosition.z + 3);
		Assert.True(EngineHost.RunUntil(() => player.crashCount == 1, 5f));
		Assert.True(player.speed < before);
		Assert.Equal(0, player.chaCombo);
		Assert.Empty(EngineHost.Errors);

		// Out of oil the car rolls to a stop and the run ends with its total by the rules.
		player.oil = 0f;
		Assert.True(EngineHost.RunUntil(() => !player.isGameStart, 10f));
		Assert.Equal(CarCalculation.TotalResultScore(player.driveScore, player.chaCount, player.bonusTotalScore, CRSystem.ePlayLevel.Normal), player.totalResultScore);
	}

	[Fact]
	public void ABossFightWonPaysTheBossPointsAndAFightLostKeepsItsHealth()
	{
		Player player = StartRace(CRSystem.ePlayLevel.Boss);
		BossEnemyManager boss = ((GameObject)Object.Instantiate(Resources.Load("Car/BossEnemyManager"))).GetComponent<BossEnemyManager>();
		boss.appearDistance = 0f;
		boss.readyTime = 0.1f;
		boss.weaponCooltime = 0.05f;
		boss.weaponDamage = 100000;

		Assert.True(EngineHost.RunUntil(() => player.isBossFinished, 5f));
		Assert.True(player.isBossSuccess);
		Assert.Equal(1, player.bossClearCount);
		Assert.Equal(CarCalculation.BossClashPoint(0), player.bossScore);
		Assert.Equal(System.Math.Min(CarCalculation.AddCollectParts(0, 0), player.bossClearEnableMaxCredit), player.bossCredit);
		Assert.Equal(1, player.bossRewardCount);

		// The camera comes back, then the next boss appears, is not hurt and the time runs out.
		Assert.True(EngineHost.RunUntil(() => !player.isBossMode, 5f));
		player.isBossFinished = false;
		boss.weaponDamage = 0;
		boss.fightTime = 0.3f;
		Assert.True(EngineHost.RunUntil(() => player.isBossFinished, 5f));
		Assert.False(player.isBossSuccess);
		Assert.Equal(1, player.bossFailCount);
		Assert.Equal(1f, player.bossRemainHP);
		Assert.Equal(CarCalculation.BossClashPoint(0), player.bossScore);
	}

	[Fact]
	public void ARivalLeftBehindWhenTheTimeIsUpCountsAsAWin()
	{
		Player player = StartRace(CRSystem.ePlayLevel.Normal);
		EnemyRival rival = ((GameObject)Object.Instantiate(Resources.Load("Car/Enemy_Rival"))).GetComponent<EnemyRival>();
		rival.gameObject.AddComponent<BaseData>();
		rival.Create();
		rival.gameObject.SetActive(true);
		rival.maxTimeLimit = 0f;
		EngineHost.Spawn("Enemy Group", typeof(EnemyGroup)).SendMessage("_CreateRivalEnemyComplete", rival);

		Assert.True(player.isRivalBattle);
		Assert.True(EngineHost.RunUntil(() => !player.isRivalBattle, 3f));
		Assert.Equal(1, player.rivalWinCount);
		Assert.Equal(CarCalculation.RivalClashPoint(), player.rivalScore);
		Assert.DoesNotContain(rival, Car.carList);
		Assert.Equal("PtCutinC_success_01", Object.FindObjectOfType<RivalResultCutin>().viewCutin.spriteName);
	}

	[Fact]
	public void ATimeAttackStopsTheClockAtTheGoalLineAndEndsWhenTheCarStops()
	{
		Player player = StartRace(CRSystem.ePlayLevel.TimeAttack);
		TimeAttackManager manager = player.m_TimeAttackManager;
		Assert.True(manager.m_ItemManager.m_FirstSetGoalLine);
		EngineHost.Run(0.3f);

		// The line is brought to the car: crossing it stops the clock.
		manager.m_ItemManager.m_GoalLine.GetComponent<ItemGoalLine>().Init(0, (int)player.transform.localPosition.z, 0);
		Assert.True(EngineHost.RunUntil(() => player.m_TimeAttack_PassPinishLine, 3f));
		float time = manager.m_UIManager.m_TimeAttackTimer.GetPlayTime();
		Assert.True(time > 0f);
		Assert.True(EngineHost.RunUntil(() => !player.isGameStart, 10f));
		Assert.True(player.TimeAttackFinishMode);
		Assert.Equal(0f, player.speed);
		Assert.Equal(time, manager.m_UIManager.m_TimeAttackTimer.GetPlayTime());
		Assert.Equal((int)(time * 1000), player.totalResultScore);
	}

	[Fact]
	public void ACoinCountChangedInMemoryIsReportedOnTheNextFrame()
	{
		Player player = StartRace(CRSystem.ePlayLevel.Normal);
		player.coin = 120;
		EngineHost.Frame();
		Assert.Equal(120, player.coin);
		Assert.Empty(EngineHost.Errors);

		// A memory editor finds the wrapper and flips its hidden word.
		object wrapper = typeof(Obf_Player).GetField("m_Coin", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
		FieldInfo hidden = typeof(CryptographyUtils.CryptoInt).GetField("m_Hidden", BindingFlags.Instance | BindingFlags.NonPublic);
		hidden.SetValue(wrapper, (int)hidden.GetValue(wrapper) ^ 0x400);
		EngineHost.Frame();
		Assert.Contains(EngineHost.Errors, e => e.Contains("changed in memory"));
	}
}
