/*
 * Keeps one CarDynamicData per car from the static car database and merges server replies into
 * them; the instance property builds it lazily. Build fills an index-keyed Hashtable plus a list
 * of the same objects ordered by car index. It also copies five tuning values into static fields,
 * which the lv properties expose. The instance UpdateServerData applies the owned-car list. The
 * static overloads apply single purchase, unlock, trade, upgrade and skill-list replies to the car
 * objects passed in, and most of them also forward mission data to CRSystem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarInfoManager
{
	/// <summary>
	/// These per-level tuning values are copied from turningStatusDB at the end of Build, so they
	/// stay 0 until the instance has been built once.
	/// </summary>
	protected static float
		ms_lvSpeed, 
		ms_lvEarlyAcceleration, 
		ms_lvLateAcceleration, 
		ms_lvNextStepSpeed, 
		ms_lvOilmileage; 

	private static CarInfoManager ms_Instance = null; 

	/// <summary>
	/// The keys are the car indices stored by Build. Both collections hold the same CarDynamicData
	/// objects, so a change made through one is visible through the other.
	/// </summary>
	private Hashtable m_CarDynamicDataContainer			= new Hashtable();	//! index based hash
	private ArrayList m_IndexBaseCarDataList				= new ArrayList();	//! arrageCar ArrayList<CarDynamicData>

	/// <summary>
	/// Set by Build when any database car is flagged new, and cleared by Reset before rebuilding.
	/// </summary>
	protected bool	m_IsNewCarInDataBase				= false;			//! new car in database exist

	public Hashtable carInfoContainer
	{
		get { return m_CarDynamicDataContainer; }
	}

	public ArrayList carInfoArrayContainer
	{
		get { return m_IndexBaseCarDataList; }
	}

	//---------------------------------------------------------------------------
	public CarDynamicData GetCarDataByMission(CRSystem.eMission m)
	{
		// Returns the first car whose missionType matches, or null when none does. Hashtable order
		// is unspecified, so if several cars share a mission, which one comes back is not fixed.
		IDictionaryEnumerator enumerator = m_CarDynamicDataContainer.GetEnumerator();
		while(enumerator.MoveNext())
		{
			CarDynamicData carData = enumerator.Value as CarDynamicData;
			if (carData.missionType == m)
			{
				return carData;
			}
		}
		return null;
	}

	public void UpdateMission(int[] completeMissions)
	{
		// Gives constant-time lookup of finished mission ids. A repeated id in completeMissions
		// makes Dictionary.Add throw ArgumentException.
		Dictionary<int, bool> missionCheck = new Dictionary<int, bool>();
		foreach (int i in completeMissions)
		{
			missionCheck.Add(i, true);
		}

		IDictionaryEnumerator enumerator = m_CarDynamicDataContainer.GetEnumerator();
		while(enumerator.MoveNext())
		{
			CarDynamicData carData = enumerator.Value as CarDynamicData;
			// Only mission cars not yet marked complete are checked, and this method only ever
			// sets the flag to true.
			if (carData.isMission && carData.IsComplateMission == false)
			{
				if (missionCheck.ContainsKey((int)carData.missionType))
				{
					carData.IsComplateMission = true;
				}
			}
		}
	}

	//---------------------------------------------------------------------------
	public CarDynamicData GetCarDataByIndex(int Index)
	{
		// The Hashtable indexer returns null for an absent key, so an unknown index gives null
		// rather than an exception.
		return m_CarDynamicDataContainer[Index] as CarDynamicData;
	}

	//---------------------------------------------------------------------------
	public CarDynamicData GetCarDataByName(string CarName)
	{
		return _FindByName(CarName);
	}

	//---------------------------------------------------------------------------
	public void GetRivalCarDataByClass(CRSystem.eCarClassType ClassType, out List<CarDynamicData> outList)
	{
		// A new list is made on every call and stays empty when nothing matches.
		outList	= new List<CarDynamicData>();

		IDictionaryEnumerator enumerator	= m_CarDynamicDataContainer.GetEnumerator();
		while (enumerator.MoveNext())
		{
			CarDynamicData carData	= enumerator.Value as CarDynamicData;
			// The enums are compared by underlying value, so rival cars of the requested class and
			// of every higher-valued class are included. The list follows Hashtable order and is
			// not sorted.
			if (carData.staticData.isRivalCar && carData.staticData.eStartClassType >= ClassType)
			{
				outList.Add(carData);
			}
		}
	}

	//---------------------------------------------------------------------------
	public void UpdateServerData(HTTP_GetCarList ServerCarList)
	{
		if (ServerCarList == null)
		{
			Debug.LogWarning("Not ready HTTP_GetCarList");
			return;
		}

		for (int i = 0; i < ServerCarList.carsCount; ++i)
		{
			// Goes through the singleton rather than this, so the update lands on whatever object
			// instance currently returns.
			CarDynamicData attach = instance.GetCarDataByIndex(ServerCarList.carNo(i));
			if (attach == null)
			{
				Debug.LogError("[MyCarHouseMain::CarListCompleteServer] Not Find CarInfo index : " + ServerCarList.carNo(i));
				// Debug.Break pauses the editor player, and the loop then moves on to the next
				// server entry.
				Debug.Break();
				continue;
			}

			CRSystem.eCarClassType eCarClassType = CRSystem.GetCarClassType(ServerCarList.carClass(i));

			attach.userCarClassType = eCarClassType;
			attach.carSeq = ServerCarList.carSeq(i);
			attach.accelLevel = ServerCarList.carAccel(i);
			attach.speedLevel = ServerCarList.carSpeed(i);
			attach.oilLevel = ServerCarList.carFuleCost(i);
			// Cars missing from the server list keep their current isHaveCar value, since this
			// method only ever sets it to true.
			attach.isHaveCar = true;

			// If more than one entry is flagged selected, the last one wins.
			bool isSelect = ServerCarList.isSelected(i);
			if (isSelect)
			{
				//! 현재 선택된 카의 이름을 적는다.
				CRSystem.instance.recentCarName = attach.carName;
			}
		}
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_BuyCar BuyCar, CarDynamicData SrcData)
	{
		SrcData.carSeq		= BuyCar.carSeq;
		SrcData.isHaveCar	= true;

		// A bossType above -1 gets the origin skill with the packet's id from the skill database.
		if (BuyCar.bossType > -1)
		{	// boss car
			SrcData.skillData.AddOriginEquipSkill(BuyCar.skillNo);
		}
		// The mission key is the car's own missionType cast to int.
		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_UnlockBuy BuyCar, CarDynamicData SrcData)
	{
		SrcData.carSeq		= BuyCar.carSeq;
		SrcData.isHaveCar	= true;
		
		if (BuyCar.bossType > -1)
		{	// boss car 
			SrcData.skillData.AddOriginEquipSkill(BuyCar.skillNo);

			// boss point sync
			BossData bossData	= BossDataBase.instance.GetBossData(BuyCar.bossType);
			// Overwrites the shared BossData's current point with the server value.
			bossData.curPoint = BuyCar.curPoint;
			bossData.unlockone = true;

			// natural mission complate
			SrcData.IsComplateMission = true;
		}

		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_GotYa BuyCar, CarDynamicData SrcData)
	{
		SrcData.carSeq	= BuyCar.carSeq;
		SrcData.isHaveCar	= true;
		SrcData.userCarClassType	= CRSystem.GetCarClassType(BuyCar.carClass);
		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_BuyClass BuyCar, CarDynamicData SrcData)
	{
		SrcData.carSeq		= BuyCar.carSeq;
		SrcData.isHaveCar	= true;
		// The class is set straight to S instead of being read from the packet.
		SrcData.userCarClassType	= CRSystem.eCarClassType.S;
		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_DormancyReward packet, CarDynamicData SrcData)
	{
		SrcData.carSeq		= packet.carSeq;
		SrcData.isHaveCar	= true;
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_TradeBuy packet, CarDynamicData BuyCar, CarDynamicData SellCar, CRSystem.eCarClassType BuyCarClassType)
	{
		BuyCar.carSeq				= packet.carSeq;
		BuyCar.isHaveCar			= true;
		BuyCar.userCarClassType		= BuyCarClassType;

		// The traded-away car goes back to its defaults through Reset, and missions are keyed by
		// the bought car.
		SellCar.Reset();
		CRSystem.instance.SetMission(packet.missions, (int)(BuyCar.missionType));
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_UnlockClass ServerData, CarDynamicData SrcData)
	{
		// Marks the car owned and its mission done without touching carSeq.
		SrcData.isHaveCar	= true;
		SrcData.IsComplateMission	= true;
		CRSystem.instance.SetMission(ServerData.missions, (int)SrcData.missionType);
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_TuneCar ServerData, CarDynamicData SrcData)
	{
		// Only mission data is forwarded here; no car fields change.
		CRSystem.instance.SetMission(ServerData.missions, (int)SrcData.missionType);
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(int eventCarNo, CarDynamicData SrcData)
	{
		SrcData.isHaveCar	= true;
		SrcData.carSeq		= eventCarNo;
	}

	//--------------------------------------------------------------------------------------
	public static void UpdateServerData(HTTP_SendGiftTire ServerData, CarDynamicData SrcData)
	{
		SrcData.isHaveCar	= true;
		SrcData.carSeq		= ServerData.carSeq;
	}

	//-------------------------------------------------------------------------
	//	car upgrade
	public static void UpdateServerData(NetRecive.CarUpgrade serverData, CarDynamicData SrcData)
	{
		// ClassUp runs first so that the check below sees the new class, and the origin skill is
		// added only when that new class is F.
		SrcData.ClassUp();

		if (SrcData.userCarClassType == CRSystem.eCarClassType.F)
		{	// 기본 스킬을 장착 시킨다.
			SrcData.skillData.AddOriginEquipSkill(serverData.skillNo);

		}
		CRSystem.instance.SetMission(serverData.missions, (int)SrcData.missionType);
	}

	//-------------------------------------------------------------------------
	//	system car skill data update
	public static void UpdateServerData(NetRecive.CarSkillList serverData)
	{
		// A null list returns before the reset, so existing skills are kept, whereas an empty list
		// still clears every car's skills.
		if (serverData.skillList == null)
		{
			return;
		}

		//-------------------------------------------------------------------------
		//	reset first
		foreach (CarDynamicData carData in instance.carInfoArrayContainer)
		{
			// The server list is treated as a full snapshot, so every car's skills are cleared
			// before it is applied.
			carData.skillData.Reset();
		}

		//-------------------------------------------------------------------------
		//	
		int dataLength	= serverData.skillList.Length;
		for (int i = 0; i < dataLength; ++i)
		{
			int carIndex			= serverData.GetCarNumber(i);
			int skillIndex			= serverData.GetSkillNumber(i);
			int skillLevel			= serverData.GetSkillLevel(i);
			bool isAttachedEquip	= serverData.IsEquipFlag(i);
			SkillDefines.eSlotType slotType	= serverData.GetApplySkillType(i);
			// Only Origin and Addtion entries are applied; any other slot type is skipped with a
			// warning.
			if (slotType != SkillDefines.eSlotType.Origin && slotType != SkillDefines.eSlotType.Addtion)
			{
				Debug.LogWarning("CarinfoManager.SkillList : invalid slot type(server skilltype");
				continue;
			}

			//-------------------------------------------------------------------------------
			// get carData
			CarDynamicData carData	= CarInfoManager.instance.GetCarDataByIndex(carIndex);
			if (carData == null)
			{
				Debug.LogWarning("CarinfoManager.SkillList : not found cardata by index " + carIndex);
				continue;
			}

			//-------------------------------------------------------------------------------
			// get skillData
			Skill.SkillData skillData = Skill.SkillDataBase.instance.GetSkillDataByIndex(skillIndex);
			if (skillData == null)
			{
				Debug.LogWarning("CarinfoManager.SkillList : not found skillData by index " + skillIndex);
				continue ;
			}
			
			// Each entry gets its own SkillDynamicData carrying the server's level and equip flag.
			SkillDynamicData skillDynamicData	= new SkillDynamicData();
			skillDynamicData.Build(skillData);
			skillDynamicData.level	= skillLevel;
			skillDynamicData.isEquipSkill	= isAttachedEquip;

			//-------------------------------------------------------------------------------
			//	add skill data
			if (slotType == SkillDefines.eSlotType.Origin)
				carData.skillData.AddOriginEquipSkill(skillDynamicData);
			else 
			{
				// Addtion skills always go into the inventory. An equipped one is also added to
				// the Addtion equip list as the same object, so its isEquipSkill flag is shared by
				// both lists.
				carData.skillData.AddInventory(skillDynamicData);

				//-------------------------------------------------------------------------------
				//	attach skill data
				if (isAttachedEquip)	// added rival car skillinfo recive
					carData.skillData.AttachEquipSkill(skillDynamicData);
			}
		}
	}

	protected CarDynamicData _FindByName(string CarName)
	{
		IDictionaryEnumerator enumerator	= m_CarDynamicDataContainer.GetEnumerator();
		while (enumerator.MoveNext())
		{
			CarDynamicData carData	= enumerator.Value as CarDynamicData;
			// Uses an exact, case-sensitive string match, and the first car in Hashtable order
			// wins.
			if (carData.carName == CarName)
			{
				return carData;
			}
		}

		return null;
	}

	/// <summary>
	/// The first access builds from the static car database. Assigning null makes the next access
	/// build a new instance, and assigning an object replaces the instance without a build.
	/// </summary>
	public static CarInfoManager instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new CarInfoManager();
				ms_Instance.Build(); 
			}

			return ms_Instance; 
		}
		set 
		{
			ms_Instance = value;
		}
	}

	/// <summary>
	/// 레벨 별 속도.
	/// </summary>
	public static float lvSpeed
	{
		get { return CarInfoManager.ms_lvSpeed; }
	}

	public static float lvEarlyAcceleration
	{
		get { return CarInfoManager.ms_lvEarlyAcceleration; }
	}

	public static float lvLateAcceleration
	{
		get { return CarInfoManager.ms_lvLateAcceleration; }
	}

	public static float lvNextStepSpeed
	{
		get { return CarInfoManager.ms_lvNextStepSpeed; }
	}

	public static float lvOilmileage
	{
		get { return CarInfoManager.ms_lvOilmileage; }
	}

	public void Build()
	{
		CarData.InfoDB		infoDB	= CarData.CarDataBase.instance.infoDB;
		Hashtable	table		= infoDB.GetCarContainer();
		IDictionaryEnumerator enumerator	= table.GetEnumerator(); 

		ArrayList indexSortList	= new ArrayList();
		while (enumerator.MoveNext())
		{
			CarData.InfoDB.CarData carInfo	= enumerator.Value as CarData.InfoDB.CarData;
			// A car index already present ends the whole loop, so cars not yet enumerated are left
			// out. This is why Build expects empty collections.
			if (m_CarDynamicDataContainer.ContainsKey(carInfo.carIndex))
			{
				Debug.LogError("CarIndex has been duplicated : " + carInfo.carName);
				break; 
			}

			//-------------------------------------------------------------------------------
			//	
			CarDynamicData attaCarDynamicData = new CarDynamicData();
			attaCarDynamicData.Build(carInfo); 
			
			//-------------------------------------------------------------------------------
			m_CarDynamicDataContainer.Add(attaCarDynamicData.index, attaCarDynamicData);
			// Indices are collected separately because Hashtable enumeration order is not sorted.
			indexSortList.Add(attaCarDynamicData.index);

			if (carInfo.isNewCar)
			{	// new car in database exist
				m_IsNewCarInDataBase	= true;
			}
		}
		
		//-------------------------------------------------------------------------------
		//	sort by index
		indexSortList.Sort();
		
		//-------------------------------------------------------------------------------
		//	create array car container
		for (int i = 0; i < indexSortList.Count; i++)
		{
			// For example, car indices 7, 3 and 12 sort to 3, 7, 12, giving arrayIndex 0, 1 and 2
			// and the same order in carInfoArrayContainer.
			CarDynamicData car1 = GetCarDataByIndex((int)indexSortList[i]);

			m_IndexBaseCarDataList.Add(car1);
			car1.arrayIndex	= i;	// world car array index 
		}
		
		// The static level values are overwritten on every Build, including each rebuild from
		// Reset.
		ms_lvSpeed = CarData.CarDataBase.instance.turningStatusDB.m_MaxSpeed;
		ms_lvEarlyAcceleration = CarData.CarDataBase.instance.turningStatusDB.m_SpeedPerSecond; 
		ms_lvLateAcceleration = CarData.CarDataBase.instance.turningStatusDB.m_NextSpeedPerSecond;
		ms_lvNextStepSpeed = CarData.CarDataBase.instance.turningStatusDB.m_NextStepSpeed;
		ms_lvOilmileage = CarData.CarDataBase.instance.turningStatusDB.m_OilMileage; 
	}

	public void Reset()
	{
		// Clears both collections and the new-car flag so that Build starts from empty and does
		// not hit its duplicate-index check.
		m_CarDynamicDataContainer.Clear();
		m_IndexBaseCarDataList.Clear();
		m_IsNewCarInDataBase	= false;
		Build();
	}

	#region variable
	public bool isNewCarInDataBase
	{ get { return m_IsNewCarInDataBase; } }
	#endregion
}
