// Stand-in for the game's server: the state it keeps per account, in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;

public sealed partial class GameServer
{
	public const int TireMax = 5;

	public sealed class Car
	{
		public long carSeq;
		public int carNo;				// one-based, as on the wire
		public string carClass = "C";
		public int accel = 1, speed = 1, fuel = 1;	// one-based tune levels
	}

	public sealed class Equip
	{
		public string key;
		public int equipItemNo;
		public string name = string.Empty;
		public string grade = "C";
		public int optionNo1, optionNo2, reinforceLevel, saleGoldAmt;
	}

	public sealed class Present
	{
		public long presentSeq;
		public long fromAccountSeq;
		public string presentType;		// "001" tire, "002" trophy, "003" gold, "1xx" equipment
		public long presentQty;
		public string recvDate;
	}

	public sealed class Record
	{
		public long score;
		public int carNo;
		public string carClass = "C";
	}

	public sealed class Account
	{
		public long accountSeq;
		public string userId;
		public long token;
		public string nickName = string.Empty, pictureUrl = string.Empty;

		public long gold = 20000;
		public long trophy = 500;		// enough to unlock a car, buy a driver and trade one
		public int tires = TireMax;
		public DateTime tireClock = DateTime.UtcNow;	// when the next tire started recovering

		public readonly List<Car> cars = new List<Car>();
		public long selectedCarSeq;
		public readonly SortedSet<int> drivers = new SortedSet<int>();	// one-based characterNo
		public int selectedCharacterNo = 1;
		public int randomDriverNo;		// the random driver drawn last, 0 for none
		public int randomCharacterNo;	// that driver when it sits in the seat, else 0
		public readonly SortedDictionary<int, int> items = new SortedDictionary<int, int>();	// CRSystem.eItemCode -> count
		public int toolboxDraw, toolboxRetryCount;
		public readonly List<Equip> equips = new List<Equip>();
		public readonly Dictionary<string, string> equipSlots = new Dictionary<string, string>();	// "driverNo/slotNo" -> key
		public readonly HashSet<string> openSlots = new HashSet<string>();
		public int inventorySpace = 20;
		public readonly SortedSet<int> missions = new SortedSet<int>();
		public readonly List<int[]> skills = new List<int[]>();		// {skillNo, carNo, level, equipped, type}

		public readonly List<Present> presents = new List<Present>();
		public readonly Dictionary<long, DateTime> presentedOn = new Dictionary<long, DateTime>();	// friend -> day of the last tire sent
		public bool allowPresent = true, boastReject, versusReject, privacyAgree;
		public readonly List<string[]> invitations = new List<string[]>();	// {userId, date}

		public readonly Dictionary<string, Record> best = new Dictionary<string, Record>();
		public Dictionary<string, Record> lastWeek = new Dictionary<string, Record>();
		public int week = Week();
		public bool weekRewardTaken, ladderRewardTaken;
		public int ladderPoint;			// ladder points, spent on the roulette

		public long raceValue, raceSpent;		// the race under way and the gold spent in it
		public int playCount;
		public long totalDistance, maxDistance, maxGold, maxCombo;
		public readonly Dictionary<int, long> awards = new Dictionary<int, long>();	// ChaChaAwards.eAwards -> the races' total or best
		public readonly List<int> letters = new List<int>();	// one-based letters of the event word
		public int wordsMade;
		public int hiddenBossPoint;
		public readonly Dictionary<int, int> bossPoints = new Dictionary<int, int>();
		public int attendDay;
		public DateTime attendDate;
		public Record grandPrixBest;
		public string grandPrixJoinDate = string.Empty;	// the last entry's time (UTC), empty before the first
		public bool reviewed, purchased, withdrawal;
		public bool dormant;			// a returning player whose reward waits
		public int millionRewardType;	// the promotion's reward: 0 none, 1 VIP, else the plain one
		public string blockExpire = string.Empty;
		public readonly Dictionary<long, string> pendingPurchases = new Dictionary<long, string>();

