/*
 * Runs the lobby garage page: one car at a time from the owned or not-owned list, with class mark,
 * stat gauges, price and action buttons, changed by arrows or horizontal swipes. OnActive and
 * _RebuildCarListAndVisibleHaveCar rebuild a tab through ChagneCurrentTab, and UpdateCarinfoUI
 * redraws the per-car widgets after each selection or server reply. Buying, unlocking, class-up,
 * tuning, gacha draws and game start go from a funds check or confirm popup to a coroutine that
 * sends a server request under a Loading overlay, then to a CompleteServer method that applies the
 * reply. m_ServerSyncTempData carries car and price across that gap, and m_IsLockCarScrolling
 * blocks car changes meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class LobbyMyCarHouseMainPage : NNTabDialogPage
{
	/// <summary>
	/// The values double as indexes into slider, nextSlider, tuneGaugeBar and nextGaugeBar, so the
	/// order Accel, Speed, Oil, Weight must match the order of the slider objects in those arrays.
	/// </summary>
	public enum eGaugeType					///< 차량 퍼포먼스 게이지바 타입 Enum
	{
		Accel = 0,							///< 가속 게이지
		Speed,								///< 최대속도 게이지
		Oil,								///< 연비 게이지
		Weight,								///< 무게 게이지
		MaxCount,							///< 타입 전체 갯수(for문 및 배열 초기화 자동화용 예약)
	}
	
	/// <summary>
	/// funcButton holds one of the first three values and decides what OnUpgrade does;
	/// buyCarOrUnLock holds Unlock or BuyCar and decides which path OnBuyOrUnLock takes.
	/// </summary>
	public enum eButtonFunc					///< 메인 버튼 기능변경 Enum
	{
		Tuning = 0,							///< 튜닝하기
		CarClassUp,							///< 차량 클래스 업그레이드
		Skill,
		Unlock,
		BuyCar,
	}
	
	//-------------------------------
	
	public LobbyMain					m_MainMenu;						//< 부모 페이지
	
	enum eVoice							///< 차량 보이스 Enum
	{
		CHOICE=0,							///< 차량선택
		EQUIP,								///< 차량장비
		
		Count
	};	///< 차량 보이스 Enum
	
	enum eVoiceType						///< 차량별 보이스 타입 Enum
	{ 
		POLY=0,  
		AMBER,   
		ROI,     	
		HELLY,   
	};  ///< 차량별 보이스 타입 Enum
	
	/// <summary>
	/// Entries must stay in eVoiceType order, because SetVoiceSound fills the clip arrays by this
	/// index and the Play methods read them back with (int)eVoiceType. Each entry is both the asset
	/// bundle name and the prefix of the clip name.
	/// </summary>
	string[] carVoice = 
	{
		"POLY",
		"AMBER",
		"ROI",
		"HELLY",
	};
	
	public AudioClip[] audioEquipClip;					///< 장착 보이스 클립 배열
	public AudioClip[] audioChoiceClip;					///< 선택 보이스 클립 배열
	
	public UILabel[] tbNameLabel;							///< 아이템 이름 배열
	
	/// <summary>
	/// Indexed by CarTabProcessManager.TabType; _ChangeTabButtonsUI checks the box whose index
	/// equals the tab value.
	/// </summary>
	public UICheckbox[]				m_TabButtons = new UICheckbox[2];	///< 탭 체크 박스 타입
	CarTabProcessManager			m_CarTabProcessor = new CarTabProcessManager();
	
	/// <summary>
	/// One slot per tab, indexed by (int)TabType, so each tab remembers its own selected car. A
	/// null slot makes ChagneCurrentTab fall back to the first car of that tab.
	/// </summary>
	public CarDynamicData[]			m_TabSelectedCarData = new CarDynamicData[2];								///< 선택된 차량 클래스 데이터
	
	public UILabel		pageCountLabel;										///< 정보표시 뷰의 차량 순번라벨

	private int		curPageCarMaxcount;									///< 현재 페이지 최대 차량 수
	/// <summary>
	/// A 1-based position shown in pageCountLabel as "index / max"; the arrow coroutines step it
	/// and wrap it between 1 and curPageCarMaxcount.
	/// </summary>
	private int		curPageCarIndex;										///< 현재 페이지 표시차량 의 인덱스 번호

																				//-----------------------
    public GameObject[] particlePos;
    public GameObject upgradeBoard;                                       ///< 업그레이드 폼 보드(시작시 비활성)
	public GameObject nameBoard;										///< 차 이름 보드
    public GameObject carBoard;                                           ///< 차량정보 보드
    public GameObject pageBoard;										///< 차량 페이지 아이콘 보드


    public GameObject FreeChargeBtn;


	public UIButton upgradeButton;										///< 튜닝 & 클래스업 & 스킬보기
	public UIButton buyButton;											///< 구입 & 잠금해제 버튼
	public UIButton gameStartButton;										///< 게임시작 버튼
	public UIButton leftArrowButton;										///< 왼쪽으로 이동하는 버튼
	public UIButton m_GotYaButton;												///< 갓챠 시작 버튼

	public UIButton tuneAccelButton;										///< 가속 튜닝 버튼
	public UIButton tuneSpeedButton;										///< 속도 튜닝 버튼
	public UIButton tuneOilButton;										///< 연비 튜닝 버튼

	public UIButton inviteButton;                                           ///< 초대 버튼

    public UISlider[] slider;
    public UISlider[] nextSlider;

    public UISprite[] sprite;
    public UISprite newMark;
    
    public GameObject saleMark;
    
    protected MyCarHouseSaleMark m_SaleMarkController;
    
    
    public TweenAlpha tweenAlpha;
	public GameObject bossMark;

	public GameObject m_SliderLT;
	public GameObject m_SliderRB;

	public UILabel m_lbAveoEventRate; // 아베오 확률

	public float m_TouchStdValue = 1.0f;
	public GameObject carInfoButton;

	private bool m_IsPossibleCarScrolling; ///< 차량 버튼과 화살표가 this 상황에서 활성화될 수 있는지.
	private bool m_IsLockCarScrolling; ///< 여러가지 상황에 의해 this가 true가 되면 left/right 버튼으로 지금 출력되고 있는 차량이 넘어가지 않는다.
	public GrandPrixRateView grandPrixRateView;

	long _tireCount = -1;	// no count shown yet, so that 0 tires are shown too

	public bool isPossibleCarScrolling
	{
		get { return m_IsPossibleCarScrolling; }
		set { m_IsPossibleCarScrolling = value; }
	}
	
	public bool isLockCarScrolling
	{
		get { return m_IsLockCarScrolling; }
		set { m_IsLockCarScrolling = value; }
	}
	
	
	/// <summary>
	/// These floors are subtracted in GenerateGaugeBarRateByAblity before scaling, so a car sitting
	/// at one of these values draws the 0.1 minimum fill.
	/// </summary>
	private static float ms_GuagebarMinAccel = 3.0f;  // 보정식 최저 가속 (CarPerformFactor의 LateAccelAbilityMin 같은 것)
	private static float ms_GuagebarMinOil = 8;  // 보정식 연비 (CarPerformFactor의 OilMileageAbilityMin 같은 것)
	private static float ms_GuagebarMinSpeed = 260;  // 보정식 속도 (CarPerformFactor의 MaxSpeedAbilityMin 같은 것)
	private static float ms_GuagebarMinWeight = 1000.0f;  // 보정식 무게 (CarPerformFactor의 CarWeight 같은 것)
	
	const int MAXSLIDER_VALUE = 4;
	
	/// <summary>
	/// Target fill per gauge, indexed like eGaugeType. Update eases the visible sliders toward
	/// these values, so writing here animates a bar rather than jumping it.
	/// </summary>
	private float[]		nextGaugeBar = new float[MAXSLIDER_VALUE];
	private float[]		tuneGaugeBar = new float[MAXSLIDER_VALUE];

	/// <summary>
	/// Filled when a buy, unlock, tune or gacha request starts, and read by the matching
	/// CompleteServer method after the reply. Clear runs after completion so the next request
	/// starts from empty values.
	/// </summary>
	private ServerSyncTempData	m_ServerSyncTempData = new ServerSyncTempData(); ///< 서버와 데이터 처리시 실제 클라이언트 값을 변경하는 시점에서 사용되는 서버동기화 임시 데이터
	
	//--------

	public ClassUpGuide classUpGuide;

	/// <summary>
	/// Resting positions of the upgrade board, car board and viewport top anchor. OnActive and
	/// _OnTuningButtonClick snap to them before tweening, and OnExitTune tweens back to them.
	/// </summary>
	Vector3 baseUpgradeBoardPos = new Vector3(-1020.0f, 100.0f, 0.0f);
	Vector3 baseCarBoardPos = new Vector3(-70.0f, 26.0f, 0.0f);
	Vector3 baseViewPortTopPos = new Vector3(-640.0f, 230.0f, 0.0f);
	
	public eButtonFunc funcButton = eButtonFunc.Tuning;

	// 구입/잠금해제일때는 어느것을 선택한지를 판단하기 위해 사용한다.
	public eButtonFunc buyCarOrUnLock = eButtonFunc.Unlock;

	protected override void Awake()
	{
		base.Awake();
		
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("LobbyMyCarHouseMainPage : Awake");
	}

	private LocalizePool local = null;
	
	public TuneMax[] tuneMax;
	
	public GameObject[] arrowMent;
	
	/// <summary>
	/// Set by UpgradeCompleteServer; while it is true Update spawns timed fireworks, counted by
	/// showParticleCount and timed by showParticle.
	/// </summary>
	bool doClassUpEffect = false;

	float showParticle = 0;
	int	showParticleCount = 0;
	
	public UIButton eventCarBtn;
	public UIButton tradeCarBtn;
	
    public GameObject m_premiumMent;
    public GameObject m_LeftTouchMent;

    public GameObject m_GotYaObject;				///< 갓챠 상세 페이지 팝업을 참조할 변수
    public GameObject m_NewCarMark;					///< 신차 마크

	public float m_GotYaDirectingNextTime = 0.5f;	///< 갓챠 차량 클래스 변경 표시 간격

	/// <summary>
	/// Tune levels are stored 0-based and shown plus one, so a stored 3 is the cap and
	/// TuneCompleteServer displays it as Max.
	/// </summary>
	public readonly int maxTuneLevel = 3;

	/// <summary>
	/// One-time wiring: finds the parent LobbyMain, hides per-car markers, shows the trade and
	/// event buttons only when their feature switches are on, and creates the popup result
	/// delegates that the popup-opening methods later pass along.
	/// </summary>
	public override void OnInitialize()
	{
		base.OnInitialize();
		
		m_MainMenu = m_Parent as LobbyMain;
		
		// local is kept on the object, so LocalizePool.Init runs only the first time this method
		// runs.
		if (local == null)
		{
			local = GetComponent<LocalizePool>();
			local.Init();
		}
		
		foreach (var tuneMaxItem in tuneMax)
			NGUITools.SetActive(tuneMaxItem.gameObject, false );
		
		NGUITools.SetActive(saleMark, false );
		
		if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TradeCar))
			NGUITools.SetActive(tradeCarBtn.gameObject, true);
		else
			NGUITools.SetActive(tradeCarBtn.gameObject, false);
		
		if (Glocalization.instance.spec.enableSaleShop)
		{
			NGUITools.SetActive(eventCarBtn.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(eventCarBtn.gameObject, false);
		}

		VisibleHelpArrow();

		if (CarInfoManager.instance.isNewCarInDataBase)
			newMark.alpha = 1;
		else
			newMark.alpha = 0;

		if (classUpGuide == null)
			classUpGuide = GetComponentInChildren<ClassUpGuide>();
		classUpGuide.Visible(false);

		m_premiumMent.gameObject.SetActive(false);
		m_LeftTouchMent.gameObject.SetActive(false);

		m_SynergyUI = m_SynergyObj.GetComponentInChildren<SynergyView>();
		// The page starts on the owned tab; OnActive then fills it with cars.
		m_CarTabProcessor.tabType = CarTabProcessManager.TabType.Tab_Have;

		m_EventSalePopupResultHandle = new PopupStd.ResultHandle(OnEventSalePopupResult);
		m_TradeCarPopupResultHandle = new PopupStd.ResultHandle(OnTradeCarPopupResult);
		m_RClassSkillPopupResultHandle = new PopupStd.ResultHandle(OnRClassSkillPopupResult);
		m_CarInfoPopupResultHandle = new PopupStd.ResultHandle(OnCarInfoPopupResult);

		m_SaleMarkController = saleMark.GetComponent<MyCarHouseSaleMark>();
		// Clears leftover game-start state so Update handles touches again.
		isGameStart = false;
	}

	private bool m_IsInitVoice = false;
	/// <summary>
	/// Starts loading only while m_IsInitVoice is false; that flag turns true at the very end of
	/// SetVoiceSound.
	/// </summary>
	private void InitVoice()
	{
		if ( m_IsInitVoice ) return;
		StartCoroutine( SetVoiceSound() );
	}
	
	/// <summary>
	/// Each time the garage opens it clears the gauges, loads voices once, re-enables controls,
	/// hides the invite, buy and gacha buttons that UpdateCarinfoUI may show again, and rebuilds
	/// the owned list around CRSystem.recentCarName.
	/// </summary>
	public override void OnActive()
	{
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Garage");	// 차고 텍스트 표시.

		base.OnActive();

		ViewPortCar.instance.SetVisible(true);

		CRSystem.instance.myCarHouseEnterCount ++;

		_ResetGaugeBarUI();
		
		InitVoice();
		
		EnableControlButtons( true );
		
		NGUITools.SetActive(inviteButton.gameObject, false);
        NGUITools.SetActive(buyButton.gameObject, false);
        NGUITools.SetActive(m_GotYaButton.gameObject, false);
		SetTireCountUI(PlayerDataBase.instance.tireCount); // UI.
		NGUITools.SetActive(leftArrowButton.gameObject, true);
		
		NGUITools.SetActive(pageBoard, true);
		NGUITools.SetActive(nameBoard, true);

		ViewPortCar.instance.Init(ViewPortCar.eUseViewPort.MyCarRoom);

		// The selected owned car is taken from CRSystem.recentCarName, so the garage opens on
		// the car used last.
		_GenerateCurrentHaveCarData();

		CarDynamicData havecardata = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
		// Reinitializes the tab processor and forces the owned tab, so the list is rebuilt even
		// when the owned tab is already current.
		_RebuildCarListAndVisibleHaveCar(havecardata);
		
		isLockCarScrolling = false;

		VisibleHelpArrow();
		
		// Snaps the boards back to rest in case the page was left while the tuning form was slid
		// out.
		upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
		carBoard.transform.localPosition = baseCarBoardPos;
		ViewPortCar.instance.viewPortPos[2].localPosition = baseViewPortTopPos;

		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.MyCarHouse);

		grandPrixRateView.UpdateRateLabel();

		//show synergy.
		if (havecardata.staticData.synergyDriver > -1)
		{
			NGUITools.SetActive(m_SynergyObj, true);
			m_SynergyUI.InitSynergyViewer(havecardata.staticData.synergyDriver);
			
		}
		else NGUITools.SetActive(m_SynergyObj, false);

	}
	
	/// <summary>
	/// Reports the owned-tab selection to the server as the page closes. With nothing picked it
	/// falls back to recentCarName, and it writes the choice back to recentCarName so OnActive
	/// reopens on the same car.
	/// </summary>
	public override void OnDeactive()
	{
		base.OnDeactive();
		
		ViewPortCar.instance.SetVisible(false);
		
		CarDynamicData selectCarData = m_TabSelectedCarData[(int)CarTabProcessManager.TabType.Tab_Have];
		if (selectCarData == null)
		{
			selectCarData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);
		}
		CRSystem.instance.recentCarName = selectCarData.carName;
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( "Send Select Car : " + selectCarData.carName);
		}
		Generic_HTTP.SelectCar(gameObject, HTTP_Recv.instance.WaitForSelectCar, selectCarData.index, selectCarData.carSeq );
	}
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Seeds only the owned tab's selection from recentCarName; the not-owned tab keeps its slot.
	/// </summary>
	private void _GenerateCurrentHaveCarData()
	{
		string selectedCarName = CRSystem.instance.recentCarName;
		CarDynamicData havecarData = CarInfoManager.instance.GetCarDataByName(selectedCarName);
		m_TabSelectedCarData[(int)CarTabProcessManager.TabType.Tab_Have] = havecarData;
	}
	
	/// <summary>
	/// These helpers read or write m_TabSelectedCarData either by the processor's current tab or by
	/// an explicit tab.
	/// </summary>
	private CarDynamicData GetCurrentSelectedCarData()
	{
		return m_TabSelectedCarData[(int)m_CarTabProcessor.tabType];
	}
	
	private CarTabProcessManager.TabType GetCurrentTabType()
	{
		return m_CarTabProcessor.tabType;
	}
	
	private void SetCurrentSelectedCarData( CarDynamicData CarData )
	{
		m_TabSelectedCarData[(int)m_CarTabProcessor.tabType] = CarData;
	}
	
	private void SetSelectedCarData( CarTabProcessManager.TabType type, CarDynamicData CarData )
	{
		m_TabSelectedCarData[(int)type] = CarData;
	}
	
	private CarDynamicData GetSelectedCarData(CarTabProcessManager.TabType TabType)
	{
		return m_TabSelectedCarData[(int)TabType];
	}
	
	#region 차 능력 게이지바 관련 코드 정리
	/// <summary>
	/// Maps a raw stat to a slider fill: subtract the stat's floor, divide by its span (7, 180, 11
	/// or 2000) and never go below 0.1; no upper cap is applied here. Example: speed 350 gives (350
	/// - 260) / 180 = 0.5, while accel 3.2 gives 0.2 / 7, about 0.03, which is raised to 0.1.
	/// </summary>
	public static float GenerateGaugeBarRateByAblity(eGaugeType gaugeType, float Ability)  // 게이지 수치를 게이지바 수치로 변환시켜 리턴한다.
	{
		float OutputValue = 0;
		switch (gaugeType)
		{
			case eGaugeType.Accel:
				Ability -= ms_GuagebarMinAccel;
				
				OutputValue = Mathf.Max(Ability / 7, 0.1f);
				break;

			case eGaugeType.Speed:
				Ability -= ms_GuagebarMinSpeed;
				
				OutputValue = Mathf.Max(Ability / 180, 0.1f);
				break;
			
			case eGaugeType.Oil:
				Ability -= ms_GuagebarMinOil;
				
				OutputValue = Mathf.Max(Ability / 11, 0.1f);
				break;
			
			case eGaugeType.Weight:
				Ability -= ms_GuagebarMinWeight;

				OutputValue = Mathf.Max(Ability / 2000, 0.1f);
				break;
		}
		
		// A gaugeType outside the four cases, such as MaxCount, returns 0.
		return OutputValue;
	}
	#endregion
	
	
	/// <summary>
	/// Zeroes both the visible sliders and their targets, so the next UpdateGaugeBarUITarget
	/// animates up from empty.
	/// </summary>
	public void _ResetGaugeBarUI()
	{
		_ResetCurrentGaugeBarUI();
		_ResetNextGaugeBarUI();
	}
	
	public void _ResetCurrentGaugeBarUI()
	{
		for( int i = 0; i < (int)eGaugeType.MaxCount; ++i )
		{
			slider[i].sliderValue = 0;
			tuneGaugeBar[i] = 0;
		}
	}
	
	public void _ResetNextGaugeBarUI()
	{
		for( int i = 0; i < (int)eGaugeType.MaxCount; ++i )
		{
			nextSlider[i].sliderValue = 0;
			nextGaugeBar[i] = 0;
		}
	}
	
	/// <summary>
	/// Checks only the box whose index equals TypeType and unchecks the rest. Each box's
	/// eventReceiver is read before the isChecked write and assigned back after it.
	/// </summary>
	private void _ChangeTabButtonsUI( CarTabProcessManager.TabType TypeType )
	{
		for( int i = 0; i < m_TabButtons.Length; ++i )
		{
			UICheckbox checkBox = m_TabButtons[i];
			GameObject eventReceiver = checkBox.eventReceiver;
			if( i == (int)TypeType )
			{
				checkBox.isChecked = true;
			}
			else
			{
				checkBox.isChecked = false;
			}
			
			if (Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log( "ChangeTabButtonUI : " + checkBox.name + ", Check : " + checkBox.isChecked);
			}
			checkBox.eventReceiver = eventReceiver; // UICheckbox Bug
		}
	}
	
	/// <summary>
	/// Scrolling needs at least two cars; zero or one car turns arrows and swipes off through
	/// CheckPossibleCarMove.
	/// </summary>
	private void _GeneratePosibleCarMove( int CarCount )
	{
		if( CarCount <= 1 )
		{
			isPossibleCarScrolling = false;	
		}
		else
		{
			isPossibleCarScrolling = true;
		}
	}
	
	/// <summary>
	/// GetCarIndex is 0-based, so the first car in the list shows as 1 / max.
	/// </summary>
	private void InitPageCount(int maxCount, string curCarName)
	{
		curPageCarMaxcount = maxCount;
		curPageCarIndex = ViewPortCar.instance.GetCarIndex(curCarName) + 1;
	}
	
	private void SetPageCount()
	{
		pageCountLabel.text = string.Format("{0} / {1}",curPageCarIndex, curPageCarMaxcount);
	}
	
	/// <summary>
	/// Fills the viewport with one tab's cars and shows its selected car. The while(true) runs once
	/// and lets break exit early: on Tab_Max, when the tab is unchanged and Force is false, or when
	/// the tab is empty, which leaves the viewport cleared and the car UI not redrawn.
	/// </summary>
	private IEnumerator ChagneCurrentTab(CarTabProcessManager.TabType TabType, bool Force)
	{
		while( true )
		{
			if( TabType == CarTabProcessManager.TabType.Tab_Max )
			{
				Debug.LogError("ChagneCurrentTab");
				break;
			}
			
			// Tab boxes are redrawn before the same-tab check, so clicking the active tab still
			// leaves its box checked.
			_ChangeTabButtonsUI( TabType );
			
			if (!Force && m_CarTabProcessor.tabType == TabType)
			{
				break;	
			}
			
			CarTabProcessManager.TabType PrevTabType = m_CarTabProcessor.tabType;
			m_CarTabProcessor.tabType = TabType;
			
			List<CarDynamicData> carInfoList = m_CarTabProcessor.GetCurrentTabTypeCarList() ;
			
			// Scrolling permission follows the new list size before any early exit, so an empty
			// tab also disables arrows.
			_GeneratePosibleCarMove( carInfoList.Count );
			
			ViewPortCar.instance.ClearCarList();
			if ( carInfoList.Count == 0 )
			{
				if (Glocalization.instance.spec.isDebugLog)
				{
					Debug.Log("Tabcar count is zero");
				}
				break;
			}
			
			for (int i = 0; i < carInfoList.Count; ++i)
			{
				CarDynamicData info = carInfoList[i];
				
				ViewPortCar.instance.CreateCar(info);
			}

			// A tab with no remembered car falls back to its first car, and that choice is stored
			// for later visits.
			CarDynamicData curTabSelectedCarData = m_TabSelectedCarData[(int)TabType];
			if( curTabSelectedCarData == null )
			{
				curTabSelectedCarData = carInfoList[0];
				m_TabSelectedCarData[(int)TabType] = curTabSelectedCarData;
			}
			
			// The car's bundle must finish loading before VisibleCar can show the car.
			yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(curTabSelectedCarData.carName));
			
			ViewPortCar.instance.VisibleCar(curTabSelectedCarData.carName, true, true);
			InitPageCount(carInfoList.Count, curTabSelectedCarData.carName);
			UpdateCarinfoUI(curTabSelectedCarData);

			//show synergy.
			if (curTabSelectedCarData.staticData.synergyDriver > -1)
			{
				NGUITools.SetActive(m_SynergyObj, true);
				m_SynergyUI.InitSynergyViewer(curTabSelectedCarData.staticData.synergyDriver);
				
			}
			else NGUITools.SetActive(m_SynergyObj, false);

			break;
		}
	}
	

	// Update is called once per frame
	protected override void Update() 
	{
		// Each frame it refreshes the tire label, eases the gauges, runs the class-up fireworks
		// and turns horizontal swipes into car changes; all of it is skipped once a game start has
		// succeeded.
		base.Update();

		if( isGameStart )
		{
			return; 	// 게임 시작버튼이 눌려서 게임준비중인 경우 터치 버튼 처리를 하지 않는다.
		}
		
		SetTireCountUI( PlayerDataBase.instance.tireCount ); // UI.
		
		for (int i = 0; i < tuneGaugeBar.Length; i++)
		{
			// MoveTowards with Time.deltaTime moves a bar at most 1.0 of fill per second, so 0 to
			// 0.5 takes about half a second. The next-level bar moves only after the current bar
			// has reached its own target.
			slider[i].sliderValue = Mathf.MoveTowards(slider[i].sliderValue, tuneGaugeBar[i], Time.deltaTime);
			if (Mathf.Approximately(slider[i].sliderValue, tuneGaugeBar[i]))
				nextSlider[i].sliderValue = Mathf.MoveTowards(nextSlider[i].sliderValue, nextGaugeBar[i], Time.deltaTime);
		}
		
		if (doClassUpEffect)
		{			
			// One firework spawns every 0.5 s at particlePos[0] to particlePos[3]; after the
			// fourth, about 2 s in, the flag and both counters reset. particlePos needs at least
			// four entries.
			showParticle += Time.deltaTime;

			if (showParticle > 0.5f)
			{
				showParticle = 0f;

				GameObject particleObj = Instantiate(Resources.Load("Prefabs/fireworks_2d")) as GameObject;

				if (showParticleCount < 4)
				{
					particleObj.transform.position = particlePos[showParticleCount].transform.position;

					Vector3 posTemp = particleObj.transform.localPosition;
					// Sets local z to -1 after the world placement.
					posTemp.z = -1f;
					particleObj.transform.localPosition = posTemp;
					showParticleCount++;
				}
			}

			if (showParticleCount >= 4)
			{
				doClassUpEffect = false;
				showParticle = 0;
				showParticleCount = 0;
			}
		}
		
		// Swipes are read only while the left arrow is shown, which _UpgradeFormWithoutUISwitch
		// turns off while the tuning form is open.
		if (NGUITools.GetActive(leftArrowButton.gameObject))
		{
			if (CheckPossibleCarMove() && Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if( CheckPositionInSliderRect(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0) )
					{
						// The frame's horizontal drag is divided by 20 and compared with
						// m_TouchStdValue; with the default 1.0 a drag of more than 20 pixels in
						// one frame counts. Leftward goes to the next car, rightward to the
						// previous. The arrow coroutines lock scrolling at once, so one swipe
						// moves one car.
						Vector2 delta = Input.GetTouch(0).deltaPosition;
						float fDeltaX = delta.x;
						fDeltaX /= 20.0f;
						
						if (fDeltaX < -m_TouchStdValue)
						{
							OnRightArrow();
						}
						else if (m_TouchStdValue < fDeltaX)
						{
							OnLeftArrow();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Loads one EQUIP and one CHOICE clip per carVoice entry, for example clip POLY_VOX_EQUIP from
	/// bundle POLY, keeping each clip at the same index as its carVoice entry. Lobby tab buttons
	/// stay disabled until both loops finish.
	/// </summary>
	IEnumerator SetVoiceSound()
	{
		LobbyTabButtonContents.instance.SetAllButtonState( false );
		// 음성 파일 가져오기
		// 장착용 음성 파일..
		audioEquipClip = new AudioClip[ carVoice.Length  ];
		
		for (int i = 0; i < carVoice.Length; i++)
		{
			StringBuilder s = new StringBuilder();
			s.Append(carVoice[i]);
			s.Append("_VOX_");
			s.Append( eVoice.EQUIP.ToString() );
			yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carVoice[i].ToString()));
			audioEquipClip[i] = AssetBundleManager.instance.GetResourceAudioClip(carVoice[i].ToString(), s.ToString());
		}
		
		// 선택용 음성파일..
		audioChoiceClip = new AudioClip[ carVoice.Length ];
		
		for (int i = 0; i < carVoice.Length; i++)
		{
			StringBuilder s = new StringBuilder();
			s.Append(carVoice[i]);
			s.Append("_VOX_");
			s.Append( eVoice.CHOICE.ToString() );
			
			yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carVoice[i].ToString()));
			audioChoiceClip[i] = AssetBundleManager.instance.GetResourceAudioClip(carVoice[i].ToString(), s.ToString());
		}
		
		m_IsInitVoice = true;
		LobbyTabButtonContents.instance.SetAllButtonState( true );
	}
	
	/// <summary>
	/// Matches the exact, case-sensitive car name to a voice slot; any other name plays nothing.
	/// The clip arrays must already be filled by SetVoiceSound.
	/// </summary>
	public void PlayChoiceVoice(CarDynamicData carInfo)
	{
		switch(carInfo.carName)
		{
			case "Amber" : AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.AMBER],Vector3.zero);
				  break;
				  
			case "Roy" : AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.ROI],Vector3.zero);
				  break;
				  
			case "Poli" : AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.POLY],Vector3.zero);
				  break;
				  
			case "helly" : AudioSource.PlayClipAtPoint(audioChoiceClip[(int)eVoiceType.HELLY],Vector3.zero);
				  break;
		}
	}
	
	/// <summary>
	/// Same name-to-slot mapping as PlayChoiceVoice, playing the equip clips instead.
	/// </summary>
	public void PlayEquipVoice(CarDynamicData carInfo)
	{
		switch(carInfo.carName)
		{
			case "Amber" : AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.AMBER],Vector3.zero);
				  break;
				  
			case "Roy" : AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.ROI],Vector3.zero);
				  break;
				  
			case "Poli" : AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.POLY],Vector3.zero);
				  break;
				  
			case "helly" : AudioSource.PlayClipAtPoint(audioEquipClip[(int)eVoiceType.HELLY],Vector3.zero);
				  break;
		}
	}
	
	/// <summary>
	/// Hides the help arrows only once the lobby tutorial state is Complete; before that their
	/// visibility is left as it is.
	/// </summary>
	private void VisibleHelpArrow()
	{
		// 로비튜토리얼이 종료되면 플래그가 trun됨.
		if (CRSystem.instance.isFirstArrow == (int)CRSystem.eLobbyGageTutorialState.Complete)
		{
			foreach( var item in arrowMent )
				NGUITools.SetActive( item, false );
		}
	}
	
	private void _VisibleMissionCommentUI( bool Flag )
	{
		local.SetLabelActive( "Mission_Label", Flag );
	}

	/// <summary>
	/// Shows the boss mark when the car links to a boss, then chooses the mission line. Robot cars
	/// show RobocarMessage with their localized name until the mission is complete. Other cars show
	/// nothing when owned or not mission cars; otherwise, unless complete, the mission text shows,
	/// and boss missions (types strictly between StartBossMission and EndBossMission) are formatted
	/// with the boss unlock point.
	/// </summary>
	private void UpdateMissionCommentUI( CarDynamicData info )
	{

		if (info.staticData.BossConnectIndex > -1)
		{
			NGUITools.SetActive(bossMark,true);
		}
		else
		{
			NGUITools.SetActive(bossMark,false);
		}

		if( info.isRobot )
		{
			if( !info.IsComplateMission )
			{
				_VisibleMissionCommentUI( true );
				
				string carName = "CarName_" + info.carName;
				string localizeCarName = Localization.instance.Get( carName );
				
				UILabel cmdLabel = local.GetLabel( "Mission_Label" );
				if( cmdLabel != null )
				{
					string comment = Localization.instance.Get( "RobocarMessage" );
					comment = string.Format( comment, localizeCarName );
					
					cmdLabel.text = comment;
				}
			}
			else
			{
				_VisibleMissionCommentUI( false );
			}
		}
		else
		{	
			//미션차량 보유시 미션명 미표시
			if( info.isHaveCar || info.isMission == false )
			{
				_VisibleMissionCommentUI( false );
				return;
			}
			
			//미션차량 완료상태일시 미션명 미표시
			if( info != null && info.IsComplateMission )
			{
				_VisibleMissionCommentUI( false );
			}
			else
			{
				_VisibleMissionCommentUI( true );
				
				UILabel cmdLabel = local.GetLabel( "Mission_Label" );
				if ( info.missionType > CRSystem.eMission.StartBossMission && info.missionType < CRSystem.eMission.EndBossMission )
				{
					cmdLabel.text = string.Format(Localization.instance.Get(info.missionType.ToString()), BossDataBase.instance.GetBossUnlockPoint(info.staticData.BossConnectIndex));
				}
				else
				{
					cmdLabel.text = Localization.instance.Get(info.missionType.ToString());
				}
			}
		}
	}
	
	private void CarListRecvFailServer()
	{
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("[CarListRecvFailServer]");
		
		Loading.ReleaseObject();
	}
	
	//=======================================================================

	private void SetTireCountUI(long tireCount)
	{
		// Writes the label only when the count changes, which keeps the per-frame call from Update
		// cheap.
		if (_tireCount != tireCount)
		{
			UILabel countLabel = local.GetLabel("TireCount_Label");
			if (countLabel != null)
			{
				countLabel.text = tireCount.ToString();
			}

			_tireCount = tireCount;
		}
	}
	


	//*** class upgrade info-----------------------------------

	private int _GetNextClassUpgradeCost( CarDynamicData info )
	{
		// The base price comes from the cost table for the next class; an active class-up event
		// with an entry for that class replaces it. Example: base 5000 with an event entry of 3000
		// gives 3000; with no entry the price stays 5000.
		CarData.UpgradeCostDB upgradeCostDB = CarData.CarDataBase.instance.upgradeCostDB;
		
		CRSystem.eCarClassType curNextClassType = info.GetUserNextLevelClassType();
		int cost = upgradeCostDB.GetUpgradeCost(curNextClassType);

		if ( EventDataBase.instance.carClassUpDataBase.isEventActive )
		{
			EventCarClassUpData rt = EventDataBase.instance.carClassUpDataBase.GetData(curNextClassType);
			if (rt != null )
			{
				cost = rt.cost;
			}
		}
		return cost;
	}
	
	/// <summary>
	/// Picks the main button's role for an owned car. R class shows SetSkill and opens the skill
	/// popup. Fully tuned at top class shows TuningComplete. Fully tuned below top class shows the
	/// class-up price, trophy icon and guide. Anything else shows Tuning. OnUpgrade later reads
	/// funcButton.
	/// </summary>
	private void UpdateCarUpgradeNotifyUI( CarDynamicData info )
	{
		if( info == null )
		{
			return;
		}
		
		classUpGuide.Visible(false);

		if (info.userCarClassType == CRSystem.eCarClassType.R)
		{
			upgradeButton.isEnabled = true;
			sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
			
			UILabel cost = local.GetLabel("ClassUpgradeCount_Label");
			cost.alpha = 0;
			
			local.SetLocalize("Upgrade_Label", "SetSkill");
			funcButton = eButtonFunc.Skill;
			
			tweenAlpha.enabled = false;
			
		}
		else if(info.IsMaxTuneup())
		{
			if( info.IsMaxClassType() )
			{
				tweenAlpha.alpha = 0;
				upgradeButton.isEnabled = true;
				sprite[(int)eSprite.ClassUpThrophy].alpha = 0;

				UILabel cost = local.GetLabel("ClassUpgradeCount_Label");
				cost.alpha = 0;
				
				local.SetLocalize("Upgrade_Label", "TuningComplete");
				
				tweenAlpha.enabled = false;
				
				funcButton = eButtonFunc.Tuning;
			}
			else
			{				
				tweenAlpha.enabled = true;
				upgradeButton.isEnabled = true;
				sprite[(int)eSprite.ClassUpThrophy].alpha = 1;
				
				
				UILabel cost = local.GetLabel("ClassUpgradeCount_Label");
				cost.alpha = 1;
				int costTemp = _GetNextClassUpgradeCost(info);
				
				cost.text = costTemp.ToString();
				if (Glocalization.instance.spec.isDebugLog)
				{
					Debug.Log("Cost : " + costTemp + "ClassType : " + info.userCarClassType);
				}
				
				// The guide call below receives the class value minus 1, the step this code uses
				// to mean one class up.
				local.SetLocalize("Upgrade_Label", "UpgradeTitle");
				
				
				//클래스업 안내 표시
				classUpGuide.Visible(true, info.carName, (CRSystem.eCarClassType)((int)info.userCarClassType - 1), info.carIconAtlasName);
				
				funcButton = eButtonFunc.CarClassUp;
			}
		}
		else
		{	
			tweenAlpha.enabled = true;
			upgradeButton.isEnabled = true;
			
			local.SetColor("Upgrade_Label", new Color(1,1,1,1));
			sprite[(int)eSprite.ClassUpThrophy].alpha = 0;
			
			local.SetLocalize("Upgrade_Label", "Tuning");
			
			UILabel cost = local.GetLabel("ClassUpgradeCount_Label");
			cost.alpha = 0;
			
			funcButton = eButtonFunc.Tuning;
		}
	}

	/// <summary>
	/// Turns input for the event, trade and tab buttons on or off through their colliders, leaving
	/// their visuals unchanged.
	/// </summary>
	private void SetEnableTabButtonUI(bool bEnable)
	{
		eventCarBtn.collider.enabled = bEnable;
		tradeCarBtn.collider.enabled = bEnable;
		
		for(int i = 0; i < m_TabButtons.Length; ++i)
		{
			m_TabButtons[i].collider.enabled = bEnable;
		}
	}

	/// <summary>
	/// True from a successful game-start reply until a failure clears it; Update returns early
	/// while it is set.
	/// </summary>
	private bool isGameStart = false;
	/// <summary>
	/// Saves the owned-tab car as the recent car, then needs at least one tire. With hurdle mode
	/// on, a DriveModeInfo popup is parented under the Popup-tagged object and its three delegates
	/// set the play level; otherwise normal drive starts at once. With no tires a YesNo popup names
	/// BuyTireOk as its confirm handler.
	/// </summary>
	public void OnGameStart()
	{
		CarDynamicData info = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
		
		CRSystem.instance.recentCarName = info.carName;
		
		if( PlayerDataBase.instance.tireCount > 0 )
		{
			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.HurdleMode))
			{
				GameObject driveModeInfoPrefab = Instantiate(Resources.Load("UI/Prefabs/DriveModeInfo")) as GameObject;
				if( driveModeInfoPrefab == null )
				{
					if (Glocalization.instance.spec.isDebugLog)	Debug.Log( "UI/Prefabs/DriveModeInfo is Not Exist" );
					Debug.Break();
				}
				
				DriveModeInfo driveInfo = driveModeInfoPrefab.GetComponent<DriveModeInfo>();
				driveInfo.m_delDriveMode += GameStart_DriveMode;
				driveInfo.m_delTimeAttackMode += GameStart_TimeAttackMode;
				driveInfo.m_delBossMode += GameStart_BossMode;
				
				GameObject popupObj = GameObject.FindGameObjectWithTag( "Popup" );
				if( popupObj != null )
				{
					driveModeInfoPrefab.transform.parent = popupObj.transform;
					driveModeInfoPrefab.transform.localPosition = new Vector3(0, 0, -150);
					driveModeInfoPrefab.transform.localRotation = Quaternion.identity;
					driveModeInfoPrefab.transform.localScale = Vector3.one;
				}
			}
			else
			{
				GameStart_DriveMode();
			}
		}
		else
		{
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTireOk", string.Empty, "ShortTire");
		}
	}
	
	private void GameStart_DriveMode()
	{
		CRSystem.instance.playLevel = CRSystem.ePlayLevel.Normal;
		
		RquestGameStart();
	}
	
	private void GameStart_BossMode()
	{
		CRSystem.instance.playLevel = CRSystem.ePlayLevel.Boss;
		
		RquestGameStart();
	}
	
	private void GameStart_TimeAttackMode()
	{
		CRSystem.instance.playLevel = CRSystem.ePlayLevel.TimeAttack;
		
		RquestGameStart();
	}
	
	private void RquestGameStart()
	{
		CarDynamicData info = GetSelectedCarData(CarTabProcessManager.TabType.Tab_Have);
		StartCoroutine( RequestGameStart(info.index, info.carSeq) );
	}
	
	/// <summary>
	/// Sends mode 1 only for Boss; Normal and TimeAttack both send 0. Success hands the reply to
	/// GameStartCompleteServer, and failure clears isGameStart and shows the server error code.
	/// </summary>
	private IEnumerator RequestGameStart(int carIndex, long carSeq)
	{
		int gameMode = 0;
		
		// 일단 노멀과 보스만 고려.. 필요하면 나머지도 확장.
		if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Boss)
		{
			gameMode = 1;
		}
		
		
		NetQuery.GameStart gameStart = new NetQuery.GameStart();
		gameStart.Build( carSeq, carIndex, gameMode );
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		
		Loading.Create( "RequestGameStart" );
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync(gameStart, dispatcherResult) );
		Loading.ReleaseObject();
		
		if( dispatcherResult.isSuccess == true )
		{
			NetRecive.GameStart recivePacket = dispatcherResult.GetReciveData<NetRecive.GameStart>();
			GameStartCompleteServer( recivePacket );
		}
		else
		{
			isGameStart = false;	// 게임의 시작해제.
			
			// 오류 처리.
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, dispatcherResult.errorCode );
		}
	}
	
	/// <summary>
	/// Applies the reply to the owned car, refreshes tires, plays the number effect on the start
	/// button, stores member number and session key, blocks Update input, and hands over to
	/// ViewPortCar.OnStart.
	/// </summary>
	private void GameStartCompleteServer(NetRecive.GameStart gameStart)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[ViewPortCar::GameStartCompleteServer]");
		}
		
		Loading.ReleaseObject();
		
		CarDynamicData carData = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );	// 무슨 차량을 선택하든 보유중인 차량이 선택되기 때문에.
		CRSystem.instance.UpdateServerData(gameStart, carData);
		
		SetTireCountUI(PlayerDataBase.instance.tireCount);	// 타이어 수 갱신.
		
		GameObject gameStartEft = (GameObject)Resources.Load("UI/Prefabs/EffectNumber");
		GameObject effCounter =  Instantiate(gameStartEft) as GameObject;
		GOStatic.SetParent(effCounter, gameStartButton.gameObject);
		
		Player.instance.memberNo = gameStart.memberNo;
		Player.instance.sessionKey = gameStart.sessionKey;
		
		isGameStart = true;
		
		ViewPortCar.instance.OnStart(this);	// 게임 시작함수 콜
		
		// 예약되어있던 맵 파일 로딩 시작.
		MapDataBase.MapType mapType = (MapDataBase.MapType)CRSystem.instance.playLevel;
		// The map type is playLevel cast directly, so MapDataBase.MapType and CRSystem.ePlayLevel
		// must keep the same numbering.
		StartCoroutine( AssetBundleManager.instance.ReserveLoadResourceToGame( mapType ) );
	}
	
	public void GameStartFailServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("[ViewPortCar::GameStartFailServer]");
		}
		
		Loading.ReleaseObject();
		
		isGameStart = false;	// 게임의 시작해제.
	}
	
	#region Upgrade form control
	/// <summary>
	/// Routes the main button by funcButton as set in UpdateCarUpgradeNotifyUI. The skill popup
	/// locks scrolling until OnRClassSkillPopupResult unlocks it.
	/// </summary>
	private void OnUpgrade()
	{
		if( funcButton == eButtonFunc.Tuning )
		{
			_OnTuningButtonClick();
		}
		else if( funcButton == eButtonFunc.CarClassUp )
		{
			_OnCarClassUpgradeButtonClick();
		}
		else if (funcButton == eButtonFunc.Skill)
		{
			isLockCarScrolling = true;
			
			CarDynamicData info = GetCurrentSelectedCarData();
			XClassPop.Create(info, m_RClassSkillPopupResultHandle);
		}
	}
	protected PopupStd.ResultHandle m_RClassSkillPopupResultHandle;
	private void OnRClassSkillPopupResult(PopupResult Result)
	{
		isLockCarScrolling = false;
	}
	protected PopupStd.ResultHandle m_CarInfoPopupResultHandle;
	private void OnCarInfoPopupResult(PopupResult Result)
	{
		isLockCarScrolling = false;
	}
	
	private void OnFinishMoveUpgradeForm()
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("OnFinishMoveUpgradeForm");
		}
	}
	
	
	/// <summary>
	/// Locks scrolling while the car detail popup is open; OnCarInfoPopupResult releases it.
	/// </summary>
	private void OnCarInfoBtn()
	{
		CarDynamicData pickcar = CarInfoManager.instance.GetCarDataByName(m_TabSelectedCarData[(int)GetCurrentTabType()].carName);
		
		m_IsLockCarScrolling = true;
		CarInfoDescPop.Create(pickcar, m_CarInfoPopupResultHandle);

	}
	
	/// <summary>
	/// Shows or hides the browsing controls around the tuning form: tabs, page and name boards,
	/// left arrow and action buttons. Showing redraws the mission line; hiding also hides the
	/// class-up guide and mission text.
	/// </summary>
	private void _UpgradeFormWithoutUISwitch(bool Flag)
	{
		SetEnableTabButtonUI(Flag);
		NGUITools.SetActive(pageBoard, Flag);
		NGUITools.SetActive(nameBoard, Flag);
		NGUITools.SetActive(leftArrowButton.gameObject, Flag);
		EnableControlButtons(Flag);
		if (Flag)
		{
			UpdateMissionCommentUI( GetCurrentSelectedCarData() );
		}
		else
		{
			classUpGuide.Visible(false);
			_VisibleMissionCommentUI(false);
		}
	}
	
	/// <summary>
	/// Opens the tuning form: browsing controls off, values filled, then three 0.5 s eased tweens
	/// from rest, upgrade board x from -1020 to -245, car board x from -70 to 240, viewport top x
	/// from -640 to -40.
	/// </summary>
	private void _OnTuningButtonClick()
	{
		_UpgradeFormWithoutUISwitch( false );
		NGUITools.SetActive(upgradeBoard, true);
		CarDynamicData curSelect = GetCurrentSelectedCarData();
		UpdateUpgradeFormUI(curSelect);
		
		upgradeBoard.transform.localPosition = baseUpgradeBoardPos;
		TweenPosition pos1 = TweenPosition.Begin(upgradeBoard, 0.5f, new Vector3(-245, 100, 0));
		pos1.method = UITweener.Method.EaseInOut;
		pos1.eventReceiver = gameObject;
		pos1.callWhenFinished = "OnFinishMoveUpgradeForm";
		
		carBoard.transform.localPosition = baseCarBoardPos;
		TweenPosition pos2 = TweenPosition.Begin(carBoard, 0.5f, new Vector3(240, 26, 0));
		pos2.method = UITweener.Method.EaseInOut;
		
		GameObject viewPortGo = ViewPortCar.instance.viewPortPos[2].gameObject;
		TweenPosition pos3 = TweenPosition.Begin(viewPortGo, 0.5f, new Vector3(-40, 230, 0));
		pos3.method = UITweener.Method.EaseInOut;

	}
	
	/// <summary>
	/// Runs only on the owned tab and below top class. With enough gold it opens a confirm routed
	/// to OnUpgradeClassOk and records the price; otherwise it offers BuyGold. Example: a price of
	/// 3000 with 2500 gold leads to the BuyGold prompt.
	/// </summary>
	private void _OnCarClassUpgradeButtonClick()
	{
		if( GetCurrentTabType() != CarTabProcessManager.TabType.Tab_Have )
		{
			Debug.LogWarning("Fail : call error");
			return;
		}
		
		CarDynamicData info = GetCurrentSelectedCarData();
		if( info.IsMaxClassType() == true )
		{
			Debug.LogWarning("Fail : class already Max");
			return;
		}
		
		int cost = _GetNextClassUpgradeCost(info);
		
		if (PlayerDataBase.instance.goldAmount >= cost )
		{
			CRSystem.eCarClassType curNextClassType = info.GetUserNextLevelClassType();
			
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "OnUpgradeClassOk", string.Empty, "GoldUnlock", cost, curNextClassType.ToString());
			
			m_ServerSyncTempData.paymentGold = cost;
		}
		else
		{
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty");
		}
		
	}
	
	/// <summary>
	/// Reverses the three tweens of _OnTuningButtonClick; only the viewport tween reports back,
	/// calling OnLeaveFinishMoveUpgradeForm when it ends.
	/// </summary>
	private void OnExitTune()
	{
		TweenPosition pos1 = TweenPosition.Begin(upgradeBoard, 0.5f, baseUpgradeBoardPos);
		pos1.method = UITweener.Method.EaseInOut;
		
		TweenPosition pos2 = TweenPosition.Begin(carBoard, 0.5f, baseCarBoardPos);
		pos2.method = UITweener.Method.EaseInOut;
		
		GameObject viewPortGo = ViewPortCar.instance.viewPortPos[2].gameObject;
		TweenPosition pos3 = TweenPosition.Begin(viewPortGo, 0.5f, baseViewPortTopPos);
		pos3.method = UITweener.Method.EaseInOut;
		pos3.eventReceiver = gameObject;
		pos3.callWhenFinished = "OnLeaveFinishMoveUpgradeForm";
	}
	
	/// <summary>
	/// After the form has slid away, clears the next-level bars, restores the browsing controls and
	/// redraws the selected car.
	/// </summary>
	private void OnLeaveFinishMoveUpgradeForm()
	{
		_ResetNextGaugeBarUI();
		
		_UpgradeFormWithoutUISwitch( true );
		
		CarDynamicData info = GetCurrentSelectedCarData();
		UpdateCarinfoUI(info);
	}
	
	private void BuyTireOk()
	{
		ShopTire.Create(gameObject);
	}
	
	/// <summary>
	/// Confirm handler named by _OnCarClassUpgradeButtonClick; sends the class-up for the current
	/// selection.
	/// </summary>
	private void OnUpgradeClassOk()
	{
		CarDynamicData curSelect = GetCurrentSelectedCarData();
		
		StartCoroutine( _NetSyncClassUp( curSelect ) );
	}
	
	/// <summary>
	/// A network failure shows nothing here; a server-side failure shows its error code; success
	/// goes to UpgradeCompleteServer.
	/// </summary>
	protected IEnumerator _NetSyncClassUp( CarDynamicData curCarData )
	{
		Loading.Create( "_NetSyncClassUp" );
		
		NetQuery.CarUpgrade carUpgradeQuery = new NetQuery.CarUpgrade();
		carUpgradeQuery.Build( curCarData.carSeq );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( carUpgradeQuery, netResult ) );
		Loading.ReleaseObject();
		
		if( netResult.isNetError == false )						//< 통신을 정상적을 수행한 경우.
		{
			if( netResult.isSuccess == false )					//< 서버에서 오류가 발생한 경우.
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode );
			}
			else
			{
				UpgradeCompleteServer( netResult, curCarData );
			}
		}
	}
	
	/// <summary>
	/// Applies the reply, rebuilds the car model for its new class, refreshes gold and car UI, and
	/// starts the fireworks.
	/// </summary>
	private void UpgradeCompleteServer(NetDispatcherResult netResult, CarDynamicData curCarData)
	{
		NetRecive.CarUpgrade pakcet = netResult.GetReciveData<NetRecive.CarUpgrade>();
		
		CarInfoManager.UpdateServerData( pakcet, curCarData );
		
		PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "UpgradeComplete", curCarData.userCarClassType.ToString() );
		
		ViewPortcarSub.CarObject carObj = ViewPortCar.instance.GetCar( curCarData.carName );
		carObj.RebuildModel();
		
		// Gold spent is taken before SetUserMoney overwrites the balance: 10000 held and 7000
		// remaining logs 3000. Moving SetUserMoney above this line would log 0.
		long payGold = PlayerDataBase.instance.goldAmount - pakcet.remainGoldAmt;
		
		Generic_HTTP_Log.UpgradeCar( curCarData.index, curCarData.userCarClassType.ToString(), payGold, pakcet.remainGoldAmt );
		
		SetUserMoney( pakcet.remainGoldAmt );
		UpdateCarinfoUI(curCarData);
		
		CompleteBuyMent.Create( new Vector3(0, 0, -10), new Color(0,0,0,0.5f), "ClassUpgradeComplete"  );
		
		doClassUpEffect = true;
	}

	private void UnlockBuyOk()
	{
		StartCoroutine( RequestUnlockBuyCar() );
	}
	/// <summary>
	/// responseResult is taken before DestroyInstance releases the command. Success goes to
	/// UnlockBuyCompleteServer, failure to an error popup.
	/// </summary>
	private IEnumerator RequestUnlockBuyCar()
	{
		Loading.Create( "RequestUnlockBuyCar" );
		
		ODUnlockBuyCarCommand unlockBuyCmd = OANetCommand.MakeInstance<ODUnlockBuyCarCommand>();
		unlockBuyCmd.Init( m_ServerSyncTempData.sendCarInfo.index );
		
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( unlockBuyCmd ) );
		
		ResponseResult responseResult = unlockBuyCmd.responseResult;
		unlockBuyCmd.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( responseResult.isSuccess == true )
		{
			UnlockBuyCompleteServer();
		}
		else
		{
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, responseResult.errorCode );
		}
	}
	
	private void UnlockBuyCompleteServer()		///< 서버 통신 성공시 호출될 함수, 돌아온 값에 따라 탭 재구성하고 갱신
	{
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("[MycarHouseMain::UnlockBuyCompleteServer]");
		
		Loading.ReleaseObject();
		
		// The reply is read from HTTP_Recv's store by name. The unlocked car becomes the owned-tab
		// selection through _RebuildCarListAndVisibleHaveCar before the temp data is cleared.
		HTTP_UnlockBuy response = (HTTP_UnlockBuy)HTTP_Recv.instance.GetRecvData("HTTP_UnlockBuy");
		
		CarInfoManager.UpdateServerData( response, m_ServerSyncTempData.sendCarInfo );

		_RebuildCarListAndVisibleHaveCar( m_ServerSyncTempData.sendCarInfo );
		
		SetUserTrophy( response.remainTrophyCnt );
		
		Generic_HTTP_Log.UnlockBuyCar( (int)m_ServerSyncTempData.sendCarInfo.missionType,
		                               m_ServerSyncTempData.sendCarInfo.index,
		                               m_ServerSyncTempData.paymentTrophy,
		                               response.remainTrophyCnt );
		
		m_ServerSyncTempData.Clear();
		
		CompleteBuyMent.Create( new Vector3(0, 0, -10), new Color(0,0,0,0.5f), "BuyComplete" );
	}
	
	/// <summary>
	/// Closes the gold screen and opens the trophy shop; the TrophyEmpty popups name this method as
	/// their confirm handler.
	/// </summary>
	public void BuyTrophy()
	{
		GoldMain.ReleaseObject();
		ShopTrophy.Create( HTTP.instance.accountSeq );
	}
	
	private void BuyCarOk()
	{
		StartCoroutine( ReqeustBuyCar() );
	}

	/// <summary>
	/// Same request flow as RequestUnlockBuyCar, using ODBuyCarCommand and finishing in
	/// BuyCarCompleteServer.
	/// </summary>
	private IEnumerator ReqeustBuyCar()
	{
		Loading.Create( "ReqeustBuyCar" );

		ODBuyCarCommand buyCarCmd = OANetCommand.MakeInstance<ODBuyCarCommand>();
		buyCarCmd.Init( m_ServerSyncTempData.sendCarInfo.index );

		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( buyCarCmd ) );

		ResponseResult responseResult = buyCarCmd.responseResult;
		buyCarCmd.DestroyInstance();

		Loading.ReleaseObject();
		
		if( responseResult.isSuccess == true )
		{
			BuyCarCompleteServer();
		}
		else
		{
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, responseResult.errorCode );
		}
	}
	
	private void BuyCarCompleteServer()		///< 서버 통신 성공시 호출될 함수, 돌아온 값에 따라 탭 재구성하고 갱신
	{
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("[MyCarHouseMain::BuyCarCompleteServer]");
		
		Loading.ReleaseObject();

		HTTP_BuyCar response = (HTTP_BuyCar)HTTP_Recv.instance.GetRecvData("HTTP_BuyCar");

		CarInfoManager.UpdateServerData( response, m_ServerSyncTempData.sendCarInfo );

		_RebuildCarListAndVisibleHaveCar( m_ServerSyncTempData.sendCarInfo );
         
		SetUserMoney( response.remainGoldAmt );
		
		// Logs the gold paid from the temp data and the balance already set by SetUserMoney.
		Generic_HTTP_Log.BuyCar( m_ServerSyncTempData.sendCarInfo.index, m_ServerSyncTempData.paymentGold, PlayerDataBase.instance.goldAmount );
		
		m_ServerSyncTempData.Clear();
		
		CompleteBuyMent.Create( new Vector3(0, 0, -10), new Color(0,0,0,0.5f), "BuyComplete" );
    }
	
	/// <summary>
	/// Starts a buy or unlock for the selected car by buyCarOrUnLock. Unlock compares trophies with
	/// the possibly event-reduced trophy price and confirms through UnlockBuyOk; BuyCar compares
	/// gold with costGold and confirms through BuyCarOk. Short funds offer BuyTrophy or BuyGold.
	/// The car is stored before either check so the confirm handler finds it.
	/// </summary>
	private void OnBuyOrUnLock()
	{
		m_ServerSyncTempData.Clear();
		CarDynamicData info = GetCurrentSelectedCarData();
		m_ServerSyncTempData.sendCarInfo = info;
		
		if( buyCarOrUnLock == eButtonFunc.Unlock )
		{
			int trophyCost = _GetPremiumCarBuyTrophyCost( info );
			m_ServerSyncTempData.paymentTrophy = trophyCost;
			
			if( PlayerDataBase.instance.trophyCount >= trophyCost )
			{
				StringBuilder carNameKey = new StringBuilder();
				carNameKey.Append("CarName_");
				carNameKey.Append(info.carName.ToString());
				string localizeCarName = Localization.instance.Get(carNameKey.ToString());
				
				PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "UnlockBuyOk", string.Empty, "BuyCarMent", localizeCarName);
			}
			else
			{
				PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyTrophy", string.Empty, "TrophyEmpty");
			}
			return;
		}
		
		if( buyCarOrUnLock == eButtonFunc.BuyCar )
		{
			if( PlayerDataBase.instance.goldAmount >= info.costGold )
			{
				m_ServerSyncTempData.paymentGold = info.costGold;
				
				StringBuilder carNameKey = new StringBuilder();
				carNameKey.Append("CarName_");
				carNameKey.Append(info.carName.ToString());
				string localizeCarName = Localization.instance.Get(carNameKey.ToString());
				
				PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "BuyCarOk", string.Empty, "BuyCarMent", localizeCarName);
			}
			else
			{
				PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty");
			}
			return;
		}
	}
	
	/// <summary>
	/// Applies an HTTP_UnlockClass reply to the stored car, sets gold, and rebuilds the owned list
	/// on that car.
	/// </summary>
	private void UnlockCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("[MyCarHouseMain::UnlockCompleteServer]");
		
		Loading.ReleaseObject();
		
		HTTP_UnlockClass response = (HTTP_UnlockClass)HTTP_Recv.instance.GetRecvData("HTTP_UnlockClass");
		
		CarInfoManager.UpdateServerData( response, m_ServerSyncTempData.sendCarInfo );
		
		SetUserMoney( response.remainGoldAmt );
		
		_RebuildCarListAndVisibleHaveCar( m_ServerSyncTempData.sendCarInfo );
		
		m_ServerSyncTempData.Clear();
	}
	
	/// <summary>
	/// These only set the local player values, taken from the remaining amounts in server replies.
	/// </summary>
	public void SetUserTrophy(long value)
	{
		PlayerDataBase.instance.trophyCount = value;
	}
	
	public void SetUserMoney(long value)
	{
		PlayerDataBase.instance.goldAmount = value;
	}
	
	/// <summary>
	/// Applies the tune reply, then advances the tuned stat locally, clamped to maxTuneLevel, and
	/// builds TuneComplete as (stat name, old shown level, new shown level or Max). Example:
	/// accelLevel 1 shows 2 then 3 and stores 2; accelLevel 2 stores 3 and shows Max. The log gets
	/// 1-based levels, and the form closes once every stat is maxed.
	/// </summary>
	private void TuneCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("[MyCarHouseMain::TuneCompleteServer]");
				
		Loading.ReleaseObject();
		
		CarDynamicData info = m_ServerSyncTempData.sendCarInfo;
		
		HTTP_TuneCar response = (HTTP_TuneCar)HTTP_Recv.instance.GetRecvData("HTTP_TuneCar");
		CarInfoManager.UpdateServerData(response, info);
		
		SetUserMoney( response.remainGoldAmt );

		string tuneType;
		
		
		string strComplete = Localization.instance.Get("TuneComplete");
		switch (m_ServerSyncTempData.sendTuneType)
		{
			case CRSystem.eTurningType.Accel :
				tuneType = Localization.instance.Get("Acceleration");
				int acceltemp = Mathf.Clamp(info.accelLevel + 1, 0, maxTuneLevel);
				string acceltempstr = string.Empty;
				if (acceltemp == maxTuneLevel)
				{
					acceltempstr = "Max";
				}
				else
				{
					acceltempstr = (acceltemp + 1).ToString();
				}
				
				strComplete = string.Format( strComplete, tuneType, (info.accelLevel + 1).ToString(), acceltempstr );
				info.accelLevel = acceltemp;
				
				break;
				
			case CRSystem.eTurningType.Speed :
				tuneType = Localization.instance.Get("MaxSpeed");
				int speedtemp = Mathf.Clamp(info.speedLevel + 1, 0, maxTuneLevel);
				string speedtempstr = string.Empty;
				if (speedtemp == maxTuneLevel)
				{
					speedtempstr = "Max";
				}
				else
				{
					speedtempstr = (speedtemp + 1).ToString();
					acceltempstr = speedtempstr;
				}
				// The speed case passes acceltempstr as its format argument, and it is set equal
				// to speedtempstr here.
				acceltempstr = speedtempstr;
				
				strComplete = string.Format( strComplete, tuneType, (info.speedLevel + 1).ToString(), acceltempstr );
				info.speedLevel = speedtemp;
				
				break;
				
			case CRSystem.eTurningType.Oil :
				tuneType = Localization.instance.Get("Mileage");
				int oiltemp = Mathf.Clamp(info.oilLevel + 1, 0, maxTuneLevel);
				string oiltempstr = string.Empty;
				if (oiltemp == maxTuneLevel)
				{
					oiltempstr = "Max";
				}
				else
				{
					oiltempstr = (oiltemp + 1).ToString();
				}
				
				strComplete = string.Format( strComplete, tuneType, (info.oilLevel + 1).ToString(), oiltempstr );
				info.oilLevel = oiltemp;
				
				break;
		}
		
		CompleteBuyMent.Create( new Vector3(0, 0, -10), new Color(0,0,0,0.5f), strComplete );
		
		UpdateUpgradeFormUI(m_ServerSyncTempData.sendCarInfo);
		
		Generic_HTTP_Log.TuneCar( info.index, info.accelLevel + 1, info.speedLevel + 1, info.oilLevel + 1,
		                          m_ServerSyncTempData.paymentGold, response.remainGoldAmt, 
		                          info.userCarClassType.ToString(), ((int)m_ServerSyncTempData.sendTuneType)+1 );
		
		if ( info.IsMaxTuneup() )
			OnExitTune();
		
		m_ServerSyncTempData.Clear();
	}

	/// <summary>
	/// Fills the tuning form for one car. Each stat either shows Max and disables its button, or
	/// shows the price for the car's class and current level. tuneMax indexes 0, 1, 2 follow accel,
	/// speed, oil. Accel and oil show one decimal. Both gauge sets are forced, so values jump
	/// without easing.
	/// </summary>
	private void UpdateUpgradeFormUI( CarDynamicData info )
	{
		UILabel accelValue = local.GetLabel("AccelTitle_Label");
		string accelstr = Localization.instance.Get("ValueLevel");
		accelValue.text = string.Format(accelstr, info.accelLevel + 1);
	    
		UILabel speedValue = local.GetLabel("MaxSpeedTitle_Label");
		string speedstr = Localization.instance.Get("ValueLevel");
		speedValue.text = string.Format(speedstr, info.speedLevel + 1);
	    
		UILabel oilValue = local.GetLabel("OilTitle_Label");
		string oilstr = Localization.instance.Get("ValueLevel");
		oilValue.text = string.Format(oilstr, info.oilLevel + 1);
		
		CarData.TurningCostDB turningCostDB = CarData.CarDataBase.instance.turningCostDB;
		
        if (Glocalization.instance.spec.isDebugLog)	Debug.Log("AccelLevel : " + info.accelLevel);
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("SpeedLevel : " + info.speedLevel);
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("OilLevel : " + info.oilLevel);
		
		// Accel Tune
		if ( info.IsAccelMaxTuneup() )
		{
			tuneAccelButton.isEnabled = false;
			
			tuneMax[0].Visible(true);
		}
		else
		{
			tuneAccelButton.isEnabled = true;
			
			int cost = turningCostDB.GetTurningCost( info.userCarClassType, CRSystem.eTurningType.Accel, info.accelLevel );
			local.SetLabel("AccelTuneCost_Label", cost.ToString());
			
			tuneMax[0].Visible( false );
		}
		
		// Speed Tune
		if ( info.IsSpeedMaxTuneup() )
		{
			tuneSpeedButton.isEnabled = false;
			
			tuneMax[1].Visible(true);
		}
		else
		{
			tuneSpeedButton.isEnabled = true;
			
			int cost = turningCostDB.GetTurningCost( info.userCarClassType, CRSystem.eTurningType.Speed, info.speedLevel );
			local.SetLabel("SpeedTuneCost_Label", cost.ToString());
			
			tuneMax[1].Visible( false );
		}
		
		// Oil Tune
		if ( info.IsOilMaxTuneup() )
		{
			tuneOilButton.isEnabled = false;
			
			tuneMax[2].Visible(true);
		}
		else
		{
			tuneOilButton.isEnabled = true;
			
			int cost = turningCostDB.GetTurningCost( info.userCarClassType, CRSystem.eTurningType.Oil, info.oilLevel );
			local.SetLabel("OilTuneCost_Label", cost.ToString());
			
			tuneMax[2].Visible( false );
		}
		
		// 현재능력, 다음능력
		float curAccel = info.GetCurrentLateAccelAbility();			// 현재능력(accel)
        float curSpeed = info.GetCurrentMaxSpeedAbility();			// 현재능력(speed)
        float curOil = info.GetCurrentOilMileageAbility();			// 현재능력(oil)

        float nextAccel = info.GetNextLateAccelAbility();			// 다음능력(accel)
        float nextSpeed = info.GetNextMaxSpeedAbility();			// 다음능력(speed)
        float nextOil = info.GetNextOilMileageAbility();			// 다음능력(oil)

        string curAccelStr = string.Format("{0:F1}", curAccel);
        string curOilStr = string.Format("{0:F1}", curOil);

        string nextAccelStr = string.Format("{0:F1}", nextAccel);
        string nextOilStr = string.Format("{0:F1}", nextOil);

		// 가속
		local.SetLabel("AccelCurValue_Label", curAccelStr);
		local.SetLabel("AccelNextValue_Label", nextAccelStr);
		
		// 최고속도
		local.SetLabel("MaxSpeedCurValue_Label", curSpeed.ToString());
		local.SetLabel("MaxSpeedNextValue_Label", nextSpeed.ToString());
		
		// 연비
		local.SetLabel("OilCurValue_Label", curOilStr);
		local.SetLabel("OilNextValue_Label", nextOilStr);

		// UI
		UpdateGaugeBarUITarget( info, true );
		UpdateNextGaugeBarUITarget( info, true );
	}
	
	/// <summary>
	/// Locks tab switching in LobbyMain while disabling, then changes isEnabled only on buttons
	/// whose objects are active, so hidden buttons keep their state.
	/// </summary>
	private void EnableControlButtons( bool flag )
	{
		m_MainMenu.SetLockTabChange( !flag );
		
		if ( NGUITools.GetActive(upgradeButton.gameObject) )
			upgradeButton.isEnabled = flag;
		if ( NGUITools.GetActive(buyButton.gameObject) )
			buyButton.isEnabled = flag;
		if ( NGUITools.GetActive(m_GotYaButton.gameObject) )
			m_GotYaButton.isEnabled = flag;
		if ( NGUITools.GetActive(gameStartButton.gameObject) )
			gameStartButton.isEnabled = flag;
		if ( NGUITools.GetActive(tuneAccelButton.gameObject) )
			tuneAccelButton.isEnabled = flag;
		if ( NGUITools.GetActive(tuneSpeedButton.gameObject) )
			tuneSpeedButton.isEnabled = flag;
		if ( NGUITools.GetActive(tuneOilButton.gameObject) )
			tuneOilButton.isEnabled = flag;
		if ( NGUITools.GetActive(inviteButton.gameObject) )
			inviteButton.isEnabled = flag;
		
	}
	
    /// <summary>
    /// Shows the left-touch hint for the first four requests counted in PlayerPrefs (count 0 to 3),
    /// adding one each time; later requests and hide requests hide it.
    /// </summary>
    private void TouchHelpMentVisible(bool bVisible)
    {
        int count = PlayerPrefs.GetInt("TouchHelpCount", 0);
        if(bVisible == true)
        {
            if (count < 4)
            {
                PlayerPrefs.SetInt("TouchHelpCount", PlayerPrefs.GetInt("TouchHelpCount", 0) + 1);
                      m_LeftTouchMent.gameObject.SetActive(true);
            }
            else
                m_LeftTouchMent.gameObject.SetActive(false);   
        }
        else
            m_LeftTouchMent.gameObject.SetActive(false);
    }
	
	private void OnRightArrow()
	{
		StartCoroutine( RightArrowDo(false) );
	}
	
	private void OnLeftArrow()
	{
		StartCoroutine( LeftArrowDo(false) );
	}
	
	/// <summary>
	/// Locks scrolling and controls before yielding on the bundle load, so swipes in later frames
	/// cannot start a second move. ViewPortCar moves the current car out, and the new car is taken
	/// in OnViewPortCarMoveFinish. The page index steps back and wraps to the last on isReset: with
	/// 5 cars, 1 becomes 5.
	/// </summary>
	private IEnumerator LeftArrowDo(bool bTouch)
	{
		if( CheckPossibleCarMove() )
		{
			UpdateCarScrollingDependencyUI( true );
			
			CarDynamicData CurrentCar = GetCurrentSelectedCarData();
			
			bool isReset = false;
			string prevcarname = ViewPortCar.instance.GetPrevCarName(CurrentCar.carName, out isReset);			
			
			yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(prevcarname));
			
			ViewPortCar.instance.MoveOutRightCar( CurrentCar.carName, gameObject );
			if ( isReset == true )
			{
				curPageCarIndex = curPageCarMaxcount;
			}
			else
			{
				--curPageCarIndex;
			}
			
			// Stops the gacha class cycling that UpdateCarinfoUI starts by name.
			StopCoroutine( "UpdateGotYaCarClassChangeDisplay" );
		}
	}
	
	/// <summary>
	/// Mirror of LeftArrowDo for the next car: the current car moves out left and the index steps
	/// forward, wrapping to 1 on isReset, so with 5 cars, 5 becomes 1.
	/// </summary>
	private IEnumerator RightArrowDo(bool bTouch)
	{
		if( CheckPossibleCarMove() )
		{
			UpdateCarScrollingDependencyUI( true );
			
			CarDynamicData CurrentCar = GetCurrentSelectedCarData();
			
			bool isReset = false;
			string nextcarname = ViewPortCar.instance.GetNextCarName(CurrentCar.carName, out isReset);
			
			yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(nextcarname));
			
			ViewPortCar.instance.MoveOutLeftCar( CurrentCar.carName, gameObject );
				if ( isReset == true )
				{
					curPageCarIndex = 1;
				}
				else
				{
					++curPageCarIndex;
				}
			
			StopCoroutine( "UpdateGotYaCarClassChangeDisplay" );
		}
	}
	
	/// <summary>
	/// Moving is allowed only when nothing holds the scroll lock and the tab holds two or more
	/// cars.
	/// </summary>
	private bool CheckPossibleCarMove()
	{
		if( isLockCarScrolling == true )
		{
			return false;
		}
		
		if( isPossibleCarScrolling == false )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// True locks scrolling, disables tabs and action buttons and hides the class-up guide; false
	/// undoes the lock and buttons, leaving the guide for UpdateCarinfoUI to decide.
	/// </summary>
	private void UpdateCarScrollingDependencyUI( bool Scrolling )
	{
		if( Scrolling == true )
		{
			m_IsLockCarScrolling = true;
			
			SetEnableTabButtonUI( false );
			
			EnableControlButtons( false );
			
			classUpGuide.Visible(false);
		}
		else
		{
			m_IsLockCarScrolling = false;
			
			SetEnableTabButtonUI( true );
			
			EnableControlButtons( true );
		}
	}
	
	public void BuyGold()
	{
		GoldMain.Create();
	}
	#endregion Upgrade form control
	
	#region Upgrade tuning
	private void OnTuneAccelButton()
	{
		CarDynamicData CarInfoData = GetCurrentSelectedCarData();
		
		_DoTuneUp( CarInfoData, CRSystem.eTurningType.Accel );
	}
	
	private void OnTuneSpeedButton()
	{
		CarDynamicData CarInfoData = GetCurrentSelectedCarData();
		
		_DoTuneUp( CarInfoData, CRSystem.eTurningType.Speed );
	}
	
	private void OnTuneOilButton()
	{
		CarDynamicData CarInfoData = GetCurrentSelectedCarData();
		
		_DoTuneUp( CarInfoData, CRSystem.eTurningType.Oil );
	}
	
	/// <summary>
	/// Looks up the gold price for the car's class, tune type and current level, refuses a maxed
	/// stat, then either starts RequestTuneUp and records the car, type and price that
	/// TuneCompleteServer reads, or offers BuyGold.
	/// </summary>
	private void _DoTuneUp( CarDynamicData CarInfoData, CRSystem.eTurningType eTuneType )
	{
		int TuneLevel = CarInfoData.GetTuneLevel( eTuneType );
		CarData.TurningCostDB turningCostDB = CarData.CarDataBase.instance.turningCostDB;
		
		int payGold = turningCostDB.GetTurningCost( CarInfoData.userCarClassType, eTuneType, TuneLevel );
		
		if( CarInfoData.IsMaxTuneup( eTuneType ) == true )
		{
			Debug.LogWarning("faild : tune level max");
			return;
		}
		
		if( PlayerDataBase.instance.goldAmount >= payGold )
		{
			StartCoroutine( RequestTuneUp( CarInfoData.carSeq, eTuneType ) );
			
			m_ServerSyncTempData.sendCarInfo = CarInfoData;
			m_ServerSyncTempData.sendTuneType = eTuneType;
			m_ServerSyncTempData.paymentGold = payGold;
		}
		else
		{
			PopUp.Create(PopUp.eStyle.YesNo, gameObject, "BuyGold", string.Empty, "GoldEmpty");
		}
	}
	
	/// <summary>
	/// Same command flow as the buy requests, using ODCarTuneUpCommand and finishing in
	/// TuneCompleteServer.
	/// </summary>
	private IEnumerator RequestTuneUp( long carSeq, CRSystem.eTurningType eTurningType )
	{
		Loading.Create( "RequestTuneUp" );


		ODCarTuneUpCommand carTuneUpCmd = OANetCommand.MakeInstance<ODCarTuneUpCommand>();
		carTuneUpCmd.Init( carSeq, eTurningType );

		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( carTuneUpCmd ) );

		ResponseResult responseResult = carTuneUpCmd.responseResult;
		carTuneUpCmd.DestroyInstance();
		
		Loading.ReleaseObject();

		if( responseResult.isSuccess == true )
		{
			TuneCompleteServer();
		}
		else
		{
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, responseResult.errorCode );
		}
	}
	#endregion Upgrade tuning

	/// <summary>
	/// Receives the arriving car's name when a viewport move ends: unlocks scrolling, stores the
	/// car for the current tab, redraws it, plays its choice voice and shows or hides the synergy
	/// view.
	/// </summary>
	private void OnViewPortCarMoveFinish(string CarName)
	{
		UpdateCarScrollingDependencyUI( false );
		CarDynamicData info = CarInfoManager.instance.GetCarDataByName(CarName);
		SetCurrentSelectedCarData( info );
		UpdateCarinfoUI(info);
		PlayChoiceVoice(info);

		
		//show synergy.
		if (info.staticData.synergyDriver > -1)
		{
			NGUITools.SetActive(m_SynergyObj, true);
			m_SynergyUI.InitSynergyViewer(info.staticData.synergyDriver);
		}
		else NGUITools.SetActive(m_SynergyObj, false);


		
	}
	
	/// <summary>
	/// Sets the class letter sprite and tints both class sprites per class; class values without a
	/// case leave them unchanged.
	/// </summary>
	private void SetClassMark(CRSystem.eCarClassType classType)
	{
		switch(classType)
		{
			case CRSystem.eCarClassType.R :
				sprite[(int)eSprite.Class].spriteName = "PTMyCarClassR";
				sprite[(int)eSprite.ClassType].color = new Color(1,0.1f,0.1f);
				sprite[(int)eSprite.Class].color = new Color(1,0.1f,0.1f);
				break;
				
			case CRSystem.eCarClassType.S :
				sprite[(int)eSprite.Class].spriteName = "PTMyCarClassS";
				sprite[(int)eSprite.ClassType].color = new Color(255,0,209);
				sprite[(int)eSprite.Class].color = new Color(255,0,209);
				break;
				
			case CRSystem.eCarClassType.A :
				sprite[(int)eSprite.Class].spriteName = "PTMyCarClassA";
				sprite[(int)eSprite.ClassType].color = new Color(255,0,209);
				sprite[(int)eSprite.Class].color = new Color(255,0,209);
				break;
				
			case CRSystem.eCarClassType.B :
				sprite[(int)eSprite.Class].spriteName = "PTMyCarClassB";
				sprite[(int)eSprite.ClassType].color = new Color(0,234,255);
				sprite[(int)eSprite.Class].color = new Color(0,234,255);
				break;
				
			case CRSystem.eCarClassType.C :
				sprite[(int)eSprite.Class].spriteName = "PTMyCarClassC";
				sprite[(int)eSprite.ClassType].color = new Color(34,255,0);
				sprite[(int)eSprite.Class].color = new Color(34,255,0);
				break;
		}
	}
	
	/// <summary>
	/// Shows upgrade and start buttons for an owned car and sets the upgrade role, then lists held
	/// toolbox items. Both labels are hidden first and stay hidden without a ToolBox item;
	/// otherwise the names of item codes from TB_BestOil upward with a non-zero count fill the
	/// labels in code order.
	/// </summary>
	private void _UpdateFunctionUIHaveCar( CarDynamicData info )
	{
		NGUITools.SetActive(upgradeButton.gameObject, true);
		NGUITools.SetActive(gameStartButton.gameObject, true);
		upgradeButton.isEnabled = true;
		
		UpdateCarUpgradeNotifyUI( info );
		
		for (int i = 0; i < (int)eToolBoxLabel.MAXCOUNT; ++i)
		{
			tbNameLabel[i].alpha = 0;
		}

		int count = CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.ToolBox);
		if (count == 0)
		{
			// 연습용 툴박스 아이템을 1개도 가지고 있지 않으므로 초기화
			return;
		}

		List<string> toolBoxName = new List<string>();
        
		for (int i = (int)CRSystem.eItemCode.TB_BestOil; i < (int)CRSystem.eItemCode.MAX_COUNT_ITEM_CODE; ++i)
        {
            int temp = CRSystem.instance.currentItemCount.GetItemCount((CRSystem.eItemCode)(i));
            if (temp != 0)
            {
                string tempStr = Localization.instance.Get(((CRSystem.eItemCode)(i)).ToString());
                toolBoxName.Add(tempStr);
            }
        }
		
		int idx = 0;
		foreach(string itemName in toolBoxName)
		{
			tbNameLabel[idx].text = itemName;
			tbNameLabel[idx].alpha = 1;
			++idx;
		}
	}
	
	/// <summary>
	/// True only while the car sale event is active and has an entry for this car index.
	/// </summary>
	private bool _IsSaleEventCar( CarDynamicData info )
	{
		if ( EventDataBase.instance.carSaleDataBase.isEventActive == false )
			return false;
		
		var EventCarSaleData = EventDataBase.instance.carSaleDataBase.GetData(info.index);
		
		// 차량정보가 null이 아니면 Trun.
		return ( EventCarSaleData != null );
	}
	
	/// <summary>
	/// Returns unlockTrophy, replaced by the event's trophyCost when the sale event is active and
	/// lists the car. Example: 300 normally, 200 with an event entry, still 300 if the event does
	/// not list the car.
	/// </summary>
	private int _GetPremiumCarBuyTrophyCost( CarDynamicData info )
	{
		int trophyCost = info.unlockTrophy;
		
		if( EventDataBase.instance.carSaleDataBase.isEventActive )
		{
			var EventCarSaleData = EventDataBase.instance.carSaleDataBase.GetData(info.index);
			if( EventCarSaleData != null )
			{
				trophyCost = EventCarSaleData.trophyCost;
			}
		}
		return trophyCost;
	}
	
	/// <summary>
	/// Premium cars unlock with trophies: gacha cars show the GotYa button with gotyaCost, others
	/// the buy button with their trophy price or Free at 0. Other cars show the buy button; event
	/// cars and unfinished mission cars become trophy unlocks, the rest gold purchases.
	/// buyCarOrUnLock records which path OnBuyOrUnLock takes.
	/// </summary>
	private void _UpdateFunctionUIDontHaveCar( CarDynamicData info )
	{
		if( info.isPremium )
		{
			buyCarOrUnLock = eButtonFunc.Unlock;
			if( info.isGotyaEvent )
			{
				// 갓차의 경우.
				sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
				
				int trophyCost = _GetPremiumGotyaCarBuyTrophyCost( info );

				string localize = string.Format(Localization.instance.Get("GotYaChallenge"), trophyCost);
				local.SetLabel("GotYaStart_Label", localize);
				NGUITools.SetActive(m_GotYaButton.gameObject, true);
			}
			else
			{
				// UI.
				int trophyCost = _GetPremiumCarBuyTrophyCost( info );
				
				if (trophyCost == 0)
				{
					string localize = Localization.instance.Get("Free");
					
					local.SetLabel("BuyCost_Label", localize);
				}
				else
				{
					sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
					
					local.SetLabel("BuyCost_Label", trophyCost.ToString());
				}
				NGUITools.SetActive(buyButton.gameObject, true);
			}
		}
		else
		{
			NGUITools.SetActive(buyButton.gameObject, true);

			bool isSpecial = false;

			if (info.isEventCar == true)
			{
				isSpecial = true;
			}

			if (isSpecial == false)
			{
				if (info.isMission && info.IsComplateMission == false)
				{
					isSpecial= true;
				}
			}

			if(isSpecial == true)
			{
				//이벤트성 차량의 경우.
				sprite[(int)eSprite.CostMark].spriteName = "PTTrophy";
				local.SetLabel("BuyCost_Label", info.unlockTrophy.ToString());
				
				UILabel unlockText = local.GetLabel("UnlockBuy_Label");
				string buytext = Localization.instance.Get("UnlockBuy");
				unlockText.text = buytext;
				
				
				buyCarOrUnLock = eButtonFunc.Unlock;
			}
			else
			{
				sprite[(int)eSprite.CostMark].spriteName = "PTMoneyIcon";
				local.SetLabel("BuyCost_Label", info.costGold.ToString());
				
				
				string text = Localization.instance.Get("BuyCar");
				
				buyCarOrUnLock =eButtonFunc.BuyCar;
			}
			
			// 구매가격과 잠금해제 가격이 모두 0인 경우.
			if( info.costGold == 0 && info.unlockTrophy == 0 )
			{
				// When both prices are 0 the label is rewritten with the gold value, 0.
				local.SetLabel("BuyCost_Label", info.costGold.ToString());
			}
		}
	}
	
	/// <summary>
	/// Hides all four action buttons and the guide first, so the branch below shows only what fits
	/// ownership.
	/// </summary>
	private void _UpdateFunctionUI( CarDynamicData info )
	{
		NGUITools.SetActive(upgradeButton.gameObject, false);
		NGUITools.SetActive(gameStartButton.gameObject, false);
		NGUITools.SetActive(m_GotYaButton.gameObject, false);
		NGUITools.SetActive(buyButton.gameObject, false);
		
		classUpGuide.Visible(false);
		
		if( info.isHaveCar )
		{
			_UpdateFunctionUIHaveCar( info );
		}
		else
		{
			_UpdateFunctionUIDontHaveCar( info );
		}
	}

	/// <summary>
	/// Redraws everything tied to the selected car: class mark, name, new mark for unowned new
	/// cars, page counter, info button for unowned cars, action buttons, sale mark, gauge targets
	/// and mission line. The gacha class cycling is stopped and restarted by name only for an
	/// unowned gacha car.
	/// </summary>
	private void UpdateCarinfoUI( CarDynamicData info )
	{
		SetClassMark(info.userCarClassType);
		
		string carNameLocalKeyString = "CarName_" + info.carName.ToString();
		local.SetLocalize("CarName_Label", carNameLocalKeyString);

		// 신차 마크
		if (!info.isHaveCar && info.isNewCar)
		{
			NNUtil.SetActive(m_NewCarMark, true);
		}
		else
		{
			NNUtil.SetActive(m_NewCarMark, false);
		}
		
		
		SetPageCount();
		
		NGUITools.SetActive(inviteButton.gameObject, false);


		if (info.isHaveCar)
		{
			carInfoButton.SetActive(false);
		}
		else
		{
			carInfoButton.SetActive(true);
		}
		
		_UpdateFunctionUI( info );
		
		_UpdateSaleMarkUI( info );
		
		UpdateGaugeBarUITarget( info );
		
		UpdateMissionCommentUI( info );
		
		
		StopCoroutine( "UpdateGotYaCarClassChangeDisplay" );
		if( info.isHaveCar == false )
		{
			if( info.isGotyaEvent == true )
			{
				StartCoroutine( "UpdateGotYaCarClassChangeDisplay" );
			}
		}
	}
	
	/// <summary>
	/// Every m_GotYaDirectingNextTime seconds (0.5 by default) steps an unowned gacha car's shown
	/// class one class up by lowering its numeric value, wrapping past S back to eStartClassType,
	/// and rebuilds model, mark and gauge targets. It writes userCarClassType on the car data
	/// itself and ends only when the selection is null or it is stopped by name.
	/// </summary>
	private IEnumerator UpdateGotYaCarClassChangeDisplay()
	{
		while( true )
		{
			yield return new WaitForSeconds( m_GotYaDirectingNextTime );
			
			CarDynamicData carInfo = GetCurrentSelectedCarData();
			if( carInfo == null )
			{
				break;
			}
			
			if( !carInfo.isHaveCar && carInfo.isGotyaEvent )
			{
				// 한 단계 높은 클래스로 순환 표시.
				carInfo.userCarClassType = (CRSystem.eCarClassType)((int)carInfo.userCarClassType - 1);
				if( carInfo.userCarClassType < CRSystem.eCarClassType.S )
				{
					carInfo.userCarClassType = carInfo.staticData.eStartClassType;
				}
				
				ViewPortCar.instance.RebuildCarModel( carInfo );
				SetClassMark( carInfo.userCarClassType );
				UpdateGaugeBarUITarget( carInfo, false );
			}
		}
	}
	
	/// <summary>
	/// Hides the mark, then shows at most one: owned cars below top class may get the class-up
	/// sale, unowned premium non-gacha cars the car discount; every other car leaves it hidden.
	/// </summary>
	public void _UpdateSaleMarkUI( CarDynamicData info )
	{
		m_SaleMarkController.SetVisible( false );
		if( info.isHaveCar == true )
		{
			if( info.IsMaxClassType() == true )
			{
				return;
			}
			
			_UpdateSaleMarkUI_ClassUp( info );
		}
		else
		{
			// 보유중이지 않은 차량의 경우.
			
			if( info.isPremium == false )
			{
				return;
			}
			
			// 이벤트차량중 하나.
			// 아베오 차량은 정책상 할인 하지 않도록 한다.
			if( info.isGotyaEvent == false )
			{
				_UpdateSaleMarkUI_CarDiscount( info );
			}
		}
	}
	
	/// <summary>
	/// Needs an active class-up event with an entry for the next class; then shows the regular
	/// price, the event price and the event percentage.
	/// </summary>
	public void _UpdateSaleMarkUI_ClassUp( CarDynamicData info )
	{
		EventCarClassUpDataBase carClassUpDb = EventDataBase.instance.carClassUpDataBase;
		if (carClassUpDb.isEventActive == false)
		{
			return;
		}
		
		CRSystem.eCarClassType curNextClassType = info.GetUserNextLevelClassType();
		var EventCarClassUpData = carClassUpDb.GetData(curNextClassType);
		if (EventCarClassUpData == null)
		{
			return;
		}

		int eventPrice = EventCarClassUpData.cost;
		int eventSalePercentage = EventCarClassUpData.salePercentage;
		
		CarData.UpgradeCostDB upgradeCostDB = CarData.CarDataBase.instance.upgradeCostDB;
		int currentPrice = upgradeCostDB.GetUpgradeCost(curNextClassType);

		m_SaleMarkController.SetVisible( true );
		m_SaleMarkController.Set( MyCarHouseSaleMark.eEventState.event_ClassUp, currentPrice, eventPrice, eventSalePercentage );
	}
	
	/// <summary>
	/// Shows unlockTrophy against the event trophyCost and percentage when the active sale event
	/// lists this car.
	/// </summary>
	public void _UpdateSaleMarkUI_CarDiscount( CarDynamicData info )
	{
		EventCarSaleDataBase carSaleDB = EventDataBase.instance.carSaleDataBase;
		if( carSaleDB.isEventActive == false )
		{
			return;
		}

		EventCarSaleData eventData = carSaleDB.GetData(info.index);
		if( eventData == null )
		{
			return;
		}

		m_SaleMarkController.SetVisible( true );
		m_SaleMarkController.Set( MyCarHouseSaleMark.eEventState.event_DiscountCar, info.unlockTrophy, eventData.trophyCost, eventData.salePercentage );
	}
	
	/// <summary>
	/// Derives the percentage itself as floor((1 - sale / regular) × 100). Example: gotyaCost 200
	/// with an event price of 150 gives 25. Equal prices or an inactive event show nothing.
	/// </summary>
	public void _UpdateSaleMarkUI_GotyaDiscount( CarDynamicData info )
	{
		EventCarGotyaSaleDataBase carSaleDB = EventDataBase.instance.carGotyaSaleDataBase;
		if (carSaleDB.isEventActive == false)
		{
			return;
		}
		
		if (info.gotyaCost == carSaleDB.trophyCost)
		{
			return;
		}
		
		m_SaleMarkController.SetVisible( true );
		
		float temp = 1.00f - ((float)carSaleDB.trophyCost / (float)info.gotyaCost);
		
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log(temp.ToString());
		
		temp = temp * 100.0f;
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log(temp.ToString());
		
		int percent = Mathf.FloorToInt(temp);
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log(percent.ToString());
		
		
		
		m_SaleMarkController.Set( MyCarHouseSaleMark.eEventState.event_GotyaDiscount, info.gotyaCost, carSaleDB.trophyCost, percent );
	}
	
	
	/// <summary>
	/// Converts the current stats into fills in tuneGaugeBar for Update to ease toward; force
	/// copies them to the sliders at once. Weight uses carWeight here and in the next-level
	/// version, so its two bars match.
	/// </summary>
	private void UpdateGaugeBarUITarget( CarDynamicData info, bool force = false )
	{
		if( info == null )
		{
			return;
		}
		
    float val = info.GetCurrentLateAccelAbility();
    float val2 = info.GetCurrentMaxSpeedAbility();
    float val3 = info.GetCurrentOilMileageAbility();
		float val4 = info.carWeight;

		tuneGaugeBar[0] = GenerateGaugeBarRateByAblity(eGaugeType.Accel, val);
		tuneGaugeBar[1] = GenerateGaugeBarRateByAblity(eGaugeType.Speed, val2);
		tuneGaugeBar[2] = GenerateGaugeBarRateByAblity(eGaugeType.Oil, val3);
		tuneGaugeBar[3] = GenerateGaugeBarRateByAblity(eGaugeType.Weight, val4);

		if( force == true )
		{
			for( int i = 0; i < slider.Length; ++i )
			{
				slider[i].sliderValue = tuneGaugeBar[i];
			}
		}
	}
	
	private void UpdateNextGaugeBarUITarget( CarDynamicData info, bool force = false )
	{
		if( info == null )
		{
			return;
		}

    float val = info.GetNextLateAccelAbility();
    float val2 = info.GetNextMaxSpeedAbility();
    float val3 = info.GetNextOilMileageAbility();
		float val4 = info.carWeight;

		nextGaugeBar[0] = GenerateGaugeBarRateByAblity(eGaugeType.Accel, val);
		nextGaugeBar[1] = GenerateGaugeBarRateByAblity(eGaugeType.Speed, val2);
		nextGaugeBar[2] = GenerateGaugeBarRateByAblity(eGaugeType.Oil, val3);
		nextGaugeBar[3] = GenerateGaugeBarRateByAblity(eGaugeType.Weight, val4);

		if( force == true )
		{
			// The loop bound is slider.Length while nextSlider is written, so nextSlider must be
			// at least as long as slider.
			for( int i = 0; i < slider.Length; ++i )
			{
				nextSlider[i].sliderValue = nextGaugeBar[i];
			}
		}
	}
	
	private void OnHaveCarList()
	{
		// 보유중인 차량리스트를 활성화 한다.
		StartCoroutine(ChagneCurrentTab( CarTabProcessManager.TabType.Tab_Have, false ));
	}
	
	/// <summary>
	/// CheckDontHaveCarNum returns true when no unowned car exists; then a notice shows and the
	/// owned tab opens instead.
	/// </summary>
	private void OnDontHaveCarList()
	{
		if( CheckDontHaveCarNum() == false )
		{
			// 미보유 차량을 활성화 한다.
			StartCoroutine(ChagneCurrentTab( CarTabProcessManager.TabType.Tab_DontHave, false ));
		}
		else
		{
			// 미보유 차량이 하나도 없을시 보유탭으로 자동 이동한다. 네트워크 작업 불필요or
			PopUp.Create( PopUp.eStyle.Ok, gameObject, string.Empty, string.Empty, "AllCarSoldOut" );
			
			OnHaveCarList();
		}
	}
	
	/// <summary>
	/// Counts carInfoArrayContainer entries that are not owned and returns false when at least one
	/// exists; an empty container returns true.
	/// </summary>
	private bool CheckDontHaveCarNum()
	{
		ArrayList angular = CarInfoManager.instance.carInfoArrayContainer;
		int DontHaveCarNum = 0;
		
		for(int i = 0; i < angular.Count; ++i)
		{
			CarDynamicData data = angular[i] as CarDynamicData;
			if( !data.isHaveCar  )
				++DontHaveCarNum;
		}
		
		if( DontHaveCarNum > 0 )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Locks scrolling while the event sale popup is open; its result unlocks and rebuilds the
	/// lists around the owned selection.
	/// </summary>
	public void OnEventCarList()
	{
		isLockCarScrolling = true;
		
		EventSale.Create(m_EventSalePopupResultHandle );
	}
	
	protected PopupStd.ResultHandle m_EventSalePopupResultHandle;
	private void OnEventSalePopupResult( PopupResult Result )
	{
		isLockCarScrolling = false;
		OnUpdateCarDataList();
	}
	
	/// <summary>
	/// Projects the two anchor objects into screen space and tests the point strictly inside them.
	/// Screen y grows upward, so the bottom-right anchor carries the lower y.
	/// </summary>
	private bool CheckPositionInSliderRect( float fx, float fy, float fz )
	{
		Transform tLeftTop = m_SliderLT.transform;
		Transform tRightBottom = m_SliderRB.transform;
		
		Camera cameraSelf = GOStatic.GetCamera( transform );
		Vector3 vLeftTop = cameraSelf.WorldToScreenPoint( tLeftTop.position );
		Vector3 vRightBottom = cameraSelf.WorldToScreenPoint( tRightBottom.position );
		
		if( ( vLeftTop.x < fx && fx < vRightBottom.x ) &&
			( vRightBottom.y < fy && fy < vLeftTop.y ) )
		{
			return true;
		}
		
		return false;
	}
	
	

#region TradeCar 이벤트 핸들러
	public void OnTradeCar()
	{
		TradeCarPop.Create( m_TradeCarPopupResultHandle );
	}
	protected PopupStd.ResultHandle m_TradeCarPopupResultHandle;
	/// <summary>
	/// Only an Ok result carrying a CarDynamicData rebuilds the lists around that car.
	/// </summary>
	private void OnTradeCarPopupResult( PopupResult Result )
	{
		if( Result.resultType == PopupResult.eResultType.Ok )
		{
            CarDynamicData havecardata = Result.resultParam as CarDynamicData;
			if( havecardata == null )
				return;
			
			_RebuildCarListAndVisibleHaveCar( havecardata );
		}
	}
	public void OnCloseTradeCarPopup()
	{
		SetActiveSelf( true );
	}
#endregion TradeCar 이벤트 핸들러
	
#region BuyCar 이벤트 핸들러
	public void OnCompleteBuyCar( CarDynamicData BuyCarData )
	{
		_RebuildCarListAndVisibleHaveCar( BuyCarData );
	}
#endregion BuyCar 이벤트 핸들러

	/// <summary>
	/// Rebuilds the tab data, forgets the unowned tab's pick, selects carData on the owned tab and
	/// forces the switch, so the list redraws even when the owned tab is already shown.
	/// </summary>
	private void _RebuildCarListAndVisibleHaveCar( CarDynamicData carData )
	{
		m_CarTabProcessor.Init();
		SetSelectedCarData( CarTabProcessManager.TabType.Tab_DontHave, null );
		SetSelectedCarData( CarTabProcessManager.TabType.Tab_Have, carData );
		StartCoroutine(ChagneCurrentTab( CarTabProcessManager.TabType.Tab_Have, true ));
	}
#region echo
	/// <summary>
	/// Uses the owned selection, reseeding it from recentCarName when it is empty.
	/// </summary>
	public void OnUpdateCarDataList()
	{
		CarDynamicData havecardata = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
		if( havecardata == null )
		{
			_GenerateCurrentHaveCarData();
			havecardata = GetSelectedCarData( CarTabProcessManager.TabType.Tab_Have );
		}
		
		OnUpdateCarDataList( havecardata );
	}
	
	public void OnUpdateCarDataList( CarDynamicData SelectHaveCarData )
	{
		_RebuildCarListAndVisibleHaveCar( SelectHaveCarData );
	}
#endregion echo
	    
    
#region GotYa Get Car
	private void OnStartGotYaEventCar()
	{
		CarDynamicData info = GetCurrentSelectedCarData();
		StartGotYaEventCar( info );
	}
	
    /// <summary>
    /// Checks trophies against gotyaCost, stores the car for GotYa_EventCarCompleteServer and
    /// starts a first draw with isRetry false.
    /// </summary>
    public void StartGotYaEventCar(CarDynamicData carInfo )
	{
		if( carInfo == null )
		{
			if (Glocalization.instance.spec.isDebugLog)	Debug.Log( "MyCarHouseMain::StartGotYaEventCar CarInfo is null" );
			Debug.Break();
		}
		
		int trophyCost = _GetPremiumGotyaCarBuyTrophyCost( carInfo );
		
		if( PlayerDataBase.instance.trophyCount >= trophyCost )
		{
			m_ServerSyncTempData.sendCarInfo = carInfo;
			StartCoroutine( RequestBuyCarGotya( carInfo.index, false ) );
		}
		else
		{
			PopUp.Create( PopUp.eStyle.YesNo, gameObject, "BuyTrophy", string.Empty, "TrophyEmpty" );
		}
	}
	
	private IEnumerator RequestBuyCarGotya( int carIndex, bool isRetry )
	{
		Loading.Create( "RequestBuyCarGotya" );

		ODBuyCarGotyaCommand buyCarGotyaCmd = OANetCommand.MakeInstance<ODBuyCarGotyaCommand>();
		buyCarGotyaCmd.Init( carIndex, isRetry );

		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( buyCarGotyaCmd ) );

		ResponseResult responseResult = buyCarGotyaCmd.responseResult;
		buyCarGotyaCmd.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( responseResult.isSuccess == true )
		{
			GotYa_EventCarCompleteServer();
		}
		else
		{
			// 오류 메시지 출력.
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, responseResult.errorCode );
		}
    }
    
    /// <summary>
    /// Trophies spent are computed before SetUserTrophy overwrites the balance, e.g. 500 held and
    /// 350 remaining logs 150. A missing HTTP_GotYa reply returns here with nothing changed. The
    /// result shows in the reused result popup.
    /// </summary>
    public void GotYa_EventCarCompleteServer()
    {     
		if (Glocalization.instance.spec.isDebugLog)	Debug.Log("[MyCarHouseMain::GotYa_EventCarCompleteServer]");
		
		HTTP_GotYa response = (HTTP_GotYa)HTTP_Recv.instance.GetRecvData("HTTP_GotYa");
		if( response == null )
		{
			if (Glocalization.instance.spec.isDebugLog)	Debug.Log("GotYa_EventCarCompleteServer Failed");
			return;
		}
		
		long payTrophy = PlayerDataBase.instance.trophyCount - response.remainTrophyCnt;
		
		SetUserTrophy( response.remainTrophyCnt );
		CarInfoManager.UpdateServerData(response, m_ServerSyncTempData.sendCarInfo);

		GotYaResult gotYaResult = _GetGatYaResultPopup();
		gotYaResult.UpdateCarInfoUI( response, m_ServerSyncTempData.sendCarInfo );
		
		Generic_HTTP_Log.CarChanceBuy( m_ServerSyncTempData.sendCarInfo.index,
		                              m_ServerSyncTempData.sendCarInfo.userCarClassType.ToString(),
		                              payTrophy,
		                              PlayerDataBase.instance.trophyCount );
    }

	
	/// <summary>
	/// A car already at S gets a notice and no request. Otherwise a retry draw compares
	/// gotyaRetryCost with trophies, and the shortage popup routes to GotYaEventBuyTrophy.
	/// </summary>
	public void OnRetryGotYaResult()
	{
		CarDynamicData info = m_ServerSyncTempData.sendCarInfo;
		if( info.userCarClassType == CRSystem.eCarClassType.S )
		{
			// 해당 차량은 S등급이 최고입니다 팝업 출력.
			
			PopUp.Create( PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, "SVC_5008" );
			
			return;
		}
		
		int gotyaRetryTrophyCost = _GetPremiumGotyaCarBuyRetryTrophyCost( info );
		if( gotyaRetryTrophyCost <= PlayerDataBase.instance.trophyCount )
		{
			StartCoroutine( RequestBuyCarGotya( info.index, true ) );
		}
		else
		{
			PopUp.Create( PopUp.eStyle.YesNo, gameObject, "GotYaEventBuyTrophy", string.Empty, "TrophyEmpty" );
		}
	}
	
	/// <summary>
	/// Drops the popup reference so the next draw creates a new one, unlocks scrolling, and selects
	/// the drawn car on the owned tab before clearing it from the temp data.
	/// </summary>
	public void OnCloseGotYaResult()
	{
		m_GotYaObject = null;
		isLockCarScrolling = false;
		
		OnCompleteBuyCar( m_ServerSyncTempData.sendCarInfo );
		m_ServerSyncTempData.sendCarInfo = null;
	}

	/// <summary>
	/// Creates the result popup once under the Popup-tagged object and reuses it while
	/// m_GotYaObject is set; each call points the popup back at this page.
	/// </summary>
	private GotYaResult _GetGatYaResultPopup()
	{
		if (m_GotYaObject == null)
		{
			m_GotYaObject = (GameObject)Instantiate(Resources.Load("UI/Prefabs/GotYaResult"));
			GameObject popupObj = GameObject.FindGameObjectWithTag( "Popup" );
			if( popupObj != null )
			{
				m_GotYaObject.transform.parent = popupObj.transform;
				m_GotYaObject.transform.localPosition = new Vector3(0, 0, -10);
				m_GotYaObject.transform.localRotation = Quaternion.identity;
				m_GotYaObject.transform.localScale = Vector3.one;
			}
		}
		
		// 갓챠 팝업 컴포넌트.
		GotYaResult gotYaResult = m_GotYaObject.GetComponent<GotYaResult>();
		gotYaResult.myCarHouseMain = this;
		
		return gotYaResult;
	}

	/// <summary>
	/// Only while the result popup exists, opens the trophy shop 200 units further along negative z
	/// than the popup.
	/// </summary>
	private void GotYaEventBuyTrophy()
	{
		if( m_GotYaObject == null )
		{
			return;
		}
		
		GotYaResult gotYaResult = _GetGatYaResultPopup();

		Vector3 pos = gotYaResult.transform.position;
		pos.z -= 200;
		
		ShopTrophy.Create( pos );
	}
	
	
	private int _GetPremiumGotyaCarBuyTrophyCost( CarDynamicData info )
	{
		return info.gotyaCost;
	}

	private int _GetPremiumGotyaCarBuyRetryTrophyCost( CarDynamicData info )
	{
		return info.gotyaRetryCost;
	}
#endregion GotYa Get Car
	
	private void SetCheckMission( int[] missions )
	{
		CRSystem.instance.SetMission( missions, false );
	}
    
    private void SetActiveSelf( bool Flag )
    {
		NGUITools.SetActive( gameObject, Flag );
    }

	/// <summary>
	/// Indexes into the sprite array, so the order here must match the array's entries.
	/// </summary>
	public enum eSprite
	{
		ClassType = 0,
		Class = 1,
		ClassUpThrophy,
		CostMark,
		GameStart,
	}
	
	/// <summary>
	/// MAXCOUNT sets how many tbNameLabel entries are cleared in _UpdateFunctionUIHaveCar.
	/// </summary>
	private enum eToolBoxLabel
	{
		Label_1 = 0,
		Label_2,
		MAXCOUNT,
	}
	
#region Synergy
	public GameObject m_SynergyObj;				///< 시너지 시스템의 프리팹이 위치할 위치 지정
	SynergyView m_SynergyUI;					///< 시너지 프리팹 자체
#endregion Synergy
	#region local class-------------------------------------------------------------------------
	/// <summary>
	/// Scratch state for one pending request; Clear uses eTurningType.MaxCount to mean no tune
	/// type.
	/// </summary>
	private class ServerSyncTempData
	{
		public CarDynamicData	sendCarInfo;
		public CRSystem.eTurningType		sendTuneType;
		
		public long				paymentGold;			// 구입/튜닝/클래스업에 지불한 골드
		public long				paymentTrophy;			// 구입/튜닝/클래스업에 지불한 트로피
		
		public void Clear()
		{
			sendCarInfo = null;
			sendTuneType = CRSystem.eTurningType.MaxCount;
			
			paymentGold = 0;
			paymentTrophy = 0;
		}
	}
	
#endregion local class-----------------------------------------------------------------------

}
