// Stand-in for the game's server: the answer of every path the game posts, each
// computed from the request and the account's state. Error codes the game acts on: SVC_5002 not
// enough gold, SVC_5015 not enough trophies, SVC_5008 top class, SVC_1001 banned, SVC_1002
// withdrawal pending, SVC_8012/8013 weekly reward already taken / none due, SVC_9001 inspection.
// Codes of this stand-in for refusals the game has no code for: SVC_5001 no tire left, SVC_5003
// not owned or unknown, SVC_5004 already owned, SVC_5005 inventory full; SVC_9000 anything else.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

public sealed partial class GameServer
{
	const string NotEnoughGold = "SVC_5002", NotEnoughTrophy = "SVC_5015", TopClass = "SVC_5008";
	const string NoTire = "SVC_5001", NotOwned = "SVC_5003", AlreadyOwned = "SVC_5004", InventoryFull = "SVC_5005";
	const string ServerError = "SVC_9000";

	static readonly string[] s_Classes = { "R", "S", "A", "B", "C" };	// CRSystem.eCarClassType order
	static readonly string[] s_Modes = { "001", "002", "003" };		// normal, boss, time attack

	void AddRoutes()
	{
		// title and login
		m_Routes["/service/inspection/check/"] = r => inspectionErrorCode != null ? Fail(inspectionErrorCode) : new JsonObject { ["ClientFlag"] = false };
		m_Routes["/service/notice/get/"] = r => new JsonObject { ["notice"] = notice, ["noticeUrl"] = noticeUrl };
		m_Routes["/service/whitelist/"] = r => new JsonObject { ["result"] = new JsonArray() };
		m_Routes["/service/resource/carlist/"] = CarOpenSpec;
		m_Routes["/service/event/control/"] = EventControl;
		m_Routes["/service/message/list/"] = r => new JsonObject { ["messages"] = Messages() };
		m_Routes["/user/auth/login/"] = Login;
		m_Routes["/user/auth/Verifytoken/"] = Verifytoken;
		m_Routes["/user/auth/logout/"] = r => new JsonObject();
		m_Routes["/user/auth/withdrawal/"] = r => Set(() => r.account.withdrawal = true);
		m_Routes["/user/auth/cancelwithdrawal/"] = CancelWithdrawal;

		// account, lobby data
		m_Routes["/user/info/update/"] = r => Set(() => { r.account.nickName = r.Str("nickName"); r.account.pictureUrl = r.Str("pictureUrl"); });
		m_Routes["/user/info/get/"] = UserInfo;
		m_Routes["/user/tire/check/"] = TireCheck;
		m_Routes["/user/car/list/"] = CarList;
		m_Routes["/user/car/select/"] = SelectCar;
		m_Routes["/user/car/upgrade/"] = UpgradeCar;
		m_Routes["/user/car/tune/"] = TuneCar;
		m_Routes["/user/car/compensate/"] = TradeValueList;
		m_Routes["/user/character/list/"] = CharacterList;
		m_Routes["/user/character/select/"] = SelectCharacter;
		m_Routes["/user/character/random/select/"] = SelectRandomDriver;
		m_Routes["/user/dummy/list/get/"] = DummyUsers;
		m_Routes["/user/boss/get/"] = BossInfo;
		m_Routes["/user/boss/star/reward/"] = BossResult;
		m_Routes["/skill/get/list/"] = SkillList;
		m_Routes["/skill/buy/"] = BuySkill;
		m_Routes["/skill/equip/"] = EquipSkill;
		m_Routes["/invitation/list/"] = InvitationList;
		m_Routes["/invitation/invite/"] = Invite;
		m_Routes["/setting/present/allow/"] = r => Set(() => r.account.allowPresent = r.Bool("allow"));
		m_Routes["/setting/versus/allow/"] = r => Set(() => r.account.versusReject = !r.Bool("allow"));
		m_Routes["/user/boast/set/"] = r => Set(() => r.account.boastReject = r.Bool("boastReject"));
		m_Routes["/user/info/profile/display/agree/"] = r => Set(() => r.account.privacyAgree = r.Str("agreement") == "Y");

		// shop
		m_Routes["/shop/car/buy/"] = BuyCar;
		m_Routes["/shop/car/unlockbuy/"] = UnlockBuyCar;
		m_Routes["/shop/car/unlock/"] = UnlockMission;
		m_Routes["/shop/car/gacha/"] = CarGacha;
		m_Routes["/shop/car/buyClass/"] = BuyClass;
		m_Routes["/shop/car/compensate/"] = TradeBuyCar;
		m_Routes["/shop/character/buy/"] = BuyCharacter;
		m_Routes["/shop/character/random/buy/"] = BuyRandomDriver;
		m_Routes["/shop/Character/Buy/CharacterRewardBuyInfo/"] = CharacterRewardBuyInfo;
		m_Routes["/shop/Character/Buy/CharacterRewardSellInfo/"] = CharacterRewardSellInfo;
		m_Routes["/shop/Character/Buy/CharacterRewardBuy/"] = CharacterRewardBuy;
		m_Routes["/shop/item/list/"] = ItemList;
		m_Routes["/shop/item/buy/"] = r => BuyItem(r, false);
		m_Routes["/shop/item/rebuy/"] = r => BuyItem(r, true);
		m_Routes["/shop/item/buy/season2/"] = r => BuyItem(r, r.Bool("retry"));
		m_Routes["/shop/package/buy/"] = BuyPackage;
		m_Routes["/shop/gold/exchange/"] = r => Exchange(r, false);
		m_Routes["/shop/tire/exchange/"] = r => Exchange(r, true);
		m_Routes["/shop/billing/raven/register/"] = BillingRegister;
		m_Routes["/shop/billing/raven/confirm/"] = BillingConfirm;
		m_Routes["/shop/billing/raven/cancel/"] = r => Set(() => r.account.pendingPurchases.Remove(r.Long("nonce")));
		m_Routes["/shop/billing/raven/remain/transaction/"] = RemainTransactions;

		// equipment
		m_Routes["/user/character/equip/info/"] = EquipList;
		m_Routes["/user/character/equip/"] = EquipItem;
		m_Routes["/user/character/equip/gatya/"] = EquipGacha;
		m_Routes["/user/character/equip/sell/"] = SellEquip;
		m_Routes["/user/character/equip/reinforce/"] = Reinforce;
		m_Routes["/user/character/slot/buy/"] = BuySlot;
		m_Routes["/user/character/slot/info/"] = SlotInfo;
		m_Routes["/user/character/inventory/info/"] = r => new JsonObject { ["inventorySpaceCnt"] = r.account.inventorySpace, ["equipItemCnt"] = Inventory(r.account).Count };
		m_Routes["/user/character/inventory/buy/"] = BuyInventory;

		// the race
		m_Routes["/play/game/start/"] = GameStart;
		m_Routes["/play/item/use/"] = UseItem;
		m_Routes["/play/item/buyuse/"] = BuyUseItem;
		m_Routes["/play/ff/"] = FF;
		m_Routes["/play/game/finish/"] = GameFinish;
		m_Routes["/TimeAttack/game/finish/"] = TimeAttackFinish;
		m_Routes["/play/versus/reward/"] = r => new JsonObject { ["rewardFactor"] = "0", ["rewardGold"] = 0, ["remainGoldAmt"] = r.account.gold };

		// rankings
		m_Routes["/ranking/current/list/"] = r => RankList(r, false);
		m_Routes["/ranking/previous/list/"] = r => RankList(r, true);
		m_Routes["/ranking/previous/reward/"] = PrevRankReward;
		m_Routes["/TimeAttack/current/list/"] = r => TimeAttackList(r, false);
		m_Routes["/TimeAttack/previous/list/"] = r => TimeAttackList(r, true);
		m_Routes["/ladder/get/myInfo/"] = LadderInfo;
		m_Routes["/ladder/get/myGroup/"] = LadderGroup;
		m_Routes["/ladder/reward/resource/get/"] = r => new JsonObject { ["classList"] = LadderClasses() };
		m_Routes["/ladder/reward/"] = LadderReward;
		m_Routes["/ladder/roulette/resource/"] = RouletteResource;
		m_Routes["/ladder/roulette/result/get/"] = Roulette;
		m_Routes["/ladder/roulette/winner/info/"] = RouletteWinners;

		// presents
		m_Routes["/tire/present/list/"] = GiftList;
		m_Routes["/tire/present/send/"] = SendGift;
		m_Routes["/tire/present/recv/"] = RecvGift;
		m_Routes["/tire/present/recvAll/"] = RecvAllGift;
		m_Routes["/tire/present/dormancyReward/"] = DormancyReward;

		// events
		m_Routes["/event/grandprix/info/"] = GrandPrixInfo;
		m_Routes["/event/grandprix/regist/"] = GrandPrixRegist;
		m_Routes["/event/car/give/"] = GiveEventCar;
		m_Routes["/event/review/complete/"] = Review;
		m_Routes["/event/Attend/AwardListInfo/"] = r => new JsonObject { ["AttendRewardList"] = AttendRewards() };
		m_Routes["/event/letter/get/"] = r => new JsonObject { ["indexValues"] = Ints(r.account.letters) };
		m_Routes["/event/letter/ObtainLetter/"] = ObtainLetter;
		m_Routes["/event/letter/complate/"] = LetterComplete;
		m_Routes["/event/OneMillionPromotionInfo/"] = r => new JsonObject { ["rewardType"] = r.account.millionRewardType };
		m_Routes["/event/Award/AwardRecordInfo/"] = r => new JsonObject();
		m_Routes["/event/Award/AwardRecordMyInfo/"] = AwardMyInfo;
		m_Routes["/event/getTurboCharterInfo/"] = r => new JsonObject { ["carNo"] = 0, ["carName"] = string.Empty, ["score"] = 0, ["pictureUrl"] = string.Empty, ["status"] = "004" };
		m_Routes["/check/achievementClient/"] = r => new JsonObject();
	}

