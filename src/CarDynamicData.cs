/*
 * Holds one car's per-user state on top of its static database record: ownership and mission
 * flags, the class reached, and the three tune levels for acceleration, speed and oil. `Build`
 * must run first, since nearly every member reads the static record. The class setter also
 * refreshes the class data, and the ability getters combine that class data with the tune levels.
 * The skill and network helper objects get a reference back to this car in `Build`.
 */
using UnityEngine;
using System.Text;

public class CarDynamicData
{
	private CarData.InfoDB.CarData                    m_StaticData      = null ;
	/// <summary>
	/// Cached class data for the current class; the `userCarClassType` setter refreshes it.
	/// </summary>
	private CarData.InfoDB.CarData.CarClassData m_StaticCarClassData = null ;
	
	private bool   m_IsUserComplateMission = false ;
	private bool   m_IsUserHaveCar         = false ;
	/// <summary>
	/// `MAX_COUNT_CLASS` is a placeholder value until `Build` sets the starting class.
	/// </summary>
	private CRSystem.eCarClassType m_eUserCarClassType = CRSystem.eCarClassType.MAX_COUNT_CLASS ;
	
	/// <summary>
	/// Stays at -1 until a caller sets `arrayIndex`.
	/// </summary>
	private int    m_ArrayIndex = -1 ;
	
	private int    m_AccelLevel = 0 ;
	private int    m_SpeedLevel = 0 ;
	private int    m_OilLevel   = 0 ;
	
	private long   m_CarSeq     = 0 ;
	
	private CarSkillData m_SkillData = new CarSkillData() ;
	
	private CarDynamicDataNetLinker m_NetLinker = new CarDynamicDataNetLinker() ;
	
    
	
	/// <summary>
	/// Must be called before `Reset` or any getter that reads the static record, since `Reset` and
	/// those getters dereference `m_StaticData`.
	/// </summary>
	public bool Build( CarData.InfoDB.CarData StaticData )
	{	
		m_StaticData = StaticData ;
		
		Reset() ;
		
		userCarClassType = m_StaticData.eStartClassType ;
		
		// The helpers get this object so they can read its state.
		m_SkillData.Init( this ) ;
		m_NetLinker.Init( this ) ;
		
		return true ;
	}
	
	
	/// <summary>
	/// Returns the car to the unowned starting state: the flags are false, all tune levels are 0,
	/// the skill data is reset, and the class goes back to the record's starting class.
	/// </summary>
	public void Reset()
	{
		m_IsUserComplateMission = false ;
		m_IsUserHaveCar         = false ;
		
		accelLevel = 0 ;
		speedLevel = 0 ;
		oilLevel   = 0 ;
		
		m_SkillData.Reset() ;
		
		userCarClassType = m_StaticData.eStartClassType ;
	}
	
	
	/// <summary>
	/// Moves the class one enum value down, so a lower enum value is a higher class, and sets all
	/// three tune levels back to 0 for the new class.
	/// </summary>
	public void ClassUp()
	{
		userCarClassType = userCarClassType-1 ;

		accelLevel = 0 ;
		speedLevel = 0 ;
		oilLevel   = 0 ;
	}
	
	
	public bool IsUserClassType( CRSystem.eCarClassType ClassType )
	{
		if( ClassType != userCarClassType )
			return false ;
		
		return true ;
	}

	/// <summary>
	/// Reads the field directly and compares it with the class limit in
	/// `Glocalization.instance.spec`.
	/// </summary>
	public bool IsMaxClassType()
	{
		if( m_eUserCarClassType == Glocalization.instance.spec.limiteClassLevel )
			return true ;

		return false ;
	}
	
