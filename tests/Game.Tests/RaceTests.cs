using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RaceTests : ServerTest
{
	// A drive race as the player starts it from the garage, with the scene's own traffic, coins and
	// hurdles stopped and taken off the road, so that a test places its own.
	static Player StartDrive()
	{
		Player player = StartRace("DriveModeButton");
		foreach (MonoBehaviour group in new MonoBehaviour[] { Object.FindObjectOfType<EnemyGroup>(), Object.FindObjectOfType<ItemGroup>(), Object.FindObjectOfType<HurdleGroup>() })
		{
			group.enabled = false;
		}
		foreach (Car other in Car.carList.ToArray())
		{
			if (other != player)
			{
				Object.DestroyImmediate(other.gameObject);
			}
		}
		Car.carList.RemoveAll(c => c != player);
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
		Player player = StartDrive();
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
	public void ARivalLeftBehindWhenTheTimeIsUpCountsAsAWin()
	{
		Player player = StartDrive();
		EnemyRival rival = ((GameObject)Object.Instantiate(Resources.Load("Car/Enemy_Rival"))).GetComponent<EnemyRival>();
		rival.gameObject.AddComponent<BaseData>();
		rival.Create();
		rival.gameObject.SetActive(true);
		rival.maxTimeLimit = 0f;
		Object.FindObjectOfType<EnemyGroup>().SendMessage("_CreateRivalEnemyComplete", rival);

		Assert.True(player.isRivalBattle);
		Assert.True(EngineHost.RunUntil(() => !player.isRivalBattle, 3f));
		Assert.Equal(1, player.rivalWinCount);
		Assert.Equal(CarCalculation.RivalClashPoint(), player.rivalScore);
		Assert.DoesNotContain(rival, Car.carList);
		Assert.Equal("PtCutinC_success_01", Object.FindObjectOfType<RivalResultCutin>().viewCutin.spriteName);
	}

	[Fact]
	public void ARivalWhoseCarBundleIsNotLoadedIsDroppedAndReported()
	{
		StartDrive();
		EnemyGroup group = Object.FindObjectOfType<EnemyGroup>();
		System.Collections.Generic.List<CarDynamicData> cars;
		CarInfoManager.instance.GetRivalCarDataByClass(CRSystem.eCarClassType.C, out cars);
		CarDynamicData car = cars.Find(c => AssetBundleManager.instance.GetResourceBundle(c.carName) == null);
		EnemyRival rival = ((GameObject)Object.Instantiate(Resources.Load("Car/Enemy_Rival"))).GetComponent<EnemyRival>();
		rival.gameObject.AddComponent<BaseData>();
		rival.Create();
		rival.gameObject.SetActive(true);
		group.SendMessage("_CreateRivalEnemyComplete", rival);

		// The new rival's car failed to download: no half-built rival stays, and the old one goes.
		group.StartCoroutine(EnemyRivalMaker.Create(car.carName, CRSystem.eCarClassType.C, group.gameObject));
		EngineHost.RunUntil(() => false, 0.5f);
		Assert.Null(Object.FindObjectOfType<EnemyRival>());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ACoinCountChangedInMemoryIsReportedOnTheNextFrame()
	{
		Player player = StartDrive();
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