		public bool PresentedToday(long accountSeq)
		{
			return presentedOn.TryGetValue(accountSeq, out DateTime day) && day == DateTime.Now.Date;
		}

		public Car Car(long carSeq)
		{
			foreach (Car c in cars)
			{
				if (c.carSeq == carSeq)
				{
					return c;
				}
			}
			return null;
		}

		public Car CarByNo(int carNo)
		{
			foreach (Car c in cars)
			{
				if (c.carNo == carNo)
				{
					return c;
				}
			}
			return null;
		}

		public Equip EquipByKey(string key)
		{
			foreach (Equip e in equips)
			{
				if (e.key == key)
				{
					return e;
				}
			}
			return null;
		}

		/// <summary>Tires come back one every so many seconds up to TireMax.</summary>
		public void RecoverTires(DateTime now, int seconds)
		{
			if (tires >= TireMax)
			{
				tireClock = now;
				return;
			}
			int back = (int)((now - tireClock).TotalSeconds / seconds);
			if (back > 0)
			{
				tires = Math.Min(TireMax, tires + back);
				tireClock = tires >= TireMax ? now : tireClock.AddSeconds(back * (double)seconds);
			}
		}

		public int TireRemainSeconds(DateTime now, int seconds)
		{
			return tires >= TireMax ? 0 : Math.Max(0, seconds - (int)(now - tireClock).TotalSeconds);
		}

		/// <summary>A new week moves this week's records to last week's.</summary>
		public void RollWeek()
		{
			int current = Week();
			if (current != week)
			{
				lastWeek = current == week + 1 ? new Dictionary<string, Record>(best) : new Dictionary<string, Record>();
				best.Clear();
				week = current;
				weekRewardTaken = ladderRewardTaken = false;
			}
		}
	}

	// Weeks start on Monday at midnight, local time as the game shows it, counted from 2001-01-01.
	static int Week()
	{
		return (int)((DateTime.Now.Date - new DateTime(2001, 1, 1)).TotalDays / 7);
	}

	// When this week's rankings end: "yyyyMMddHHmm".
	static string WeekEnd()
	{
		return new DateTime(2001, 1, 1).AddDays(7 * (Week() + 1)).ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture);
	}

	static string Date(DateTime day)
	{
		return day.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	readonly Dictionary<long, Account> m_AccountsBySeq = new Dictionary<long, Account>();
	readonly Dictionary<string, Account> m_AccountsByUser = new Dictionary<string, Account>();
	readonly Random m_Random = new Random();
	long m_NextSeq = 1000;
	Account m_WithdrawalRefused;

	/// <summary>The account of a game-server user id, or null before its first login.</summary>
	public Account FindAccount(string userId)
	{
		lock (m_Lock)
		{
			m_AccountsByUser.TryGetValue(userId ?? string.Empty, out Account account);
			return account;
		}
	}

	/// <summary>A new account, as its first login makes it.</summary>
	public Account CreateAccount(string userId)
	{
		Account a = new Account { accountSeq = ++m_NextSeq, userId = userId };
		List<int> drivers = DriverNos(false);
		a.selectedCharacterNo = drivers.Count > 0 ? drivers[0] : 1;
		a.drivers.Add(a.selectedCharacterNo);
		Car car = NewCar(a, StarterCarNo(), null);
		a.selectedCarSeq = car.carSeq;
		m_AccountsBySeq[a.accountSeq] = a;
		m_AccountsByUser[userId] = a;
		return a;
	}

	Car NewCar(Account a, int carNo, string carClass)
	{
		Car car = new Car { carSeq = ++m_NextSeq, carNo = carNo, carClass = carClass ?? StartClass(carNo) };
		a.cars.Add(car);
		return car;
	}

	long NextSeq()
	{
		return ++m_NextSeq;
	}
}