	/// <summary>
	/// One enum step below the current class, unless the car is already at the limit, in which case
	/// the current class is returned.
	/// </summary>
	public CRSystem.eCarClassType GetUserNextLevelClassType()
	{
		CRSystem.eCarClassType eUserNextLevel = userCarClassType ;

		if( eUserNextLevel != Glocalization.instance.spec.limiteClassLevel )
			eUserNextLevel = eUserNextLevel-1;

		return eUserNextLevel ;
	}
	
	
	/// <summary>
	/// Level 3 counts as full tuning, the same cap the `GetNext` getters clamp to.
	/// </summary>
	public bool IsAccelMaxTuneup()
	{
		if( 3 > accelLevel ) 
			return false ;
		
		return true ;
	}
	
	
	public bool IsSpeedMaxTuneup()
	{
		if( 3 > speedLevel ) 
			return false ;
		
		return true ;
	}
	
	
	public bool IsOilMaxTuneup()
	{
		if( 3 > oilLevel ) 
			return false ;
		
		return true ;
	}
	
	
	/// <summary>
	/// A tune type other than Accel, Speed or Oil returns 0.
	/// </summary>
	public int GetTuneLevel( CRSystem.eTurningType eTuneType )
	{
		int curTuneLevel = 0 ;
		
		if     ( CRSystem.eTurningType.Accel == eTuneType )
			curTuneLevel = accelLevel ;
		else if( CRSystem.eTurningType.Speed == eTuneType )
			curTuneLevel = speedLevel ;
		else if( CRSystem.eTurningType.Oil   == eTuneType )
			curTuneLevel = oilLevel   ;
		
		return curTuneLevel ;
	}
	
	
	/// <summary>
	/// The two car names tested here can never be sold; every other car can.
	/// </summary>
	public bool IsPosibleSellCar()
	{
		if( carName == "Taegeuk" || carName == "AVEO" )
			return false ;
		
		return true ;
	}
	
	#region AbilityGet/Set
	
	public float GetCurrentEarlyAccelAbility()
	{
		return GetEarlyAccelAbility( m_AccelLevel );
	}
	
	
	public float GetNextEarlyAccelAbility()
	{
		// Clamps at 3, so at full tuning the next value equals the current one.
		return GetEarlyAccelAbility( Mathf.Min(m_AccelLevel+1, 3) );
	}
	
	
	public float GetCurrentLateAccelAbility()
	{
		return GetLateAccelAbility( m_AccelLevel );
	}
	
	
	public float GetNextLateAccelAbility()
	{
		return GetLateAccelAbility( Mathf.Min(m_AccelLevel+1, 3) );
	}
	
	
	public float GetCurrentMaxSpeedAbility()
	{
		return GetMaxSpeedAbility( m_SpeedLevel ); 
	}
	
	
	public float GetNextMaxSpeedAbility()
	{
		return GetMaxSpeedAbility( Mathf.Min(m_SpeedLevel+1, 3) ); 
	}
	
	
	public float GetCurrentOilMileageAbility()
	{
		return GetOilMileageAbility( m_OilLevel );
	}
	
	
	public float GetNextOilMileageAbility()
	{
		return GetOilMileageAbility( Mathf.Min(m_OilLevel+1, 3) );
	}
	
	
	public float GetEarlyAccelAbility( int Level )
	{
		// Class base value plus a fixed increment per level. If `speedPerSecond` were 10 and
		// `lvEarlyAcceleration` 2, level 3 would give 16. The other three ability getters below
		// work the same way.
		return ( currentClassData.speedPerSecond + (CarInfoManager.lvEarlyAcceleration*Level) ) ;
	}
	
	
	public float GetLateAccelAbility( int Level )
	{
		return ( currentClassData.nextSpeedPerSecond + (CarInfoManager.lvLateAcceleration*Level) ) ;
	}
	
	
	public float GetMaxSpeedAbility( int Level )
	{
		return ( currentClassData.maxSpeed + (CarInfoManager.lvSpeed*Level) ) ;
	}
	
	
	public float GetOilMileageAbility( int Level )
	{
		return ( currentClassData.oilMileage + (CarInfoManager.lvOilmileage*Level) ) ;
	}
	
	#endregion
	
	
	#region Check Tuneup
	
	/// <summary>
	/// An unrecognised tune type is reported as not at its maximum.
	/// </summary>
	public bool IsMaxTuneup( CRSystem.eTurningType eTuneType )
	{
		bool IsMax = false ;
		
		if     ( CRSystem.eTurningType.Accel == eTuneType )
			IsMax = IsAccelMaxTuneup() ;
		else if( CRSystem.eTurningType.Speed == eTuneType )
			IsMax = IsSpeedMaxTuneup() ;
		else if( CRSystem.eTurningType.Oil   == eTuneType )
			IsMax = IsOilMaxTuneup() ;
		
		return IsMax ;
	}
	
	
	/// <summary>
	/// True only when acceleration, speed and oil are all at level 3 or above.
	/// </summary>
	public bool IsMaxTuneup()
	{
		if( false == IsAccelMaxTuneup() ||
			false == IsSpeedMaxTuneup() ||
			false == IsOilMaxTuneup()   )
			return false ;
		
		
		return true ;
	}
	
	
	private bool IsComplateTuneup()
	{
		if( true == IsMaxClassType() )
			return false ;
		
		if( false == IsMaxTuneup() )
			return false ;
		
		
		
		return false ;
	}
	
	#endregion
	
	
	#region Get/Set
	