	// ---------------------------------------------------------------- helpers

	static JsonObject Set(Action change)
	{
		change();
		return new JsonObject();
	}

	static JsonArray Ints(IEnumerable<int> values)
	{
		JsonArray array = new JsonArray();
		foreach (int v in values)
		{
			array.Add(v);
		}
		return array;
	}

	static JsonArray Missions(Account a)
	{
		return Ints(a.missions);
	}

	/// <summary>Takes the price, or gives the game's not-enough code and takes nothing.</summary>
	static JsonObject Pay(Account a, long gold, long trophy)
	{
		if (a.gold < gold)
		{
			return Fail(NotEnoughGold);
		}
		if (a.trophy < trophy)
		{
			return Fail(NotEnoughTrophy);
		}
		a.gold -= gold;
		a.trophy -= trophy;
		return null;
	}

	static int ClassIndex(string carClass)
	{
		int i = Array.IndexOf(s_Classes, carClass);
		return i < 0 ? s_Classes.Length - 1 : i;
	}

	Account AccountByUser(string userId)
	{
		m_AccountsByUser.TryGetValue(userId ?? string.Empty, out Account a);
		return a;
	}

	Record CurrentRecord(Account a, string mode)
	{
		a.best.TryGetValue(mode, out Record rec);
		return rec;
	}

	// ---------------------------------------------------------------- title and login

	JsonObject CarOpenSpec(Request r)
	{
		JsonArray cars = new JsonArray();
		foreach (int carNo in CarNos())
		{
			cars.Add(new JsonObject { ["carNo"] = carNo });
		}
		return new JsonObject { ["cars"] = cars };
	}

	JsonObject Login(Request r)
	{
		string userId = r.Str("userId");
		if (userId.Length == 0)
		{
			return Fail(ServerError);
		}
		Account a = AccountByUser(userId);
		bool registered = a == null;
		if (a == null)
		{
			a = CreateAccount(userId);
		}
		if (a.blockExpire.Length > 0)
		{
			JsonObject banned = Fail("SVC_1001");
			banned["blockExpire"] = a.blockExpire;
			return banned;
		}
		if (a.withdrawal)
		{
			m_WithdrawalRefused = a;
			return Fail("SVC_1002");
		}
		DateTime now = DateTime.UtcNow;
		bool newWeek = a.week != Week();
		a.RollWeek();
		a.RecoverTires(now, TireRecoverySeconds());
		a.token = 1 + (m_Random.NextInt64() & 0x7fffffffffffL);

		// Attendance: the first login of a day stamps the next day of the board; its reward goes to
		// the mailbox as an event present (type 1 tire "001", 2 trophy "002", 3 gold "003").
		int attendResult = 0;
		if (a.attendDate != DateTime.Now.Date)
		{
			JsonArray board = AttendRewards();
			a.attendDay = a.attendDay % board.Count + 1;
			a.attendDate = DateTime.Now.Date;
			JsonObject reward = (JsonObject)board[a.attendDay - 1];
			AddPresent(a, -2, "00" + (int)reward["attend_reward_type"], (int)reward["attend_reward_cnt"]);
			attendResult = 1;
		}
		// The equipment present that waits last, and whether trophies wait in the mailbox.
		string equipPresent = string.Empty;
		bool trophyPresent = false;
		foreach (Present p in a.presents)
		{
			equipPresent = p.presentType.StartsWith("1") ? p.presentType : equipPresent;
			trophyPresent |= p.presentType == "002";
		}

		return new JsonObject
		{
			["securityToken"] = a.token,
			["cryptoKey"] = CryptoKey,
			["initialVector"] = InitialVector,
			["blockExpire"] = string.Empty,
			["attend_resultCode"] = attendResult,
			["attend_ivalue"] = a.attendDay,
			["presentTypeCd"] = equipPresent,
			["result"] = new JsonObject
			{
				["accountSeq"] = a.accountSeq,
				["registered"] = registered,
				["takeTrophy"] = trophyPresent,
				["newWeek"] = newWeek,
				["newWeekStart"] = WeekEnd(),
				["newPresent"] = a.presents.Count > 0,
				["purchased"] = a.purchased,
				["awardYN"] = contents["AwardEventResult"] && a.playCount > 0,
			},
		};
	}

	// The device's security step turns the login token into a string of its own, sent with no account
	// number: it answers for the logged-in account whose token the string holds, and refuses any other
	// string. The answer is the token later requests carry.
	JsonObject Verifytoken(Request r)
	{
		foreach (Account a in m_AccountsBySeq.Values)
		{
			if (a.token != 0 && r.Str("securityToken").Contains(a.token.ToString()))
			{
				return new JsonObject { ["token"] = a.token };
			}
		}
		return Fail(ServerError);
	}

	// Sent after a login refused with SVC_1002, before any key or account number is known.
	JsonObject CancelWithdrawal(Request r)
	{
		Account a = r.account ?? m_WithdrawalRefused;
		if (a == null)
		{
			return Fail(ServerError);
		}
		a.withdrawal = false;
		m_WithdrawalRefused = null;
		return new JsonObject();
	}

	// ---------------------------------------------------------------- account, lobby data

	JsonObject UserInfo(Request r)
	{
		Account a = r.account;
		DateTime now = DateTime.UtcNow;
		a.RollWeek();
		a.RecoverTires(now, TireRecoverySeconds());
		Car car = a.Car(a.selectedCarSeq) ?? a.cars[0];
		Record best = CurrentRecord(a, "001");
		JsonObject info = new JsonObject
		{
			["tireCnt"] = a.tires,
			["tireRemainSecs"] = a.TireRemainSeconds(now, TireRecoverySeconds()),
			["canPresent"] = a.allowPresent,
			["gold"] = a.gold,
			["trophyCnt"] = a.trophy,
			["characterNo"] = a.selectedCharacterNo,
			["randomCharacterNo"] = a.randomCharacterNo,
			["carNo"] = car.carNo,
			["carSeq"] = car.carSeq,
			["carClass"] = car.carClass,
			["carAccel"] = car.accel,
			["carSpeed"] = car.speed,
			["carFuleCost"] = car.fuel,
			["maxDistance"] = a.maxDistance,
			["maxPoint"] = best == null ? 0 : best.score,
			["maxCombo"] = a.maxCombo,
			["maxGold"] = a.maxGold,
			["maxScore"] = best == null ? 0 : best.score,
			["maxSpeed"] = 0,
			["goldAmt"] = a.gold,
			["goldUse"] = 0,
			["playCount"] = a.playCount,
			["totalDistance"] = a.totalDistance,
			["friendInviteCnt"] = a.invitations.Count,
			["dormancyTireSendCnt"] = 0,
			["dormancyScore"] = 0,
			["isDormancyRewardPopup"] = a.dormant,
			["isRewardFlag"] = !a.weekRewardTaken && a.lastWeek.Count > 0,
			["newWeekStart"] = WeekEnd(),
			["nickName"] = a.nickName,
			["pictureUrl"] = a.pictureUrl,
			["isRewardCompleteFlag"] = a.ladderRewardTaken || LadderScore(a, true) < 0,
			["isExistGroup"] = LadderScore(a, false) >= 0,
			["isProfileDisplayAgreement"] = a.privacyAgree,
			["totalRankRewardInit"] = "N",
		};
		return new JsonObject { ["info"] = info, ["missions"] = Missions(a) };
	}

	JsonObject TireCheck(Request r)
	{
		DateTime now = DateTime.UtcNow;
		r.account.RecoverTires(now, TireRecoverySeconds());
		return new JsonObject { ["result"] = new JsonObject { ["tireCnt"] = r.account.tires, ["remainTime"] = r.account.TireRemainSeconds(now, TireRecoverySeconds()) } };
	}

	JsonObject EventControl(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (KeyValuePair<string, bool> c in contents)
		{
			list.Add(new JsonObject { ["contentsName"] = c.Key, ["isEnable"] = c.Value });
		}
		return new JsonObject
		{
			["serverControlList"] = list, ["carGachaTrophyCost"] = GachaTrophy, ["carGachaRetryTrophyCost"] = GachaRetryTrophy,
			["isTradeCarEvent"] = false, ["isPointGachaEvent"] = false, ["apmRate1000"] = 0,
		};
	}

	JsonObject CarList(Request r)
	{
		JsonArray cars = new JsonArray();
		foreach (Car c in r.account.cars)
		{
			cars.Add(new JsonObject
			{
				["carSeq"] = c.carSeq, ["carNo"] = c.carNo, ["carClass"] = c.carClass,
				["carAccel"] = c.accel, ["carSpeed"] = c.speed, ["carFuleCost"] = c.fuel,
				["isSelected"] = c.carSeq == r.account.selectedCarSeq,
			});
		}
		return new JsonObject { ["cars"] = cars };
	}

	JsonObject SelectCar(Request r)
	{
		Car car = r.account.Car(r.Long("carSeq")) ?? r.account.CarByNo(r.Int("carNo"));
		if (car == null)
		{
			return Fail(NotOwned);
		}
		r.account.selectedCarSeq = car.carSeq;
		return new JsonObject();
	}

	// C -> B -> A -> S -> R; the tune levels start over at the new class.
	JsonObject UpgradeCar(Request r)
	{
		Car car = r.account.Car(r.Long("carSeq"));
		if (car == null)
		{
			return Fail(NotOwned);
		}
		int index = ClassIndex(car.carClass);
		if (index == 0)
		{
			return Fail(TopClass);
		}
		JsonObject refused = Pay(r.account, UpgradeCost(car.carClass), 0);
		if (refused != null)
		{
			return refused;
		}
		car.carClass = s_Classes[index - 1];
		car.accel = car.speed = car.fuel = 1;
		return new JsonObject { ["remainGoldAmt"] = r.account.gold, ["skillNo"] = OriginSkill(car.carNo), ["missions"] = Missions(r.account) };
	}

