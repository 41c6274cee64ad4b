/*
 * Tests the static data tables (cars, costs, skills, equipment, items, bosses, texts) and the way
 * reply packets fill the data bases. None of it needs a server. Reply builds a reply packet
 * straight from a JSON string, and each test hands that packet to the data base under test. The
 * asserts then read back the values the tables or the replies set, with the numbers each step
 * should produce.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class DataTests : EngineTest
{
	/// <summary>
	/// Fills a packet by the same OnJsonData call a received reply goes through, so the parsing is
	/// tested without a network.
	/// </summary>
	static T Reply<T>(string json) where T : NetRecive.NetReciveData, new()
	{
		T packet = new T();
		packet.OnJsonData(new JSONObject(json));
		return packet;
	}

	[Fact]
	public void GarageReadsClassStatsTuneAndClassUpCostsFromTheCarTable()
	{
		CarData.CarDataBase db = CarData.CarDataBase.instance;
		// Entry 1 of the car container is cast to the info type; the garage builds its car from
		// it.
		CarData.InfoDB.CarData spark = db.infoDB.GetCarContainer()[1] as CarData.InfoDB.CarData;

		CarDynamicData car = new CarDynamicData();
		car.Build(spark);
		// A newly built car starts in class C with a top speed of 200. One ClassUp raises the top
		// speed to 230.
		Assert.Equal(CRSystem.eCarClassType.C, car.userCarClassType);
		Assert.Equal(200f, car.currentClassData.maxSpeed);
		car.ClassUp();
		Assert.Equal(230f, car.currentClassData.maxSpeed);

		// The tune cost for class B accel at level 1 is 2000. Level 3 gives 0 rather than an
		// error.
		Assert.Equal(2000, db.turningCostDB.GetTurningCost(CRSystem.eCarClassType.B, CRSystem.eTurningType.Accel, 1));
		Assert.Equal(0, db.turningCostDB.GetTurningCost(CRSystem.eCarClassType.B, CRSystem.eTurningType.Accel, 3));
		// The class-up cost is looked up for the class after the car's current one, which here is
		// 30000.
		Assert.Equal(30000, db.upgradeCostDB.GetUpgradeCost(car.GetUserNextLevelClassType()));

		// The race's rival of each stage is drawn from the rival cars of that class or a lower one.
		foreach (int stage in EnemyRivalMaker.ms_RivalClassStage)
		{
			List<CarDynamicData> rivals;
			// Each rival stage s is turned into class value 4 − s; stage 1, for example, asks for
			// class value 3. Every such class must yield at least one rival car.
			CarInfoManager.instance.GetRivalCarDataByClass((CRSystem.eCarClassType)(4 - stage), out rivals);
			Assert.NotEmpty(rivals);
		}
	}

	[Fact]
	public void SkillAndEquipmentTablesGivePricesSlotsAndReinforcedValues()
	{
		Skill.SkillData bumper = Skill.SkillDataBase.instance.GetSkillDataByIndex(4);
		Assert.Equal(SkillDefines.eSlotType.Addtion, bumper.slotType);
		Assert.Equal(eSkillBuyCostType.Trophy, bumper.buyCostType);
		Skill.ActionResultData gold = Skill.SkillDataBase.instance.GetSkillDataByIndex(3).actionData.actionResultDataList[0];
		Assert.Equal(SkillDefines.eAbilityType.GoldGainFactor, gold.abilityType);
		// The gold-gain ability of skill 3 gives 15 for the arguments 20 and 0.
		Assert.Equal(15f, gold.GetAbilityValue(20, 0));

		EquipItem.EquipItemDataBase equip = EquipItem.EquipItemDataBase.instance;
		Assert.Equal(5000, equip.m_EquipItemCost.GotchaGold);
		Assert.Equal(1000, equip.m_SellCostDB.m_SellCost[(int)EquipItemDefines.eItemGrade.B]);

		EquipItemDynamicData item = new EquipItemDynamicData();
		item.Build(equip.GetEquipItemDataByIndex(1));
		// Four sub-options are added, index 2 twice. The asserts read only the first two slots.
		item.subOptionData.AddSubOption(0);
		item.subOptionData.AddSubOption(2);
		item.subOptionData.AddSubOption(1);
		item.subOptionData.AddSubOption(2);
		// The reinforce level is set before the values are read; both the main value 14 and the
		// second sub-option's 5 are taken at level 2.
		item.reinforceLV = 2;
		Assert.Equal(14, item.GetMainOptionValue());
		Assert.Equal(EquipItemDefines.eSubOptionType.GoldScore, item.subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_1).subOptionType);
		Assert.Equal(5, item.subOptionData.GetSubOption(EquipItemDefines.eOptionCount.Option_2).GetOptionVal(item.reinforceLV));
		Assert.Equal("MainOptionDesc_BladeWheel", item.staticData.mainOption.Description);
	}

	[Fact]
	public void EveryTextKeyTheTablesBuildHasAText()
	{
		List<string> keys = new List<string>();
		foreach (DriverData driver in DriverDataBase.inst.GetDriverList())
		{
			// Driver text keys count from 1 while clientIndex counts from 0, so clientIndex 0
			// gives "Char1" and "Char1Exp".
			keys.Add("Char" + (driver.clientIndex + 1));
			keys.Add("Char" + (driver.clientIndex + 1) + "Exp");
		}
		foreach (CarData.InfoDB.CarData car in CarData.CarDataBase.instance.infoDB.GetCarContainer().Values)
		{
			keys.Add("CarName_" + car.carName);
			keys.Add(Skill.SkillDataBase.instance.GetSkillDataByIndex(car.originalSkillIndex).nameCode + "_NoneLv");
			// A car whose synergyDriver is -1 is skipped, so no driver lookup is made for it.
			if (car.synergyDriver > -1)
			{
				keys.Add("synergy_" + DriverDataBase.inst.GetDriverDataFromClientIndex(car.synergyDriver).synergyType);
			}
			if (car.isMission)
			{
				keys.Add(car.missionType.ToString());
			}
		}
		EquipItem.EquipItemDataBase equip = EquipItem.EquipItemDataBase.instance;
		// Indexes are read from 1 upward until a lookup returns null, so the scan stops at the
		// first gap in the table.
		for (int i = 1; equip.GetEquipItemDataByIndex(i) != null; ++i)
		{
			keys.Add(equip.GetEquipItemDataByIndex(i).itemName);
			keys.Add(equip.GetEquipItemDataByIndex(i).mainOption.Description);
			keys.Add(EquipItemDefines.GetUnitCode(equip.GetEquipItemDataByIndex(i).mainOption.unitType));
		}
		for (int i = 1; equip.GetSubOptionByIndex(i) != null; ++i)
		{
			keys.Add(equip.GetSubOptionByIndex(i).description);
			keys.Add(EquipItemDefines.GetUnitCode(equip.GetSubOptionByIndex(i).unitType));
		}
		foreach (BossData boss in BossDataBase.instance.m_BossDataList)
		{
			keys.Add(boss.name + "_RewardCar");
		}

		foreach (string key in keys)
		{
			// A text equal to its own key counts as missing, so each key must resolve to something
			// else.
			Assert.NotEqual(key, Localization.instance.Get(key));
		}
	}

	[Fact]
	public void ItemTableTurnsServerNumbersIntoItemCodes()
	{
		List<CRSystem.eItemCode> codes;
		// Server number 101 gives two item codes and 2 gives one. An unknown 999 gives an empty
		// list, not null.
		ItemDataBase.inst.GetItemIndexFromRandomIndex(101, out codes);
		Assert.Equal(new[] { CRSystem.eItemCode.TB_BestOil, CRSystem.eItemCode.TB_Nos }, codes);
		ItemDataBase.inst.GetItemIndexFromRandomIndex(2, out codes);
		Assert.Equal(new[] { CRSystem.eItemCode.Nos }, codes);
		ItemDataBase.inst.GetItemIndexFromRandomIndex(999, out codes);
		Assert.Empty(codes);
	}

	[Fact]
	public void BossPrefabHoldsTheBossAndTheServerPointsGrowWithWins()
	{
		BossDataBase db = BossDataBase.instance;
		Assert.Equal(3, db.GetBossData(0).unlockRewardCar);
		Assert.Equal(3000, db.GetBossData(0).HP[2]);

		// The reply gives bossType 1 four points, and those land on boss index 0. Gaining 3 more
		// gives 4 + 3 = 7, and clearing the gained points returns to the server's 4.
		db.SetServerInfo(Reply<NetRecive.BossInfo>("{\"bosses\":[{\"bossType\":1,\"point\":4},{\"bossType\":9,\"point\":1}]}"));
		db.SetBossUnlockPoint(0, 3);
		Assert.Equal(7, db.GetBossUnlockPoint(0));
		db.ClearGainUnlockPoint();
		Assert.Equal(4, db.GetBossUnlockPoint(0));
		// The table holds one boss only, so index 1 has no data.
		Assert.Equal(1, db.curBossCount);
		Assert.Null(db.GetBossData(1));
	}

	[Fact]
	public void RankingRepliesAreKeptSortedAndRated()
	{
		// My own ID must be set first, because the group entry whose channelUserId is "me" is
		// marked isMe by matching it.
		SocialPlatformDataBase.instance.userData.gameServerUserID = "me";

		GlobalRankingDataBase global = GlobalRankingDataBase.instance;
		global.UpdateClassData(Reply<NetRecive.GlobalRankingInfo>("{\"classList\":[{\"ladderClassNo\":20,\"startValue\":90,\"endValue\":100,\"rewardQuantity\":5}]}"));
		// ladderClassNo 20 fills the Iron class with a reward of 5. A class the reply leaves out
		// stays null.
		Assert.Equal(5, global.GetClassData(GlobalRankingDefine.eClassType.Iron).m_RewardQuantity);
		Assert.Null(global.GetClassData(GlobalRankingDefine.eClassType.Legend_S));
		global.UpdateGroupData(Reply<NetRecive.GlobalRankingList>("{\"groupList\":[{\"channelUserId\":\"a\",\"score\":10,\"carNo\":2},{\"channelUserId\":\"me\",\"score\":30,\"carNo\":1}]}"));
		Assert.True(global.GetUserDataList()[0].isMe);
		Assert.Equal(new[] { 1, 2 }, global.GetUserDataList().ConvertAll(r => r.rank));
		global.ResetUpdateTime();
		// After the reset, the data base reports that it is time to refresh.
		Assert.True(global.isDBUpdateTime);

		TimeAttackRankingDataBase timeAttack = TimeAttackRankingDataBase.instance;
		timeAttack.UpdateGroupData(Reply<NetRecive.TimeAttackRankingList>(
			"{\"rankingUsers\":[{\"userId\":\"me\",\"record\":0},{\"userId\":\"a\",\"record\":90000,\"carInfo\":\"3_B\"},{\"userId\":\"b\",\"record\":70000},{\"record\":1}]}"));
		// In time attack the shorter record ranks higher: b with 70000, then a with 90000. My
		// record of 0 goes last, and the entry with no userId is left out of the list.
		Assert.Equal(new[] { "b", "a", "me" }, timeAttack.GetUserList().ConvertAll(u => u.m_rankData.userId));
		Assert.Equal(3, timeAttack.GetMyRank().rank);
		// The carInfo "3_B" gives the car class B.
		Assert.Equal(CRSystem.eCarClassType.B, timeAttack.GetUserList()[1].m_rankData.carClass);
		// The compared entry is the first other one with a longer record than the given time:
		// 90000 for 80000. Nothing is longer than 95000, so that gives null.
		Assert.Equal("a", timeAttack.GetCompareRank(80000).userId);
		Assert.Null(timeAttack.GetCompareRank(95000));
		// 83450 milliseconds is 1 minute, 23 seconds and 45 hundredths, shown as "01:23.45".
		Assert.Equal("01:23.45", timeAttack.GetTimeToString(83450));
		int prize;
		// A time of 70000 earns grade S and a prize of 30. 200000 falls to grade F.
		Assert.Equal("S", timeAttack.GetGradeToTime(70000, out prize));
		Assert.Equal(30, prize);
		Assert.Equal("F", timeAttack.GetGradeToTime(200000, out prize));
	}

	[Fact]
	public void LoginRepliesFillTheAccountAttendanceAndMessages()
	{
		PlayerDataBase player = PlayerDataBase.instance;
		long shownGold = 0;
		int shownTires = 0;
		// The handlers are subscribed before the reply arrives, so they record the values that
		// SetServerData and the tire setter announce.
		player.Event_ChangedGold += g => shownGold = g;
		player.Event_UpdateTireCount += t => shownTires = t;
		player.SetServerData(Reply<NetRecive.UserInfo>(
			"{\"info\":{\"gold\":1200,\"trophyCnt\":40,\"tireCnt\":4,\"canPresent\":true,\"isExistGroup\":true,\"maxDistance\":777}}"));
		Assert.Equal(1200, shownGold);
		Assert.Equal(40, player.trophyCount);
		Assert.True(PlayerDataBase.instance.isExistGroup);
		// The reply's maxDistance is stored as play_Distance_Init.
		Assert.Equal(777, player.play_Distance_Init);
		PlayerDataBase.instance.tireCount = 6;
		Assert.Equal(6, shownTires);

		AttendDataBase.instance.Build(Reply<NetRecive.AttendListInfo>(
			"{\"AttendRewardList\":[{\"attend_ivalue\":1,\"attend_reward_type\":3,\"attend_reward_cnt\":500}]}"));
		Assert.Equal(500, AttendDataBase.instance.m_AttendDataList[0].RewardCnt);

		ServerNotifyMsgDataBase messages = ServerNotifyMsgDataBase.instance;
		messages.UpdateServerData(Reply<NetRecive.MessageList>(
			"{\"messages\":[{\"msgType\":\"InviteFriend\",\"msgCode\":\"Invite_1\"},{\"msgType\":\"Nothing\",\"msgCode\":\"X\"}]}"));
		Assert.Equal("Invite_1", messages.GetRandomMessage(ServerNotifyMsgData.eMsgType.InviteFriend));
		// The reply has no PleaseTrophy message, so the call returns the type's name instead.
		Assert.Equal("PleaseTrophy", messages.GetRandomMessage(ServerNotifyMsgData.eMsgType.PleaseTrophy));
	}
}