	/// <summary>
	/// A car is locked only when the user does not own it, the car is a mission car, and that
	/// mission is not yet completed.
	/// </summary>
	public bool isLockState
	{
		get
		{
			if( true == isHaveCar ) 
				return false ;
			
			if( false == m_StaticData.isMission ) 
				return false ;
			
			if( true == m_IsUserComplateMission )
				return false ;
			
			return true ;
		}
	}
	
	
	public int                        index             { get { return m_StaticData.carIndex;      } }
	
	public string                     carName           { get { return m_StaticData.carName;       } }
	
	/// <summary>
	/// Prefixes the car name with `CarName_` to build a string key.
	/// </summary>
	public string carNameCode
	{
		get
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append("CarName_");
			strBuilder.Append(carName);
			
			return strBuilder.ToString();
		}
	}
	
	public bool                       isRobot           { get { return m_StaticData.isRobot;       } }
	
	
	public bool                       isHaveCar         { get { return m_IsUserHaveCar;            }
														set { m_IsUserHaveCar = value;           } }

	public bool                       isMission         { get { return m_StaticData.isMission;     } }
	public CRSystem.eMission          missionType       { get { return m_StaticData.missionType;   } }
	
	
	/// <summary>
	/// Setting the class also fetches that class's data from the static record, so
	/// `currentClassData` stays in step with it.
	/// </summary>
	public CRSystem.eCarClassType     userCarClassType  { get { return m_eUserCarClassType;     }
		                                                set {
			                                                  m_eUserCarClassType = value; 
			                                                  m_StaticCarClassData = m_StaticData.GetCarClassData( m_eUserCarClassType );
		                                                    } }
	
	
	public int                        carWeight         { get { return currentClassData.carWeight; } }
	
	/// <summary>
	/// Falls back to fetching the class data when no cached copy is held yet.
	/// </summary>
	public CarData.InfoDB.CarData.CarClassData currentClassData { get { 
			if( null == m_StaticCarClassData )
				m_StaticCarClassData = m_StaticData.GetCarClassData( m_eUserCarClassType ) ;
		
			return m_StaticCarClassData ;
		} }
	
	
	public bool    IsComplateMission { get { return m_IsUserComplateMission; }
										set { m_IsUserComplateMission = value; } }
	
	public CarData.InfoDB.CarData   staticData        { get { return m_StaticData; } }
	
	public long    carSeq             { 
                                          get { return m_CarSeq;         }
	                                      set { m_CarSeq = value;        } }
	
	public int     accelLevel         { get { return m_AccelLevel;       } 
	  				                     set { m_AccelLevel = value;      }}
	public int     speedLevel         { get { return m_SpeedLevel;       } 
	                                     set { m_SpeedLevel = value;      }}
	public int     oilLevel           { get { return m_OilLevel;         } 
	                                     set { m_OilLevel = value;        }}
	
	public bool    isGotyaEvent       { get { return m_StaticData.isGotyaEvent;         } }

	public int     gotyaCost          { get { return m_StaticData.gotyaCost;            } }

	public int     gotyaRetryCost     { get { return m_StaticData.gotyaRetryCost;       } }

	public int     unlockTrophy       { get { return m_StaticData.unlockTrophy;         } }
	
	public int     costGold           { get { return m_StaticData.costGold;             } }

	public bool    isPremium          { get { return m_StaticData.isPremium;            } }
	
	public bool    isNewCar           { get { return m_StaticData.isNewCar;             } }
	
	public bool    isEventCar         { get { return m_StaticData.isEventCar;           } }
	
	public bool    isRivalCar         { get { return m_StaticData.isRivalCar;           } }
	
	public bool    isViewStore        { get { return m_StaticData.isViewStore;          } }
	
	public bool    isPossibleTradeCar { get { return m_StaticData.isPossibleTradeCar;   } }
	
	public int              arrayIndex           { get { return m_ArrayIndex; }
		                                           set { m_ArrayIndex = value; } }
	
	public string           carIconAtlasName     { get { return m_StaticData.carIconAtlasName; } }
	
	public CarSkillData     skillData            { get { return m_SkillData;  } }
	
	public CarDynamicDataNetLinker netLinker     { get { return m_NetLinker;  } }
	
	#endregion
	


	/// <summary>
	/// Joins `Player_`, the car name and the class enum's name with underscores, e.g. a car `X` in
	/// class `A` gives `Player_X_A`.
	/// </summary>
	public string GetFullName()
	{
		return "Player_" + carName.ToString() + "_" + userCarClassType.ToString() ;
	}
}