	// tuneType is the client's eTurningType plus one: 1 accel, 2 speed, 3 fuel.
	JsonObject TuneCar(Request r)
	{
		Car car = r.account.Car(r.Long("carSeq"));
		int type = r.Int("tuneType") - 1;
		if (car == null || type < 0 || type > 2)
		{
			return Fail(NotOwned);
		}
		int level = type == 0 ? car.accel : type == 1 ? car.speed : car.fuel;
		if (level > MaxTuneLevel(car.carClass, type))
		{
			return Fail(TopClass);
		}
		JsonObject refused = Pay(r.account, TuneCost(car.carClass, type, level - 1), 0);
		if (refused != null)
		{
			return refused;
		}
		if (type == 0)
		{
			car.accel++;
		}
		else if (type == 1)
		{
			car.speed++;
		}
		else
		{
			car.fuel++;
		}
		return new JsonObject
		{
			["remainGoldAmt"] = r.account.gold, ["carAccel"] = car.accel, ["carSpeed"] = car.speed, ["carFuleCost"] = car.fuel,
			["missions"] = Missions(r.account),
		};
	}

	// What a car is worth in trophies when traded in, by class and tune level.
	static long TradeValue(Car car)
	{
		long classValue = (s_Classes.Length - ClassIndex(car.carClass)) * 10;
		return classValue + (car.accel + car.speed + car.fuel - 3) * 2;
	}

	JsonObject TradeValueList(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (string carClass in s_Classes)
		{
			long classValue = (s_Classes.Length - ClassIndex(carClass)) * 10;
			list.Add(new JsonObject
			{
				["carClass"] = carClass, ["carClassTrophy"] = classValue,
				["carAccel"] = 1, ["carAccelTrophy"] = 2, ["carSpeed"] = 1, ["carSpeedTrophy"] = 2,
				["carSkill"] = 1, ["carSkillTrophy"] = 0, ["carFuleCost"] = 1, ["carFuleCostTrophy"] = 2,
			});
		}
		return new JsonObject { ["compensateCars"] = list };
	}

	// The drivers owned, and the random driver drawn last; the one in the seat is selected.
	JsonObject CharacterList(Request r)
	{
		Account a = r.account;
		JsonArray list = new JsonArray();
		foreach (int no in a.drivers)
		{
			list.Add(new JsonObject { ["characterNo"] = no, ["isSelected"] = a.randomCharacterNo == 0 && no == a.selectedCharacterNo, ["characterType"] = 0 });
		}
		if (a.randomDriverNo != 0)
		{
			list.Add(new JsonObject { ["characterNo"] = a.randomDriverNo, ["isSelected"] = a.randomCharacterNo != 0, ["characterType"] = 1 });
		}
		return new JsonObject { ["characters"] = list };
	}

	JsonObject SelectCharacter(Request r)
	{
		if (!r.account.drivers.Contains(r.Int("characterNo")))
		{
			return Fail(NotOwned);
		}
		r.account.selectedCharacterNo = r.Int("characterNo");
		r.account.randomCharacterNo = 0;
		return new JsonObject();
	}

	// A random driver put in (equip) or out of the driver's seat; the game names it by its
	// RandomIndex, one-based.
	JsonObject SelectRandomDriver(Request r)
	{
		int no = 0;
		foreach (JsonObject row in DriverRows())
		{
			if (Num(row, "IsRandom") != 0 && Num(row, "RandomIndex") + 1 == r.Int("randomCharacterNo"))
			{
				no = (int)Num(row, "ServerIndex") + 1;
			}
		}
		if (r.Bool("equip") && r.account.randomDriverNo != no)
		{
			return Fail(NotOwned);
		}
		r.account.randomCharacterNo = r.Bool("equip") ? no : 0;
		return new JsonObject();
	}

	// Rivals for a ranking with few friends: one per car of the data base (up to three), named after it.
	JsonObject DummyUsers(Request r)
	{
		JsonArray list = new JsonArray();
		List<int> cars = CarNos();
		for (int i = 0; i < cars.Count && i < 3; i++)
		{
			list.Add(new JsonObject { ["carNo"] = cars[i], ["carName"] = CarName(cars[i]), ["score"] = (i + 1) * 5000, ["pictureUrl"] = string.Empty });
		}
		return new JsonObject { ["dummyUserList"] = list };
	}

	// The bosses met so far (one-based, the first from the start) and the points won against each.
	JsonObject BossInfo(Request r)
	{
		JsonArray bosses = new JsonArray();
		r.account.bossPoints.TryAdd(1, 0);
		foreach (KeyValuePair<int, int> b in r.account.bossPoints)
		{
			bosses.Add(new JsonObject { ["bossType"] = b.Key, ["point"] = b.Value });
		}
		return new JsonObject { ["hiddenBossPoint"] = r.account.hiddenBossPoint, ["bosses"] = bosses };
	}

	// Boss wins add their points; the stars earned are rewarded with gold.
	JsonObject BossResult(Request r)
	{
		Account a = r.account;
		a.hiddenBossPoint += r.Int("hiddenBossPoint");
		JsonArray wins = new JsonArray();
		foreach (JsonNode n in r.Array("bossWinInfo"))
		{
			Request win = new Request((JsonObject)n);
			int bossType = win.Int("bossType");
			a.bossPoints.TryGetValue(bossType, out int point);
			a.bossPoints[bossType] = point + win.Int("point");
			wins.Add(new JsonObject { ["curPoint"] = point + win.Int("point"), ["unlockMissionFlag"] = false });
		}
		int stars = r.Int("starCount");
		a.gold += stars * 100;
		return new JsonObject
		{
			["starRewardFlag"] = stars > 0, ["itemGroup"] = 3, ["itemCode"] = 0, ["qty"] = stars * 100,
			["equipItemNo"] = 0, ["equipItemName"] = string.Empty, ["grade"] = string.Empty, ["optionNo1"] = 0, ["optionNo2"] = 0,
			["bossWinInfo"] = wins, ["promotionFlag"] = false,
		};
	}

	// Each owned car's own skill (type 1, always fitted) and the skills bought for it (type 2).
	JsonObject SkillList(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (Car car in r.account.cars)
		{
			if (OriginSkill(car.carNo) > 0)
			{
				list.Add(new JsonObject { ["skillNo"] = OriginSkill(car.carNo), ["carNo"] = car.carNo, ["skillLevel"] = 1, ["equipFlag"] = "Y", ["skillType"] = 1 });
			}
		}
		foreach (int[] s in r.account.skills)
		{
			list.Add(new JsonObject { ["skillNo"] = s[0], ["carNo"] = s[1], ["skillLevel"] = s[2], ["equipFlag"] = s[3] != 0 ? "Y" : "N", ["skillType"] = s[4] });
		}
		return new JsonObject { ["skillList"] = list };
	}

	// An added skill ("Addtion") bought for a car, paid in gold or trophies as the skill says; it
	// starts at level 1.
	JsonObject BuySkill(Request r)
	{
		Account a = r.account;
		int skillNo = r.Int("skillNo"), carNo = r.Int("carNo");
		JsonObject skill = SkillRow(skillNo);
		if (skill == null || Text(skill, "SlotType") != "Addtion" || a.CarByNo(carNo) == null)
		{
			return Fail(NotOwned);
		}
		foreach (int[] s in a.skills)
		{
			if (s[0] == skillNo && s[1] == carNo)
			{
				return Fail(AlreadyOwned);
			}
		}
		bool trophy = SkillPaidInTrophies(skill);
		JsonObject refused = Pay(a, trophy ? 0 : SkillCost(skill), trophy ? SkillCost(skill) : 0);
		if (refused != null)
		{
			return refused;
		}
		a.skills.Add(new[] { skillNo, carNo, 1, 0, 2 });
		return trophy ? new JsonObject { ["remainTrophyCnt"] = a.trophy } : new JsonObject { ["remainGoldAmt"] = a.gold };
	}

	JsonObject EquipSkill(Request r)
	{
		foreach (int[] s in r.account.skills)
		{
			if (s[0] == r.Int("skillNo") && s[1] == r.Int("carNo"))
			{
				s[3] = r.Str("equipFlag") == "Y" ? 1 : 0;
				return new JsonObject();
			}
		}
		return Fail(NotOwned);
	}

	JsonObject InvitationList(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (string[] i in r.account.invitations)
		{
			list.Add(new JsonObject { ["userId"] = i[0], ["inviteDate"] = i[1] });
		}
		return new JsonObject { ["invitations"] = list };
	}

	// An invitation is counted once per friend; each one brings a tire.
	JsonObject Invite(Request r)
	{
		string target = r.Str("targetUserId");
		foreach (string[] i in r.account.invitations)
		{
			if (i[0] == target)
			{
				return Fail(AlreadyOwned);
			}
		}
		r.account.invitations.Add(new[] { target, Date(DateTime.UtcNow) });
		r.account.tires++;
		return new JsonObject { ["inviteCnt"] = r.account.invitations.Count, ["carNo"] = 0, ["carSeq"] = 0, ["missions"] = Missions(r.account) };
	}

	// ---------------------------------------------------------------- shop

	JsonObject BuyCar(Request r)
	{
		int carNo = r.Int("carNo");
		if (!CarNos().Contains(carNo))
		{
			return Fail(NotOwned);
		}
		if (r.account.CarByNo(carNo) != null)
		{
			return Fail(AlreadyOwned);
		}
		JsonObject refused = Pay(r.account, CarGold(carNo), 0);
		if (refused != null)
		{
			return refused;
		}
		Car car = NewCar(r.account, carNo, null);
		return new JsonObject { ["remainGoldAmt"] = r.account.gold, ["carSeq"] = car.carSeq, ["skillNo"] = OriginSkill(carNo), ["bossType"] = BossType(carNo), ["missions"] = Missions(r.account) };
	}

