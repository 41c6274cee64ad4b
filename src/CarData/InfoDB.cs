/*
 * Loads the car table from JSON, working in three levels. InfoDB.Build walks CarList, each
 * CarData.Build reads its own fields and its ClassList, and each CarClassData.Build reads one
 * class's stats. A car whose class rows or start class fail is dropped with a logged error, while
 * the other cars still load into a Hashtable keyed by car index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CarData
{
	/// <summary>
	/// Static rows of every car, keyed by car index; each car carries its stats for each class.
	/// </summary>
	public class InfoDB
	{
		public class CarData
		{
			/// <summary>
			/// Driving stats of a car at one class.
			/// </summary>
			public class CarClassData
			{
				public bool Build(JSONObject jsObject)
				{
					// The class type is parsed first but only checked after every stat has been
					// read. A row whose ClassType maps to MAX_COUNT_CLASS makes Build return
					// false.
					m_ClassType = CRSystem.GetCarClassType(jsObject.GetString("ClassType"));
					m_MaxSpeed = jsObject.GetFloat("MaxSpeed");
					m_SpeedPerSecond = jsObject.GetFloat("SpeedPerSecond");
					m_NextSpeedPerSecond = jsObject.GetFloat("NextSpeedPerSecond");
					m_NextStepSpeed = jsObject.GetFloat("NextStepSpeed");
					m_OilMileage = jsObject.GetFloat("OilMileage");
					m_CarWeight = jsObject.GetInt("CarWeight");

					if (m_ClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
					{
						Debug.LogError("Invalid CarDB ClassType");
						return false;
					}

					return true;
				}

				public CRSystem.eCarClassType classType { get { return m_ClassType; } }
				public float maxSpeed { get { return m_MaxSpeed; } }
				public float speedPerSecond { get { return m_SpeedPerSecond; } }
				public float nextSpeedPerSecond { get { return m_NextSpeedPerSecond; } }
				public float nextStepSpeed { get { return m_NextStepSpeed; } }
				public float oilMileage { get { return m_OilMileage; } }
				public int carWeight { get { return m_CarWeight; } }

				/// <summary>
				/// Holds MAX_COUNT_CLASS until Build sets it, the same value that makes Build fail.
				/// </summary>
				protected CRSystem.eCarClassType m_ClassType = CRSystem.eCarClassType.MAX_COUNT_CLASS;
				protected float m_MaxSpeed;
				protected float m_SpeedPerSecond;
				protected float m_NextSpeedPerSecond;
				protected float m_NextStepSpeed;
				protected float m_OilMileage;
				protected int m_CarWeight;
			}

			/// <summary>
			/// Fails on an unknown start class or on a class row that does not build; a car needs
			/// stats for its start class.
			/// </summary>
			public bool Build(JSONObject jsObject)
			{
				m_CarIndex = jsObject.GetInt("CarIndex");
				m_CarName = jsObject.GetString("CarName");
				m_CarIconAtlasName = jsObject.GetString("CarIconAtlasName");
				// The start class is not checked here; the lookup after the class loop catches a
				// bad or missing one.
				m_eStartClassType = CRSystem.GetCarClassType(jsObject.GetString("StartClassType"));

				m_SynergyDriver = jsObject.GetLong("SynergyDriver");
				m_BossConnectIndex = jsObject.GetInt("BossConnectIndex");
				m_OriginalSkillIndex = jsObject.GetInt("OriginalSkillIndex");

				m_CostGold = jsObject.GetInt("CostGold");
				m_UnlockTrophy = jsObject.GetInt("UnlockTrophy");
				m_GotyaCost = jsObject.GetInt("GotyaCost");
				m_GotyaRetryCost = jsObject.GetInt("GotyaRetryCost");

				m_IsMission = jsObject.GetBoolean("IsMission");
				m_MissionType = (CRSystem.eMission)jsObject.GetInt("MissionType");

				m_IsNewCar = jsObject.GetBoolean("IsNewCar");
				m_IsRivalCar = jsObject.GetBoolean("IsRivalCar");
				m_IsRobot = jsObject.GetBoolean("IsRobot");
				m_IsPremium = jsObject.GetBoolean("IsPremium");
				m_IsEventCar = jsObject.GetBoolean("IsEventCar");
				m_IsGotyaEvent = jsObject.GetBoolean("IsGotyaEvent");
				m_IsViewStore = jsObject.GetBoolean("IsViewStore");
				m_IsPossibleTradeCar = jsObject.GetBoolean("IsPossibleTradeCar");
				m_IsEffectByClass = jsObject.GetBoolean("IsEffectByClass");
				m_IsAnotherNitro = jsObject.GetBoolean("IsAnotherNitro");

				// The first failing class row returns false at once, leaving this car partly
				// filled; the caller then drops it.
				JSONObject[] ClassArray = jsObject.GetJSONArray("ClassList");
				for (int i = 0; i < ClassArray.Length; i++)
				{
					CarClassData classData = new CarClassData();
					if (!classData.Build(ClassArray[i]))
					{
						return false;
					}

					// Rows are keyed by class type, so a later row for the same class replaces an
					// earlier one.
					m_ClassDataContainer[classData.classType] = classData;
				}

				// Rows of class MAX_COUNT_CLASS never enter the container because their Build
				// fails. An unknown start class therefore has no row, and this check rejects it
				// together with a start class the list lacks.
				if (GetCarClassData(m_eStartClassType) == null)
				{
					Debug.LogError("CarDB has no class data for the start class : " + m_CarName);
					return false;
				}

				return true;
			}

			/// <summary>
			/// Null when the car has no row for this class.
			/// </summary>
			public CarClassData GetCarClassData(CRSystem.eCarClassType classType)
			{
				CarClassData classData = null;
				// On a miss, TryGetValue leaves classData null, and null is returned.
				m_ClassDataContainer.TryGetValue(classType, out classData);
				return classData;
			}

			public int carIndex { get { return m_CarIndex; } }
			public string carName { get { return m_CarName; } }
			public string carIconAtlasName { get { return m_CarIconAtlasName; } }
			public CRSystem.eCarClassType eStartClassType { get { return m_eStartClassType; } }

			/// <summary>
			/// Client index of the driver that pairs with this car, or -1.
			/// </summary>
			public long synergyDriver { get { return m_SynergyDriver; } }

			/// <summary>
			/// Index of the boss whose points unlock this car, or -1.
			/// </summary>
			public int BossConnectIndex { get { return m_BossConnectIndex; } }
			public int originalSkillIndex { get { return m_OriginalSkillIndex; } }

			public int costGold { get { return m_CostGold; } }
			public int unlockTrophy { get { return m_UnlockTrophy; } }
			public int gotyaCost { get { return m_GotyaCost; } }
			public int gotyaRetryCost { get { return m_GotyaRetryCost; } }

			public bool isMission { get { return m_IsMission; } }
			public CRSystem.eMission missionType { get { return m_MissionType; } }

			public bool isNewCar { get { return m_IsNewCar; } }
			public bool isRivalCar { get { return m_IsRivalCar; } }
			public bool isRobot { get { return m_IsRobot; } }
			public bool isPremium { get { return m_IsPremium; } }
			public bool isEventCar { get { return m_IsEventCar; } }
			public bool isGotyaEvent { get { return m_IsGotyaEvent; } }
			public bool isViewStore { get { return m_IsViewStore; } }
			public bool isPossibleTradeCar { get { return m_IsPossibleTradeCar; } }
			public bool isEffectByClass { get { return m_IsEffectByClass; } }
			public bool IsAnotherNitro { get { return m_IsAnotherNitro; } }

			protected int m_CarIndex;
			protected string m_CarName;
			protected string m_CarIconAtlasName;
			protected CRSystem.eCarClassType m_eStartClassType = CRSystem.eCarClassType.MAX_COUNT_CLASS;
			protected long m_SynergyDriver = -1;
			protected int m_BossConnectIndex = -1;
			protected int m_OriginalSkillIndex;
			protected int m_CostGold;
			protected int m_UnlockTrophy;
			protected int m_GotyaCost;
			protected int m_GotyaRetryCost;
			protected bool m_IsMission;
			protected CRSystem.eMission m_MissionType = CRSystem.eMission.none;
			protected bool m_IsNewCar;
			protected bool m_IsRivalCar;
			protected bool m_IsRobot;
			protected bool m_IsPremium;
			protected bool m_IsEventCar;
			protected bool m_IsGotyaEvent;
			protected bool m_IsViewStore;
			protected bool m_IsPossibleTradeCar;
			protected bool m_IsEffectByClass;
			protected bool m_IsAnotherNitro;

			/// <summary>
			/// Each car has its own dictionary, which is empty until Build fills it.
			/// </summary>
			protected Dictionary<CRSystem.eCarClassType, CarClassData> m_ClassDataContainer = new Dictionary<CRSystem.eCarClassType, CarClassData>();
		}

		/// <summary>
		/// A car that fails to build is left out with an error; the rest still load.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			JSONObject[] CarArray = jsObject.GetJSONArray("CarList");
			for (int i = 0; i < CarArray.Length; i++)
			{
				CarData carData = new CarData();
				// A failed car is logged and skipped, and the loop goes on with the next entry.
				if (!carData.Build(CarArray[i]))
				{
					Debug.LogError("CarData Build Failed");
					continue;
				}

				// A later car with the same index replaces an earlier one. Build returns true even
				// if every car failed or CarList was empty.
				m_CarContainer[carData.carIndex] = carData;
			}

			return true;
		}

		/// <summary>
		/// Keys are boxed int car indices.
		/// </summary>
		public Hashtable GetCarContainer()
		{
			// Returns the live table itself, so a caller that changes it changes the data base.
			return m_CarContainer;
		}

		protected Hashtable m_CarContainer = new Hashtable();
	}
}