	JsonObject UnlockBuyCar(Request r)
	{
		int carNo = r.Int("carNo");
		if (!CarNos().Contains(carNo))
		{
			return Fail(NotOwned);
		}
		if (r.account.CarByNo(carNo) != null)
		{
			return Fail(AlreadyOwned);
		}
		JsonObject refused = Pay(r.account, 0, CarUnlockTrophy(carNo));
		if (refused != null)
		{
			return refused;
		}
		Car car = NewCar(r.account, carNo, null);
		int bossType = BossType(carNo);
		r.account.bossPoints.TryGetValue(bossType, out int point);
		return new JsonObject
		{
			["remainTrophyCnt"] = r.account.trophy, ["carSeq"] = car.carSeq, ["skillNo"] = OriginSkill(carNo), ["curPoint"] = point,
			["bossType"] = bossType, ["missions"] = Missions(r.account),
		};
	}

	// A mission bought outright: it counts as done from now on.
	JsonObject UnlockMission(Request r)
	{
		JsonObject refused = Pay(r.account, MissionGold, 0);
		if (refused != null)
		{
			return refused;
		}
		r.account.missions.Add(r.Int("missionNo"));
		return new JsonObject { ["remainGoldAmt"] = r.account.gold, ["missions"] = Missions(r.account) };
	}

	// The gacha gives the car in a class drawn at random.
	JsonObject CarGacha(Request r)
	{
		int carNo = r.Int("carNo");
		if (!CarNos().Contains(carNo))
		{
			return Fail(NotOwned);
		}
		JsonObject refused = Pay(r.account, 0, CarGotyaCost(carNo, r.Bool("retry")));
		if (refused != null)
		{
			return refused;
		}
		// A draw gives a class from the car's own up to S, the top a chance car reaches.
		string carClass = s_Classes[1 + m_Random.Next(ClassIndex(StartClass(carNo)))];
		Car car = r.account.CarByNo(carNo);
		if (car == null)
		{
			car = NewCar(r.account, carNo, carClass);
		}
		else if (ClassIndex(carClass) < ClassIndex(car.carClass))
		{
			car.carClass = carClass;
		}
		return new JsonObject
		{
			["remainTrophyCnt"] = r.account.trophy, ["carSeq"] = car.carSeq, ["carClass"] = car.carClass, ["itemNo"] = 0, ["goldAmt"] = 0,
			["missions"] = Missions(r.account),
		};
	}

	// The class sale: the car goes to class S.
	JsonObject BuyClass(Request r)
	{
		int carNo = r.Int("carNo");
		Car car = r.account.CarByNo(carNo);
		if (!CarNos().Contains(carNo))
		{
			return Fail(NotOwned);
		}
		string from = car == null ? StartClass(carNo) : car.carClass;
		if (ClassIndex(from) <= ClassIndex("S"))
		{
			return Fail(TopClass);
		}
		long cost = 0;
		for (int i = ClassIndex(from); i > ClassIndex("S"); i--)
		{
			cost += UpgradeCost(s_Classes[i]);
		}
		JsonObject refused = Pay(r.account, 0, cost / TrophyGold);
		if (refused != null)
		{
			return refused;
		}
		car = car ?? NewCar(r.account, carNo, null);
		car.carClass = "S";
		car.accel = car.speed = car.fuel = 1;
		return new JsonObject { ["remainTrophyCnt"] = r.account.trophy, ["carSeq"] = car.carSeq, ["missions"] = Missions(r.account) };
	}

	// A trade: the junk car's worth in trophies goes toward the new car's price.
	JsonObject TradeBuyCar(Request r)
	{
		Account a = r.account;
		int carNo = r.Int("carNo");
		Car junk = a.Car(r.Long("junkCarSeq"));
		if (junk == null || !CarNos().Contains(carNo) || a.cars.Count < 2)
		{
			return Fail(NotOwned);
		}
		if (a.CarByNo(carNo) != null)
		{
			return Fail(AlreadyOwned);
		}
		string carClass = r.Str("compensateClass").Length > 0 ? r.Str("compensateClass") : StartClass(carNo);
		long price = CarUnlockTrophy(carNo) + (ClassIndex(StartClass(carNo)) - ClassIndex(carClass)) * 10;
		JsonObject refused = Pay(a, 0, Math.Max(0, price - TradeValue(junk)));
		if (refused != null)
		{
			return refused;
		}
		a.cars.Remove(junk);
		Car car = NewCar(a, carNo, carClass);
		if (a.selectedCarSeq == junk.carSeq)
		{
			a.selectedCarSeq = car.carSeq;
		}
		return new JsonObject { ["remainTrophyCnt"] = a.trophy, ["carSeq"] = car.carSeq, ["missions"] = Missions(a) };
	}

	JsonObject BuyCharacter(Request r)
	{
		int no = r.Int("characterNo");
		if (!DriverNos(false).Contains(no))
		{
			return Fail(NotOwned);
		}
		if (r.account.drivers.Contains(no))
		{
			return Fail(AlreadyOwned);
		}
		JsonObject refused = Pay(r.account, 0, DriverCost(no));
		if (refused != null)
		{
			return refused;
		}
		r.account.drivers.Add(no);
		r.account.selectedCharacterNo = no;	// the game seats the driver it bought
		return new JsonObject { ["remainTrophyCnt"] = r.account.trophy, ["missions"] = Missions(r.account) };
	}

	// A random driver drawn in place of the last one: the first draw costs the data base's price,
	// later ones the server's rebuy price.
	JsonObject BuyRandomDriver(Request r)
	{
		Account a = r.account;
		List<int> random = DriverNos(true);
		if (random.Count == 0)
		{
			return Fail(NotOwned);
		}
		JsonObject refused = Pay(a, a.randomDriverNo == 0 ? RandomDriverFirstGold() : RandomDriverGold, 0);
		if (refused != null)
		{
			return refused;
		}
		a.randomDriverNo = random[m_Random.Next(random.Count)];
		a.randomCharacterNo = 0;
		return new JsonObject { ["characterNo"] = a.randomDriverNo, ["remainGoldAmt"] = a.gold, ["rebuyGoldAmt"] = RandomDriverGold };
	}

	JsonObject CharacterRewardBuyInfo(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (int no in DriverNos(false))
		{
			list.Add(new JsonObject { ["characterNo"] = no, ["characterName"] = DriverName(no), ["Buy_trophy_cnt"] = DriverCost(no) });
		}
		return new JsonObject { ["characterRewardList"] = list };
	}

	JsonObject CharacterRewardSellInfo(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (int no in r.account.drivers)
		{
			long value = DriverCost(no) / 2;
			list.Add(new JsonObject
			{
				["characterNo"] = no, ["characterName"] = DriverName(no), ["fixed_sell_trophy_cnt"] = value,
				["sell_reward_trophy_cnt"] = value, ["reward_sell_trophy_cnt"] = value, ["cur_trophy_cnt"] = r.account.trophy,
			});
		}
		return new JsonObject { ["myCharacterSellList"] = list };
	}

	// A driver traded for another: half the sold one's price goes toward the new one's.
	JsonObject CharacterRewardBuy(Request r)
	{
		Account a = r.account;
		int sold = r.Int("sellDriverNo"), buy = r.Int("buyDriverNo");
		if (!a.drivers.Contains(sold) || !DriverNos(false).Contains(buy) || a.drivers.Count < 2)
		{
			return Fail(NotOwned);
		}
		if (a.drivers.Contains(buy))
		{
			return Fail(AlreadyOwned);
		}
		JsonObject refused = Pay(a, 0, Math.Max(0, DriverCost(buy) - DriverCost(sold) / 2));
		if (refused != null)
		{
			return refused;
		}
		a.drivers.Remove(sold);
		a.drivers.Add(buy);
		if (a.selectedCharacterNo == sold)
		{
			a.selectedCharacterNo = buy;
		}
		return new JsonObject { ["characterNo"] = buy, ["remainTrophyCnt"] = a.trophy };
	}

	// Items by code; the tool box draw goes by its number (what ItemDB turns into its items) while
	// any of its items is left.
	JsonObject ItemList(Request r)
	{
		Account a = r.account;
		return new JsonObject { ["toolboxRetryCount"] = a.toolboxRetryCount, ["toolboxRebuyGoldAmt"] = ToolBoxGold, ["items"] = HeldItems(a, false) };
	}

	// The item codes that act from a race's start: Best Oil, Front Sensor, One Shot (s_ItemCodes).
	static readonly int[] s_StartItemCodes = { 1, 3, 5 };

	// The items the account holds, the tool box's items as its draw number. For a race those that act
	// from the start (the tool box's draw too) come used and are taken; the rest are used by touch.
	JsonArray HeldItems(Account a, bool race)
	{
		JsonArray items = new JsonArray();
		List<int> toolBox = ToolBoxCodes(a.toolboxDraw);
		foreach (KeyValuePair<int, int> i in new List<KeyValuePair<int, int>>(a.items))
		{
			if (i.Value > 0 && !toolBox.Contains(i.Key))
			{
				bool start = race && Array.IndexOf(s_StartItemCodes, i.Key) >= 0;
				items.Add(HeldItem(i.Key, i.Value, race, start));
				if (start)
				{
					a.items[i.Key]--;
				}
			}
		}
		if (toolBox.Exists(code => a.items.TryGetValue(code, out int left) && left > 0))
		{
			items.Add(HeldItem(a.toolboxDraw, 1, race, race));
		}
		if (race)
		{
			toolBox.ForEach(code => a.items.Remove(code));
		}
		return items;
	}

	static JsonObject HeldItem(int code, int count, bool race, bool used)
	{
		JsonObject item = new JsonObject { ["itemCode"] = code, ["itemCount"] = count };
		if (race)
		{
			item["autoUse"] = used;
			item["used"] = used;
		}
		return item;
	}

	// Item codes follow CRSystem.eItemType; the tool box (4) draws one of ItemDB's tool box sets in
	// place of the last one, the first at the shop's box price.
	JsonObject BuyItem(Request r, bool retry)
	{
		Account a = r.account;
		int code = r.Int("itemCode");
		long price = code == ToolBoxCode ? (a.toolboxRetryCount > 0 ? ToolBoxGold : ToolBoxFirstGold) : ItemGold(code);
		List<int> draws = ToolBoxDraws();
		if (price < 0 || (code == ToolBoxCode && draws.Count == 0))
		{
			return Fail(NotOwned);
		}
		JsonObject refused = Pay(a, price, 0);
		if (refused != null)
		{
			return refused;
		}
		int drawn = -1;
		if (code == ToolBoxCode)
		{
			foreach (int old in ToolBoxCodes(a.toolboxDraw))
			{
				a.items.Remove(old);
			}
			drawn = a.toolboxDraw = draws[m_Random.Next(draws.Count)];
			foreach (int item in ToolBoxCodes(drawn))
			{
				a.items[item] = 1;
			}
			a.toolboxRetryCount = retry ? a.toolboxRetryCount + 1 : 1;
		}
		else
		{
			a.items.TryGetValue(code, out int count);
			a.items[code] = count + 1;
		}
		return new JsonObject { ["toolboxItemNo"] = drawn, ["rebuyGoldAmt"] = ToolBoxGold, ["remainGoldAmt"] = a.gold };
	}

	// A package gives the next car and driver not yet owned, and race items.
	JsonObject BuyPackage(Request r)
	{
		Account a = r.account;
		int[] package = Package(r.Int("packageNo"));
		if (package == null)
		{
			return Fail(NotOwned);
		}
		JsonObject refused = Pay(a, package[0], package[1]);
		if (refused != null)
		{
			return refused;
		}
		foreach (int no in CarNos())
		{
			if (package[2] > 0 && a.CarByNo(no) == null)
			{
				NewCar(a, no, null);
				break;
			}
		}
		foreach (int no in DriverNos(false))
		{
			if (package[3] > 0 && !a.drivers.Contains(no))
			{
				a.drivers.Add(no);
				break;
			}
		}
		for (int i = 4; i + 1 < package.Length; i += 2)
		{
			a.items.TryGetValue(package[i], out int count);
			a.items[package[i]] = count + package[i + 1];
		}
		return new JsonObject { ["packageType"] = r.Int("packageNo"), ["remainGoldAmt"] = a.gold, ["remainTrophyCnt"] = a.trophy, ["missions"] = Missions(a) };
	}

	// Trophies exchanged for gold, or for tires, by the exchange table.
	JsonObject Exchange(Request r, bool tires)
	{
		Account a = r.account;
		long[] offer = ExchangeOffer(r.Int("exchangeNo"));
		if (offer == null || (offer[1] > 0) == tires)
		{
			return Fail(NotOwned);
		}
		JsonObject refused = Pay(a, 0, offer[0]);
		if (refused != null)
		{
			return refused;
		}
		a.gold += offer[1];
		a.tires += (int)offer[2];
		if (tires)
		{
			return new JsonObject { ["remainTrophyCnt"] = a.trophy, ["remainTireCnt"] = a.tires };
		}
		return new JsonObject { ["remainGoldAmt"] = a.gold, ["remainTrophyCnt"] = a.trophy };
	}

	// Store purchases: registered with a nonce, paid by the store, then confirmed here, which gives
	// the trophies (to the target account for a present).
	JsonObject BillingRegister(Request r)
	{
		long nonce = NextSeq();
		long target = r.body["targetAccountSeq"] != null ? r.Long("targetAccountSeq") : r.account.accountSeq;
		r.account.pendingPurchases[nonce] = r.Str("marketItemId") + "|" + target;
		return new JsonObject
		{
			["nonce"] = nonce,
			["billRegistResult"] = new JsonObject
			{
				["resCode"] = 0, ["transactionId"] = nonce, ["rate"] = 1, ["applicationId"] = string.Empty, ["applicationKey"] = string.Empty,
				["privateKey"] = string.Empty, ["notifyUrl"] = string.Empty, ["applicationName"] = string.Empty,
			},
		};
	}

	// The account's purchases registered and not yet confirmed or cancelled.
	JsonObject RemainTransactions(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (KeyValuePair<long, string> p in r.account.pendingPurchases)
		{
			string[] parts = p.Value.Split('|');
			list.Add(new JsonObject { ["nonce"] = p.Key, ["marketItemId"] = parts[0], ["targetAccountSeq"] = long.Parse(parts[1]) });
		}
		return new JsonObject { ["result"] = list };
	}

	JsonObject BillingConfirm(Request r)
	{
		if (!r.account.pendingPurchases.TryGetValue(r.Long("nonce"), out string purchase))
		{
			return Fail(NotOwned);
		}
		r.account.pendingPurchases.Remove(r.Long("nonce"));
		string[] parts = purchase.Split('|');
		m_AccountsBySeq.TryGetValue(long.Parse(parts[1]), out Account target);
		long trophies = MarketTrophies(parts[0]);
		if (target == null || target == r.account)
		{
			r.account.trophy += trophies;
		}
		else
		{
			AddPresent(target, r.account.accountSeq, "002", trophies);
		}
		r.account.purchased = true;
		return new JsonObject();
	}

	// ---------------------------------------------------------------- equipment

	JsonObject EquipJson(Equip e)
	{
		return new JsonObject
		{
			["equipItemNoKey"] = e.key, ["equipItemNokey"] = e.key, ["equipItemNo"] = e.equipItemNo, ["equipItemName"] = e.name,
			["optionNo1"] = e.optionNo1, ["optionNo2"] = e.optionNo2, ["reinforceLevel"] = e.reinforceLevel, ["saleGoldAmt"] = e.saleGoldAmt,
			["grade"] = e.grade,
		};
	}

	JsonObject EquipList(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (Equip e in Inventory(r.account))
		{
			list.Add(EquipJson(e));
		}
		return new JsonObject { ["equips"] = list };
	}

	// Puts an owned item in an open slot of a driver (an empty key takes the slot's item off).
	JsonObject EquipItem(Request r)
	{
		string slot = r.Int("driverNo") + "/" + r.Int("slotNo");
		string key = r.Str("equipItemNoKey");
		if (!r.account.drivers.Contains(r.Int("driverNo")) || (key.Length > 0 && r.account.EquipByKey(key) == null)
			|| (r.Int("slotNo") != 1 && !r.account.openSlots.Contains(slot)))
		{
			return Fail(NotOwned);
		}
		Unequip(r.account, key);
		r.account.equipSlots.Remove(slot);
		if (key.Length > 0)
		{
			r.account.equipSlots[slot] = key;
		}
		return new JsonObject();
	}

	// The inventory: the items in no driver's slot.
	static List<Equip> Inventory(Account a)
	{
		List<Equip> list = new List<Equip>();
		foreach (Equip e in a.equips)
		{
			if (!a.equipSlots.ContainsValue(e.key))
			{
				list.Add(e);
			}
		}
		return list;
	}

	static void Unequip(Account a, string key)
	{
		foreach (KeyValuePair<string, string> s in new List<KeyValuePair<string, string>>(a.equipSlots))
		{
			if (s.Value == key)
			{
				a.equipSlots.Remove(s.Key);
			}
		}
	}

	Equip NewEquip(Account a, int equipItemNo)
	{
		string[] grades = { "C", "B", "A", "S" };
		int subOptions = EquipSubOptionCount();
		Equip e = new Equip
		{
			key = NextSeq().ToString(), equipItemNo = equipItemNo, name = EquipName(equipItemNo), grade = grades[m_Random.Next(grades.Length)],
			optionNo1 = 1 + m_Random.Next(subOptions), optionNo2 = 1 + m_Random.Next(subOptions),
		};
		e.saleGoldAmt = EquipSaleGold(e.grade);
		a.equips.Add(e);
		return e;
	}

	// type is the client's gacha type plus one: 1 pays gold, any other pays trophies.
	JsonObject EquipGacha(Request r)
	{
		Account a = r.account;
		if (Inventory(a).Count >= a.inventorySpace)
		{
			return Fail(InventoryFull);
		}
		bool gold = r.Int("type") <= 1;
		JsonObject refused = Pay(a, gold ? EquipCost("GotchaGold") : 0, gold ? 0 : EquipCost("GotchaTrophy"));
		if (refused != null)
		{
			return refused;
		}
		List<int> nos = EquipNos();
		if (nos.Count == 0)
		{
			return Fail(NotOwned);
		}
		Equip e = NewEquip(a, nos[m_Random.Next(nos.Count)]);
		return new JsonObject
		{
			["equipItemNoKey"] = e.key, ["equipItemNo"] = e.equipItemNo, ["equipItemName"] = e.name, ["typeIvalue"] = r.Int("type"),
			["grade"] = e.grade, ["optionNo1"] = e.optionNo1, ["optionNo2"] = e.optionNo2, ["remainGoldAmt"] = a.gold, ["remainTrophyCnt"] = a.trophy,
		};
	}

	// The item goes for its sale price.
	JsonObject SellEquip(Request r)
	{
		Equip e = r.account.EquipByKey(r.Str("equipItemNoKey"));
		if (e == null)
		{
			return Fail(NotOwned);
		}
		r.account.equips.Remove(e);
		Unequip(r.account, e.key);
		r.account.gold += e.saleGoldAmt;
		return new JsonObject { ["remainGoldAmt"] = r.account.gold };
	}

	// The material item is used up; the base item goes up one level at a chance that falls with
	// its level.
	JsonObject Reinforce(Request r)
	{
		Account a = r.account;
		Equip item = a.EquipByKey(r.Str("baseItemNoKey"));
		Equip material = a.EquipByKey(r.Str("meterialItemNoKey"));
		if (item == null || material == null || item == material)
		{
			return Fail(NotOwned);
		}
		int percent = Math.Max(10, 100 - item.reinforceLevel * 15);
		long cost = (item.reinforceLevel + 1) * 500;
		JsonObject refused = Pay(a, cost, 0);
		if (refused != null)
		{
			return refused;
		}
		a.equips.Remove(material);
		Unequip(a, material.key);
		bool up = m_Random.Next(100) < percent;
		if (up)
		{
			item.reinforceLevel++;
		}
		return new JsonObject
		{
			["reinforcePercent"] = percent, ["reinforceCost"] = cost, ["reinforceFlag"] = up, ["reinforceLevel"] = item.reinforceLevel,
			["remainGoldAmt"] = a.gold, ["optionNo1"] = item.optionNo1,
		};
	}

	JsonObject BuySlot(Request r)
	{
		string slot = r.Int("driverNo") + "/" + r.Int("slotNo");
		if (r.account.openSlots.Contains(slot))
		{
			return Fail(AlreadyOwned);
		}
		JsonObject refused = Pay(r.account, 0, SlotTrophy);
		if (refused != null)
		{
			return refused;
		}
		r.account.openSlots.Add(slot);
		return new JsonObject { ["remainTrophyCnt"] = r.account.trophy };
	}

	// A driver's two equipment slots: the first is open, the second is bought; and the item in each.
	JsonObject SlotInfo(Request r)
	{
		int driverNo = r.body["driverNo"] != null ? r.Int("driverNo") : r.account.selectedCharacterNo;
		JsonArray slots = new JsonArray();
		for (int slotNo = 1; slotNo <= 2; slotNo++)
		{
			string slot = driverNo + "/" + slotNo;
			r.account.equipSlots.TryGetValue(slot, out string key);
			Equip e = key == null ? null : r.account.EquipByKey(key);
			JsonObject entry = e == null ? new JsonObject { ["equipItemNo"] = 0, ["equipItemNoKey"] = string.Empty } : EquipJson(e);
			entry["slotNo"] = slotNo;
			entry["isOpen"] = slotNo == 1 || r.account.openSlots.Contains(slot);
			slots.Add(entry);
		}
		return new JsonObject { ["slots"] = slots };
	}

	JsonObject BuyInventory(Request r)
	{
		JsonObject refused = Pay(r.account, 0, EquipCost("ExtendInvenTrophy"));
		if (refused != null)
		{
			return refused;
		}
		r.account.inventorySpace += 5;
		return new JsonObject { ["invetorySpaceCnt"] = r.account.inventorySpace, ["inventorySpaceCnt"] = r.account.inventorySpace, ["remainTrophyCnt"] = r.account.trophy };
	}

	// ---------------------------------------------------------------- the race

	// A race takes a tire (a boss race, game mode 1, two, as the game counts them) and the owned car;
	// the items the player holds go with it, those that act from the start used.
	JsonObject GameStart(Request r)
	{
		Account a = r.account;
		Car car = a.Car(r.Long("carSeq"));
		if (car == null || car.carNo != r.Int("carNo"))
		{
			return Fail(NotOwned);
		}
		DateTime now = DateTime.UtcNow;
		a.RecoverTires(now, TireRecoverySeconds());
		int tires = r.Int("gameMode") == 1 ? 2 : 1;
		if (a.tires < tires)
		{
			return Fail(NoTire);
		}
		if (a.tires >= TireMax)
		{
			a.tireClock = now;
		}
		a.tires -= tires;
		a.selectedCarSeq = car.carSeq;
		a.raceValue = 1 + m_Random.Next(int.MaxValue);
		a.raceSpent = 0;
		return new JsonObject { ["raceValue"] = a.raceValue, ["memberNo"] = a.accountSeq, ["sessionKey"] = a.raceValue.ToString("x"), ["items"] = HeldItems(a, true), ["starCount"] = 0, ["starPercent"] = 0, ["missions"] = Missions(a) };
	}

	JsonObject UseItem(Request r)
	{
		int code = r.Int("itemCode");
		r.account.items.TryGetValue(code, out int count);
		if (count < 1)
		{
			return Fail(NotOwned);
		}
		r.account.items[code] = count - 1;
		return new JsonObject { ["itemCode"] = code, ["itemCount"] = count - 1, ["missions"] = Missions(r.account) };
	}

	// Bought and used on the spot during a race. The game waits for this answer, so it never refuses:
	// the price is taken as far as the gold goes.
	JsonObject BuyUseItem(Request r)
	{
		long price = Math.Min(r.account.gold, Math.Max(0, ItemGold(r.Int("itemCode"))));
		r.account.gold -= price;
		r.account.raceSpent += price;
		return new JsonObject { ["missions"] = Missions(r.account) };
	}

	/// <summary>Ranks a finished race: the week's best per mode, with the car it was run in. A time
	/// attack's score is its finish time in milliseconds (0 when it did not finish): less is better.</summary>
	void RecordRace(Account a, string mode, long score, int carNo, long gold, long distance)
	{
		a.RollWeek();
		a.gold += Math.Max(0, gold);
		a.playCount++;
		a.totalDistance += Math.Max(0, distance);
		a.maxDistance = Math.Max(a.maxDistance, distance);
		a.maxGold = Math.Max(a.maxGold, gold);
		Car car = a.CarByNo(carNo) ?? a.Car(a.selectedCarSeq);
		Record rec = CurrentRecord(a, mode);
		bool better = mode == "003" ? score > 0 && (rec == null || score < rec.score) : rec == null || score > rec.score;
		if (better)
		{
			a.best[mode] = new Record { score = score, carNo = car == null ? carNo : car.carNo, carClass = car == null ? "C" : car.carClass };
		}
	}

	// Keys are the game's short ones: to/rc score, lo gold, ed distance, mg mode, nc car, bm combo; and
	// for the awards aa chacha count, wv rivals chased, ch crashes, od cars broken, tp jumps.
	// The answer gives the gold held after the race and the gold spent in it, under the names the game
	// reads them by, and the server's time.
	JsonObject FF(Request r)
	{
		Account a = r.account;
		string mode = r.Str("mg").Length > 0 ? r.Str("mg") : "001";
		RecordRace(a, mode, Math.Max(r.Long("to"), r.Long("rc")), r.Int("nc"), r.Long("lo"), r.Long("ed"));
		a.maxCombo = Math.Max(a.maxCombo, r.Long("bm"));
		string[] awards = { "rc", "ed", "aa", "wv", "lo", "ch", "od", "tp" };
		int[] totals = { 1, 3, 8, 10, 12, 14, 16, 18 };
		for (int i = 0; i < awards.Length; i++)
		{
			Tally(a, totals[i], awards[i] == "rc" ? Math.Max(r.Long("to"), r.Long("rc")) : r.Long(awards[i]));
		}
		return new JsonObject { ["ファンファーレ"] = a.gold, ["エアホーン"] = a.raceSpent, ["認証キー"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["cm"] = 0, ["nd"] = a.attendDay, ["ms"] = Missions(a) };
	}

	JsonObject GameFinish(Request r)
	{
		Account a = r.account;
		RecordRace(a, r.Str("gameMode").Length > 0 ? r.Str("gameMode") : "001", r.Long("score"), r.Int("carNo"), r.Long("gold"), r.Long("distance"));
		a.maxCombo = Math.Max(a.maxCombo, r.Long("combo"));
		a.raceValue = 0;
		return new JsonObject { ["missions"] = Missions(a), ["remainGoldAmt"] = a.gold, ["remainTireCnt"] = a.tires, ["matchNo"] = r.Long("matchNo"), ["rewardCarNo"] = 0 };
	}

	// The time attack keeps its best time (mode "003") like any race, and adds to the coins the prize
	// of the time's grade: the first of TimeAttackGradeDB, best first, whose time it is within (0 any).
	JsonObject TimeAttackFinish(Request r)
	{
		Account a = r.account;
		long score = r.Long("score"), prize = 0;
		foreach (JsonObject grade in score > 0 ? Rows(Data("TimeAttackGradeDB")?["TimeAttackGradeDB"], "GradeList") : new List<JsonObject>())
		{
			if (Num(grade, "Time") <= 0 || score <= Num(grade, "Time"))
			{
				prize = Num(grade, "Prize");
				break;
			}
		}
		RecordRace(a, "003", score, r.Int("carNo"), r.Long("gold") + prize, r.Long("distance"));
		return new JsonObject { ["totalCredit"] = a.gold, ["usedCredit"] = a.raceSpent, ["missions"] = Missions(a) };
	}

	// ---------------------------------------------------------------- rankings

	// The ladder ranks the week's best normal-race scores of all accounts. A class is a band of the
	// rate (the share of ranked accounts above, in percent), best first; the unranked are in the last.
	static readonly double[] s_LadderBands = { 0, 1, 2, 3, 5, 8, 11, 15, 20, 25, 30, 36, 42, 49, 56, 63, 70, 78, 86, 94, 100.01 };
	const int RouletteType = 1, RoulettePoints = 500;

	static JsonArray LadderClasses()
	{
		JsonArray list = new JsonArray();
		for (int i = 0; i + 1 < s_LadderBands.Length; i++)
		{
			double start = s_LadderBands[i], end = Math.Min(100, s_LadderBands[i + 1]);
			list.Add(new JsonObject
			{
				["ladderClassNo"] = i + 1, ["standType"] = "%", ["startValue"] = start, ["endValue"] = end,
				["upgradeRange"] = (int)start, ["downGradeRange"] = (int)end, ["rewardTypeName"] = "P", ["rewardQuantity"] = (s_LadderBands.Length - 1 - i) * 100,
			});
		}
		return list;
	}

	static long LadderScore(Account a, bool lastWeek)
	{
		(lastWeek ? a.lastWeek : a.best).TryGetValue("001", out Record rec);
		return rec == null ? -1 : rec.score;
	}

	/// <summary>The account's rate in percent, or -1 when it ran no race that week.</summary>
	double LadderRate(Account a, bool lastWeek)
	{
		long mine = LadderScore(a, lastWeek);
		if (mine < 0)
		{
			return -1;
		}
		int ranked = 0, above = 0;
		foreach (Account other in m_AccountsBySeq.Values)
		{
			other.RollWeek();
			long score = LadderScore(other, lastWeek);
			ranked += score >= 0 ? 1 : 0;
			above += score > mine ? 1 : 0;
		}
		return 100.0 * above / ranked;
	}

	int LadderClass(Account a, bool lastWeek = false)
	{
		double rate = LadderRate(a, lastWeek);
		for (int i = 0; rate >= 0 && i + 1 < s_LadderBands.Length; i++)
		{
			if (rate < s_LadderBands[i + 1])
			{
				return i + 1;
			}
		}
		return s_LadderBands.Length - 1;
	}

	JsonObject RankEntry(Account viewer, Account who, string mode, Record rec)
	{
		Car car = who.Car(who.selectedCarSeq) ?? who.cars[0];
		bool sent = viewer.PresentedToday(who.accountSeq);
		return new JsonObject
		{
			["userId"] = who.userId, ["gameMode"] = mode, ["accountSeq"] = who.accountSeq, ["score"] = rec == null ? 0 : rec.score,
			["carNo"] = rec == null ? car.carNo : rec.carNo, ["carClass"] = rec == null ? car.carClass : rec.carClass,
			["canPresent"] = who != viewer && who.allowPresent && !sent, ["sentPresent"] = sent, ["boastReject"] = who.boastReject,
			["carX"] = 0, ["carY"] = 0, ["matchRejectFlag"] = who.versusReject, ["grade"] = string.Empty, ["isDormancy"] = false,
			["ladderClassNo"] = LadderClass(who),
		};
	}

	// Only the ids the game sends (itself and its friends) that have an account, best score first.
	JsonObject RankList(Request r, bool previous)
	{
		DateTime now = DateTime.UtcNow;
		List<JsonObject> entries = new List<JsonObject>();
		HashSet<Account> seen = new HashSet<Account>();
		foreach (JsonNode id in r.Array("friendsUserIds"))
		{
			Account who = AccountByUser(id == null ? null : id.ToString());
			if (who == null || !seen.Add(who))
			{
				continue;
			}
			who.RollWeek();
			Dictionary<string, Record> records = previous ? who.lastWeek : who.best;
			foreach (string mode in s_Modes)
			{
				records.TryGetValue(mode, out Record rec);
				if (rec != null || mode == "001")
				{
					entries.Add(RankEntry(r.account, who, mode, rec));
				}
			}
		}
		entries.Sort((x, y) => ((long)y["score"]).CompareTo((long)x["score"]));
		JsonArray friends = new JsonArray();
		foreach (JsonObject e in entries)
		{
			friends.Add(e);
		}
		return new JsonObject { ["friends"] = friends };
	}

	// Time attack records (mode "003") of the ids the game sends that have an account, fastest first;
	// carInfo is the car number and class joined by '_'.
	JsonObject TimeAttackList(Request r, bool previous)
	{
		List<Account> users = new List<Account> { r.account };
		foreach (JsonNode id in r.Array("friendsUserIds"))
		{
			Account who = AccountByUser(id == null ? null : id.ToString());
			if (who != null && !users.Contains(who))
			{
				users.Add(who);
			}
		}
		List<JsonObject> entries = new List<JsonObject>();
		foreach (Account who in users)
		{
			who.RollWeek();
			(previous ? who.lastWeek : who.best).TryGetValue("003", out Record rec);
			// One with no time yet is listed with 0, which the game ranks after the times.
			rec = rec ?? new Record { carNo = (who.Car(who.selectedCarSeq) ?? who.cars[0]).carNo };
			entries.Add(new JsonObject { ["userId"] = who.userId, ["nickName"] = who.nickName, ["record"] = rec.score, ["carInfo"] = rec.carNo + "_" + rec.carClass });
		}
		entries.Sort((x, y) => ((long)x["record"] == 0 ? long.MaxValue : (long)x["record"]).CompareTo((long)y["record"] == 0 ? long.MaxValue : (long)y["record"]));
		JsonArray list = new JsonArray();
		foreach (JsonObject e in entries)
		{
			list.Add(e);
		}
		return new JsonObject { ["rankingUsers"] = list };
	}

	// Last week's place among the caller and its friends, once a week.
	JsonObject PrevRankReward(Request r)
	{
		Account a = r.account;
		a.RollWeek();
		a.lastWeek.TryGetValue("001", out Record mine);
		if (mine == null)
		{
			return Fail("SVC_8013");
		}
		if (a.weekRewardTaken)
		{
			return Fail("SVC_8012");
		}
		int rank = 1;
		HashSet<Account> seen = new HashSet<Account> { a };
		foreach (JsonNode id in r.Array("friendsUserIds"))
		{
			Account who = AccountByUser(id == null ? null : id.ToString());
			if (who != null && seen.Add(who) && who.lastWeek.TryGetValue("001", out Record rec) && rec.score > mine.score)
			{
				rank++;
			}
		}
		a.weekRewardTaken = true;
		// The reward waits in the mailbox, from the game (-1).
		AddPresent(a, -1, "002", Math.Max(1, 4 - rank));
		return new JsonObject { ["rank"] = rank };
	}

	JsonObject LadderInfo(Request r)
	{
		Account a = r.account;
		a.RollWeek();
		double rate = LadderRate(a, false), lastRate = LadderRate(a, true);
		return new JsonObject
		{
			["ladderRoundNumber"] = a.week, ["myLadderRate"] = rate < 0 ? string.Empty : rate.ToString("0"), ["ladderClassNo"] = LadderClass(a),
			["ladderGroupNo"] = 1, ["myPoint"] = a.ladderPoint, ["lastWeekMyLadderRate"] = lastRate < 0 ? string.Empty : lastRate.ToString("0"),
			["lastWeekLadderClassNo"] = LadderClass(a, true), ["lastWeekLadderGroupNo"] = 1,
		};
	}

	// The accounts of one ladder class, best first. Names and pictures travel under the game's fixed
	// key, which is not a real one here, so they go empty (the game decrypts "" to "").
	JsonObject LadderGroup(Request r)
	{
		int classNo = r.Int("ladderClassNo");
		List<Account> members = new List<Account>();
		foreach (Account other in m_AccountsBySeq.Values)
		{
			if (LadderScore(other, false) >= 0 && LadderClass(other) == classNo)
			{
				members.Add(other);
			}
		}
		members.Sort((x, y) => LadderScore(y, false).CompareTo(LadderScore(x, false)));
		JsonArray list = new JsonArray();
		foreach (Account m in members)
		{
			Record best = CurrentRecord(m, "001");
			list.Add(new JsonObject
			{
				["channelUserId"] = m.userId, ["nickName"] = string.Empty, ["pictureUrl"] = string.Empty, ["carNo"] = best.carNo, ["carClass"] = best.carClass,
				["score"] = best.score, ["useSkillList"] = string.Empty, ["isProfileDisplayAgreement"] = m.privacyAgree,
			});
		}
		return new JsonObject { ["groupList"] = list };
	}

	// Last week's class pays its points once a week; the points buy roulette spins.
	JsonObject LadderReward(Request r)
	{
		Account a = r.account;
		a.RollWeek();
		if (LadderScore(a, true) < 0)
		{
			return Fail("SVC_8013");
		}
		if (a.ladderRewardTaken)
		{
			return Fail("SVC_8012");
		}
		int quantity = (int)LadderClasses()[LadderClass(a, true) - 1]["rewardQuantity"];
		a.ladderRewardTaken = true;
		a.ladderPoint += quantity;
		return new JsonObject { ["rewardQuantity"] = quantity, ["userPoint"] = a.ladderPoint };
	}

	JsonObject RouletteResource(Request r)
	{
		return new JsonObject
		{
			["productTypeList"] = new JsonArray { new JsonObject { ["rouletteType"] = RouletteType, ["deductPoint"] = RoulettePoints } },
			["productList"] = new JsonArray
			{
				new JsonObject { ["productNo"] = 1, ["productName"] = "Gold", ["productRouletteType"] = RouletteType, ["productType"] = 1, ["imgUrl"] = string.Empty, ["remainProductCount"] = 999 },
				new JsonObject { ["productNo"] = 2, ["productName"] = "Trophy", ["productRouletteType"] = RouletteType, ["productType"] = 2, ["imgUrl"] = string.Empty, ["remainProductCount"] = 999 },
			},
		};
	}

	// A spin takes its points and gives gold or trophies, drawn at random.
	JsonObject Roulette(Request r)
	{
		Account a = r.account;
		if (a.ladderPoint < RoulettePoints)
		{
			return Fail("SVC_8017");
		}
		a.ladderPoint -= RoulettePoints;
		int product = 1 + m_Random.Next(2);
		long gold = product == 1 ? 2000 : 0, trophy = product == 2 ? 3 : 0;
		a.gold += gold;
		a.trophy += trophy;
		long seq = NextSeq();
		m_RouletteWins.Add(new KeyValuePair<Account, JsonObject>(a, new JsonObject
		{
			["imgUrl"] = string.Empty, ["productName"] = product == 1 ? "Gold" : "Trophy", ["productGetDate"] = Date(DateTime.UtcNow),
			["productType"] = product, ["rouletteResultSeq"] = seq,
		}));
		return new JsonObject
		{
			["deductPoint"] = RoulettePoints, ["remainPoint"] = a.ladderPoint, ["remainGoldAmount"] = a.gold, ["remainTrophyCount"] = a.trophy,
			["getGold"] = gold, ["getTrophy"] = trophy, ["rouletteResultSeq"] = seq, ["productNo"] = product, ["productType"] = product,
		};
	}

	// The roulette's winners, newest first; a row is shown where its winner agreed to show its profile.
	readonly List<KeyValuePair<Account, JsonObject>> m_RouletteWins = new List<KeyValuePair<Account, JsonObject>>();

	JsonObject RouletteWinners(Request r)
	{
		JsonArray list = new JsonArray();
		for (int i = m_RouletteWins.Count - 1; i >= 0; i--)
		{
			JsonObject win = (JsonObject)m_RouletteWins[i].Value.DeepClone();
			win["isAgree"] = m_RouletteWins[i].Key.privacyAgree;
			list.Add(win);
		}
		return new JsonObject { ["productList"] = list };
	}

	// ---------------------------------------------------------------- presents

	void AddPresent(Account to, long from, string type, long qty)
	{
		to.presents.Add(new Present { presentSeq = NextSeq(), fromAccountSeq = from, presentType = type, presentQty = qty, recvDate = Date(DateTime.UtcNow) });
	}

	JsonObject GiftList(Request r)
	{
		JsonArray list = new JsonArray();
		foreach (Present p in r.account.presents)
		{
			list.Add(new JsonObject { ["presentSeq"] = p.presentSeq, ["accountSeq"] = p.fromAccountSeq, ["presentType"] = p.presentType, ["presentQty"] = p.presentQty, ["recvDate"] = p.recvDate });
		}
		return new JsonObject { ["presents"] = list };
	}

	// A tire for a friend, once a day each; the friend must take presents.
	JsonObject SendGift(Request r)
	{
		Account a = r.account;
		a.RollWeek();
		m_AccountsBySeq.TryGetValue(r.Long("targetAccountSeq"), out Account target);
		if (target == null || target == a || !target.allowPresent)
		{
			return Fail(NotOwned);
		}
		if (a.PresentedToday(target.accountSeq))
		{
			return Fail(AlreadyOwned);
		}
		a.presentedOn[target.accountSeq] = DateTime.Now.Date;
		AddPresent(target, a.accountSeq, "001", 1);
		return new JsonObject { ["dormancyTireSendCnt"] = 0, ["dormancyGoldAmt"] = 0, ["dormancyScore"] = 0, ["carSeq"] = 0 };
	}

	/// <summary>Takes a present into the account; recvQty is the new total of that currency.</summary>
	JsonObject Receive(Account a, Present p)
	{
		a.presents.Remove(p);
		JsonObject reply = new JsonObject { ["recvType"] = p.presentType, ["equipItemNo"] = 0, ["equipItemNoKey"] = string.Empty, ["optionNo1"] = 0, ["optionNo2"] = 0, ["grade"] = string.Empty };
		switch (p.presentType)
		{
			case "001":
				a.tires += (int)p.presentQty;
				reply["recvQty"] = a.tires;
				break;
			case "002":
				a.trophy += p.presentQty;
				reply["recvQty"] = a.trophy;
				break;
			case "003":
				a.gold += p.presentQty;
				reply["recvQty"] = a.gold;
				break;
			default:
				Equip e = NewEquip(a, (int)p.presentQty);
				reply["recvQty"] = 1;
				reply["equipItemNo"] = e.equipItemNo;
				reply["equipItemNoKey"] = e.key;
				reply["optionNo1"] = e.optionNo1;
				reply["optionNo2"] = e.optionNo2;
				reply["grade"] = e.grade;
				break;
		}
		return reply;
	}

	Present PresentBySeq(Account a, long seq)
	{
		foreach (Present p in a.presents)
		{
			if (p.presentSeq == seq)
			{
				return p;
			}
		}
		return null;
	}

	JsonObject RecvGift(Request r)
	{
		Present p = PresentBySeq(r.account, r.Long("presentSeq"));
		if (p == null)
		{
			return Fail(NotOwned);
		}
		if (p.presentType.StartsWith("1") && Inventory(r.account).Count >= r.account.inventorySpace)
		{
			return Fail(InventoryFull);
		}
		return Receive(r.account, p);
	}

	JsonObject RecvAllGift(Request r)
	{
		foreach (JsonNode seq in r.Array("presentSeqs"))
		{
			Present p = PresentBySeq(r.account, (long)seq);
			if (p != null && (!p.presentType.StartsWith("1") || Inventory(r.account).Count < r.account.inventorySpace))
			{
				Receive(r.account, p);
			}
		}
		return new JsonObject();
	}

	// A returning player's reward: code "001" a car, otherwise gold.
	JsonObject DormancyReward(Request r)
	{
		r.account.dormant = false;
		int carNo = r.Int("carNo");
		if (carNo > 0)
		{
			Car car = r.account.CarByNo(carNo) ?? NewCar(r.account, carNo, null);
			return new JsonObject { ["carSeq"] = car.carSeq };
		}
		r.account.gold += r.Long("goldAmount");
		return new JsonObject { ["carSeq"] = 0 };
	}

	// ---------------------------------------------------------------- events

	/// <summary>The grand prix: "001" running, "002" its results, "003" ended, "004" none.</summary>
	public string grandPrixStatus = "004";

	JsonObject GrandPrixInfo(Request r)
	{
		JsonObject reply = new JsonObject { ["status"] = grandPrixStatus, ["grandprixTitle"] = string.Empty, ["carNo"] = 0, ["joinDate"] = r.account.grandPrixJoinDate };
		Record best = r.account.grandPrixBest;
		if (best != null)
		{
			reply["bestScore"] = new JsonObject { ["carNo"] = best.carNo, ["score"] = best.score, ["chacha"] = 0, ["gold"] = 0, ["carDestory"] = 0, ["distance"] = 0 };
			int place = 1;
			foreach (Account other in m_AccountsBySeq.Values)
			{
				place += other.grandPrixBest != null && other.grandPrixBest.score > best.score ? 1 : 0;
			}
			reply["myRate"] = place.ToString();
		}
		return reply;
	}

	JsonObject GrandPrixRegist(Request r)
	{
		Account a = r.account;
		a.grandPrixJoinDate = Date(DateTime.UtcNow);
		if (a.grandPrixBest == null || r.Long("score") > a.grandPrixBest.score)
		{
			a.grandPrixBest = new Record { score = r.Long("score"), carNo = r.Int("carNo") };
		}
		return new JsonObject { ["remainTrophyCnt"] = a.trophy };
	}

	JsonObject GiveEventCar(Request r)
	{
		int carNo = r.Int("carNo");
		if (!CarNos().Contains(carNo))
		{
			return Fail(NotOwned);
		}
		Car car = r.account.CarByNo(carNo) ?? NewCar(r.account, carNo, null);
		return new JsonObject { ["carSeq"] = car.carSeq };
	}

	// A review is rewarded once.
	JsonObject Review(Request r)
	{
		if (r.account.reviewed)
		{
			return Fail(AlreadyOwned);
		}
		r.account.reviewed = true;
		r.account.gold += ReviewGold;
		return new JsonObject { ["remainGoldAmt"] = r.account.gold };
	}

	// The attendance board: reward type 1 tire, 2 trophy, 3 gold, and how many.
	static JsonArray AttendRewards()
	{
		int[,] board = { { 3, 1000 }, { 1, 3 }, { 3, 2000 }, { 2, 1 }, { 3, 3000 }, { 1, 5 }, { 2, 3 } };
		JsonArray list = new JsonArray();
		for (int day = 0; day < board.GetLength(0); day++)
		{
			list.Add(new JsonObject { ["attend_ivalue"] = day + 1, ["attend_reward_type"] = board[day, 0], ["attend_reward_cnt"] = board[day, 1] });
		}
		return list;
	}

	// A letter of the event word, picked up in a race; each one counts once.
	JsonObject ObtainLetter(Request r)
	{
		int index;
		if (!int.TryParse(r.Str("letterCharIndex"), out index))
		{
			index = r.account.letters.Count;
		}
		if (!r.account.letters.Contains(index))
		{
			r.account.letters.Add(index);
		}
		return new JsonObject();
	}

	// The letter board asks how many times the word was made: a word whose letters are all
	// gathered is handed in here and counts once more.
	JsonObject LetterComplete(Request r)
	{
		if (r.account.letters.Count >= LetterCount)
		{
			r.account.letters.Clear();
			r.account.wordsMade++;
		}
		return new JsonObject { ["complateValue"] = r.account.wordsMade };
	}

	// The account's value of one award (ChaChaAwards.eAwards, recordNo) and its place among all
	// accounts, first 1; the time attack's best time ranks lowest first, no time last.
	JsonObject AwardMyInfo(Request r)
	{
		int recordNo = r.Int("recordNo");
		long mine = AwardValue(r.account, recordNo);
		int place = 1;
		foreach (Account other in m_AccountsBySeq.Values)
		{
			long value = AwardValue(other, recordNo);
			place += (recordNo == 5 ? value > 0 && (mine == 0 || value < mine) : value > mine) ? 1 : 0;
		}
		return new JsonObject { ["rank_num"] = place, ["ivalue"] = mine };
	}

	long AwardValue(Account a, int recordNo)
	{
		switch (recordNo)
		{
			case 2:
			case 5:
				Record rec = CurrentRecord(a, recordNo == 2 ? "001" : "003");	// the week's best race, best time
				return rec == null ? 0 : rec.score;
			case 6:
				return a.trophy;
			case 7:
				return a.maxCombo;
			case 20:
				return a.presentedOn.Count;
		}
		a.awards.TryGetValue(recordNo, out long value);
		return value;
	}

	// What a race adds to an award's total, and to the best of one race, the award numbered next.
	static void Tally(Account a, int total, long value)
	{
		a.awards.TryGetValue(total, out long sum);
		a.awards[total] = sum + value;
		a.awards.TryGetValue(total + 1, out long best);
		a.awards[total + 1] = Math.Max(best, value);
	}
}
