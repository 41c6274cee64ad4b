/*
 * Runs the player's car through a race. Init loads the car body and its effect objects, then folds
 * driver, skill and equipment bonuses into Ability and ItemOption. Init must run before GameStart,
 * which uses the HUD objects Init finds, and Update does nothing until Init sets isInitialize.
 * Each frame Update reads touch input, computes speed, moves the car across five lanes (-2 to 2),
 * tests its bounds against Car.carList, counts down the timed states and refreshes the HUD.
 * ClashProc and GetItem change speed, score and combos; once oil and speed both reach zero,
 * coroutines send the result to the server and the result screen is shown.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using CryptoIntTimer = CryptographyUtils.CryptoIntTimer;
using CryptoFloat = CryptographyUtils.CryptoFloat;
using CryptoInt = CryptographyUtils.CryptoInt;

/// <summary>
/// Single player car that persists across scenes. Many race values used here, such as speed, oil,
/// the scores, the nitro and shadow timers and the lanes, are not declared in this class and are
/// inherited from Obf_Player.
/// </summary>
public class Player : Obf_Player
{
	private Background background;
	private ItemGroup itemGroup;
	public EffectManager effectManager;
	private ChangeCamera changeCamera;
	/// <summary>
	/// Camera mode saved by SetCameraType(Boss), so the camera can return to it after the boss
	/// fight.
	/// </summary>
	private ChangeCamera.eType prevCameraMode;
	public AnimationCurve scaleAnimation;
	/// <summary>
	/// Seconds left in the shrink animation after the start. Update counts it down from 1 to 0 and
	/// samples scaleAnimation at 1 minus this value.
	/// </summary>
	protected float scaleChangeTime = 1f;

	private ChaEffect chaEffect;
	private ChaChaEffect chachaEffect;

	private Cutin cutin;
	private OilLengthUI oilLengthUI;
	private SkillIconList skillIconList;

	private CenterItemButton centerItemButton;
	private CheckPointNumber checkpointNumber;
	private ChaComboNumeric chaComboNumber;
	private RivalTimer rivalTimer;
	private TutorialManager tutorialMgr;

	/// <summary>
	/// Log of the items used this race, each written as a code followed by "-", e.g. a turbo then a
	/// start nitro gives "7-2-". It is sent as a string with the race-end logs.
	/// </summary>
	public System.Text.StringBuilder itemUseList;

	public InGameNumeric numeric;

	private SortNumericSprite meterSprite;
	private SortNumericSprite coinSprite;
	private SortNumericSprite turboSprite;
	private SortNumericSprite rivalRecordSprite;
	private SortNumericSprite speedSprite;
	private SortNumericSprite rivalRankSprite;
	private HUDEco premiumOil;
	private HUDSensor frontSensor;
	private HUDPow mulsoOneShot;

	private UICheckbox pauseButton;
	private UISprite getItemIcon;
	private UISprite defaultRivalPhoto;
	private UITexture rivalPhoto;
	private UILabel rivalNickname;

	private EquipItemSkillList itemOptionIconUI;
	private SynergyUIEffect m_SynergyUI;

	private UIManager uiMgr;
	public GameObject m_ResultManager;

	private GameObject leftButton;
	private GameObject rightButton;
	private GameObject pauseObject;

	private GameObject body;

	private GameObject playerEffect;
	private GameObject bumperObject;
	private PlayerBumper bumperEffect;
	private ChangeTextureMaterial changeTexMgr;

	public AudioSource accelSound;
	public AudioSource accel2Sound;
	public AudioSource boostSound;
	public AudioSource nitroSound;
	public AudioSource jumpSound;

	public AudioSource rivalSound;
	public AudioSource scrapeSound;
	public AudioSource shadowSound;
	public AudioSource robocaBoostSound;
	public AudioSource robocaTransformSound;

	public AudioSource robocaBGMSound;
	public AudioSource robocaCrashSound;
	public AudioSource[] mainBgmSound;

	public AudioSource[] passingSound;
	public AudioSource getBumperSound;
	public AudioSource shieldSound;

	public AudioSource hyperboosterSound;
	public AudioSource bladeknifeSound;
	public AudioSource crashBullBumperSound;
	public AudioSource dangerSound;
	public AudioSource AddAccelSpeedSound_C;
	public AudioSource AddAccelSpeedSound_B;
	public AudioSource AddAccelSpeedSound_A;
	public AudioSource AddAccelSpeedSound_S;
	public AudioSource AddAccelSpeedSound_Start;

	///////////////////////#############################################
	///////////////////////TimeAttack mode
	public TimeAttackManager m_TimeAttackManager;
	/// <summary>
	/// Set when the goal line item is picked up in time attack. After that, sub oil refills stop
	/// and a stopped, empty car goes straight to SendGameEnd.
	/// </summary>
	public bool m_TimeAttack_PassPinishLine = false;
	public bool m_DontDestroyObj = false;
	public TimeAttackTimer m_TimeAttackTimer;
	public TimeAttackBestRecord m_TimeAttackBestRecord;
	public bool m_ResistanceCrash = true; // 부딛일 수 있는지.
	private TimeAttackSectionRapTime m_timeAttackRapTime;
	private CRSystem.ePlayLevel m_CurrentPlayMode;
	private bool  m_TimeAttackFinishMode = false;
	/// <summary>
	/// Multiplier for nitro and shadow pickup durations in time attack, so 5 seconds becomes 2.5.
	/// </summary>
	private float m_TimeAttackItemKeepFactor = 0.5f;
	///////////////////////#############################################
	///////////////////////#############################################

	public PlayerAbility Ability;
	/// <summary>
	/// Totals of the equipment options. Init rebuilds them from the equipped items, and ClashProc,
	/// GetItem and the timed skills read them.
	/// </summary>
	public PlayerEquipItem ItemOption = new PlayerEquipItem();
	/// <summary>
	/// Grade of the equipped AddAccelspeed item. NONE means SpeedUp pickups play no turbo effect
	/// and give no extra acceleration.
	/// </summary>
	private EquipItemDefines.eItemGrade equipAccelGrade = EquipItemDefines.eItemGrade.NONE;
	#region 불황 관련
	GameObject bull_BumperObject;
	PlayerBumper_Bullhorn bull_BumperEff;
	#endregion

	#region 스워드 시져 관련
	private PlayerBladewheel bladewheelEffect;
	#endregion

	// SkillUse common effect
	private GameObject skilluseObject;
	private SkillUseEffect skilluseEff;

	// Boss battle sound
	public AudioSource bossStartSound;
	public AudioSource[] weaponSound;
	public AudioSource commonHitSound;
	public AudioSource[] bossHitSound;
	public AudioSource bossLaserSound;

	private BossEnemyManager bossEnemyManager;
	private CameraQuake cameraQuake;

	public bool crossFadeBoss;
	public bool isCleanupBossEffect;
	private float crossFadeTime = 5f;
	/// <summary>
	/// Camera pose for the boss fight. Update pairs it with a field of view of 35 and moves the
	/// camera toward it gradually.
	/// </summary>
	private Vector3 bossCameraPos = new Vector3(0f, 6.502161f, -13.66734f);
	private Vector3 bossCameraAngle = new Vector3(17.62452f, 0f, 0f);
	/// <summary>
	/// Camera pose captured by SetCameraType(Boss); the camera moves back to it after the boss
	/// cross-fade ends.
	/// </summary>
	private Vector3 prevCameraPos;
	private Vector3 prevCameraAngle;
	/// <summary>
	/// isChangeBossCamera drives the camera move in Update. The three flags record which of
	/// position, angle and field of view has reached its goal, and the move finishes only when all
	/// three have.
	/// </summary>
	public  bool isChangeBossCamera;
	private bool isChangeCompletePos;
	private bool isChangeCompleteAngle;
	private bool isChangeCompleteFov;

	private CollectParts collectParts;
	private BossAppearCutin bossAppearCutin;

	/** Enemy cars checked for an edge shot. */
	private ArrayList slashList = new ArrayList();
	/** Price of an emergency oil purchase. */
	private readonly long subOilCost = 1500L;
	/// <summary>
	/// Base per-stage increase used by GetStageWeight; it is also passed to the jump clash score.
	/// </summary>
	private readonly float stageWeight = 0.5f;
	/** Queued sub oil amounts. */
	private Queue<float> subOilQue = new Queue<float>();

	/// <summary>
	/// Item uses whose server request failed with a network error. They are resent once, after the
	/// race-end request, and the queue is then cleared.
	/// </summary>
	private readonly Queue<NetSyncFailItem> m_NetSyncFailItemList = new Queue<NetSyncFailItem>();
	/// <summary>
	/// Queues one failed item use. SendNetUseItem calls this only when the failure was a network
	/// error.
	/// </summary>
	protected void AddNetSyncFailItem(bool isBuyUse, CRSystem.eItemCode eItemCode)
	{
		NetSyncFailItem item = new NetSyncFailItem(isBuyUse, eItemCode);
		m_NetSyncFailItemList.Enqueue(item);
	}
	/// <summary>
	/// One item use to resend: the item code and whether it was a purchase-and-use.
	/// </summary>
	public class NetSyncFailItem
	{
		public bool m_IsBuyUse;
		public CRSystem.eItemCode m_ItemCode;

		public NetSyncFailItem(bool isBuyUse, CRSystem.eItemCode eItemCode)
		{
			m_IsBuyUse = isBuyUse;
			m_ItemCode = eItemCode;
		}
	}

	#region %Vaiables
	/** Rival prolife data. */
	private CRSystem.RankData rivalData = null;
	/** Total Move Length. */
	public float moveLength = 0f;
	/** Player crash character damage. */
	public float damageElapsedTime = 0f;
	/// <summary>
	/// Seconds the pickup icon stays visible; SetItemIcon sets it to 1 and Update hides the icon
	/// when it runs out.
	/// </summary>
	private float showTimeForItemIcon = 0f;
	/** Charge Bumper Accumulate Time * Charge Bumper Duration (SkillBase) Attribute compare is Max and is Accumulate true to +1 CountBumper. */
	protected float chargeBumperAccumTime = 0f;
	/// <summary>
	/// True from a jump or transform press until its animation ends. While it is set, the bounds
	/// shrink to 5%, steering is ignored and speed does not grow.
	/// </summary>
	private bool isJumping = false;
	#region #Value of slipping.
	/// <summary>
	/// Slip recovery state after an oil spot: the length of the current window in seconds, the
	/// screen sides touched during it as bits (1 left, 2 right), and how many windows have passed.
	/// </summary>
	private float recoverySlippedTime = 0f;
	private int recoverySlippedInput = 0;
	private int recoverySlippedCount = 0;
	/// <summary>Slipp received state.</summary>
	public int slipped = 0;
	#endregion

	// Previous frame moving value.
	protected Vector3 prevFramePosition = Vector3.zero;

	/// <summary>
	/// Set by Init and cleared by Clear. While it is false, Update returns early and the pause
	/// button does nothing.
	/// </summary>
	private bool isInitialize = false;
	/// <summary>Game start time check.</summary>
	public bool isGameStart = false;
	public bool isPause = false;
	public bool isTutorial = false;
	public float playTime = 0f;
	#endregion

	#region %Getter/Setter
	/// <summary>
	/// Indices of the equipped skills, filled by _ApplySkillsAbility and sent comma-joined with the
	/// race result.
	/// </summary>
	protected List<int> useSkillList = new List<int>();

	public bool TimeAttackFinishMode
	{
		get { return m_TimeAttackFinishMode; }
		set { m_TimeAttackFinishMode = value; }
	}

	/// <summary>Nitro state check.</summary>
	public bool IsNitroState()
	{
		// Also true during nitroRemainTime, the one-second tail that Update sets when nitroTime
		// runs out, so collisions keep their nitro handling briefly after the boost ends.
		if (nitroTime > 0f || nitroRemainTime > 0f) return true;
		return false;
	}

	/// <summary>Hyper booster state check.</summary>
	public bool IsHyperBooster()
	{
		// Hyper booster counts only while nitro is active, even if isHyperBooster is still set.
		return IsNitroState() && isHyperBooster;
	}

	/// <summary>Bullhorn bumper state check.</summary>
	public bool IsBullHornBumperState()
	{
		if (bullHornTime > 0f) return true;
		return false;
	}

	/// <summary>Blade wheel time check.</summary>
	public bool IsBladeWheelState()
	{
		if (bladeWheelTime > 0f) return true;
		return false;
	}

	/// <summary>Money monster state check.</summary>
	public bool IsMoneyScoreState()
	{
		if (moneyScoreTime > 0f) return true;
		return false;
	}

	/// <summary>
	/// Group key of the last jewel picked up; Init clears it.
	/// </summary>
	public string jewelLastSuccessGroupKey = string.Empty;
	#endregion

	#region %Method
	private static Player mInst = null;
	/// <summary>
	/// Creates the player from the Car/Player resource the first time this is read and keeps it
	/// across scene loads. Later reads return the same component.
	/// </summary>
	public static Player instance
	{
		get
		{
			if (mInst == null)
			{
				GameObject obj = Instantiate(Resources.Load("Car/Player")) as GameObject;
				DontDestroyOnLoad(obj);
				mInst = obj.GetComponent<Player>();
			}
			return mInst;
		}
	}

	/// <summary>Change player body model.</summary>
	/// <param name="_carName">Car name</param>
	/// <param name="_classType">Car class type</param>
	public void ChangePlayerModel(string _carName, CRSystem.eCarClassType _classType) {
		// Swaps the car body. The old body and its cached components are dropped, a new body is
		// built, and its data, effects and collider are looked up again.
		carName = _carName;
		userCarClassType = _classType;

		mTrans.localPosition = Vector3.zero;
		mTrans.localScale = Vector3.one;
		mTrans.localRotation = Quaternion.identity;
		// playerEffect hangs under the old body's effect object, so it is moved back under the
		// player before the body is destroyed. Otherwise it would be destroyed together with the
		// body.
		if (body != null) {
			baseData = null;
			playerCarData = null;
			mCollider = null;
			effectManager = null;
			playerEffect.transform.parent = mTrans;
			playerEffect.transform.localRotation = Quaternion.identity;
			playerEffect.transform.localPosition = Vector3.zero;
			DestroyImmediate(body);
			body = null;
		}
		// MakePlayerModel sets body. The lookups below read from the new body and from the bumper,
		// bull horn and skill-use objects, so those objects must already exist; Init creates them
		// before calling this method.
		MakePlayerModel();

		baseData = body.GetComponentInChildren<BaseData>();
		playerCarData = body.GetComponentInChildren<PlayerCarData>();
		effectManager = body.GetComponentInChildren<EffectManager>();
		changeTexMgr = body.GetComponentInChildren<ChangeTextureMaterial>();
		bumperEffect = bumperObject.GetComponentInChildren<PlayerBumper>();
		bull_BumperEff = bull_BumperObject.GetComponentInChildren<PlayerBumper_Bullhorn>();
		bladewheelEffect = playerEffect.GetComponentInChildren<PlayerBladewheel>();

		skilluseEff = skilluseObject.GetComponentInChildren<SkillUseEffect>();

		effectManager.Setting();

		baseData.ResetLink();

		// The robot model starts hidden, with its race animation already set for when it is shown.
		if(baseData.robot != null)
		{
			baseData.PlayRobot(BaseData.eAnimName.race);
			NGUITools.SetActive(baseData.robot, false);
		}

		mCollider = body.GetComponentInChildren<Collider>();

		// Effects follow the new body by being reparented to its default effect point at zero
		// offset.
		playerEffect.transform.parent = effectManager.defaultEffectObject.transform;
		playerEffect.transform.localPosition = Vector3.zero;
		playerEffect.transform.localRotation = Quaternion.identity;
	}


	/// <summary>Make player car model from the asset bundle: Player_{CarName}_{ClassType}, with _LOW on low quality.</summary>
	private GameObject MakePlayerModel() {
		// Builds the asset name from the car name and class, e.g. car X, class C and low quality
		// give Player_X_C_LOW. The Phantom car with driver number 12 gets a Pumpkin variant
		// instead. The body is loaded from that car's asset bundle and parented under the player.
		if (carName == "Phantom") {
			if (driverNo == 12) {
				string name = string.Format("Player_{0}_Pumpkin_{1}", carName , userCarClassType.ToString());
				if (CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) name += "_LOW";
				body = Instantiate(AssetBundleManager.instance.GetResourceGameObject(carName, name)) as GameObject;
			} else {
				string name = string.Format("Player_{0}_{1}", carName , userCarClassType.ToString());
				if (CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) name += "_LOW";
				body = Instantiate(AssetBundleManager.instance.GetResourceGameObject(carName, name)) as GameObject;
			}
		} else {
			string name = string.Format("Player_{0}_{1}", carName, userCarClassType.ToString());
			if (CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) name += "_LOW";
			body = Instantiate(AssetBundleManager.instance.GetResourceGameObject(carName, name)) as GameObject;
		}
		// Each new body gets an EffectManager, which ChangePlayerModel then reads back with
		// GetComponentInChildren.
		body.AddComponent("EffectManager");
		body.SetParent(gameObject);
		body.InitTransform();
		return body;
	}


	/// <summary> Release player car model.  </summary>
	public void ReleasePlayerModel() {
		if (body) {
			DestroyImmediate(body);
			body = null;
		}
	}



	/// <summary>Initialize singleton. </summary>
	private void Awake()
	{
		// Caches the transform. If the Pony car in class C is the one selected at load time, the
		// horse clips replace the engine and jump sounds; Init makes this choice again through
		// ResetPonySounds once the car is known.
		mTrans = transform;

		AudioSource[] audioSounds = GetComponents<AudioSource>();
		foreach (AudioSource audioSound in audioSounds)
		{
			if (audioSound.clip.name == "horsehoof")
			{
				if (CRSystem.instance.選択中の車両名 == "Pony")
				{
					CarDynamicData cardata = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.選択中の車両名);
					if (cardata.userCarClassType == CRSystem.eCarClassType.C)
					{
						accelSound = audioSound;
						accel2Sound = audioSound;
					}
				}
			}
			else if (audioSound.clip.name == "ChaChaCha_ Horses_Jump")
			{
				if (CRSystem.instance.選択中の車両名 == "Pony")
				{
					CarDynamicData cardata = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.選択中の車両名);
					if (cardata.userCarClassType == CRSystem.eCarClassType.C)
					{
						jumpSound = audioSound;
					}
				}
			}
		}

		name = "Player";
	}

	/// <summary>Master setup of player. </summary>
	public void Init()
	{
		// Resets the race state and rebuilds the player from the selected car. Everything
		// GameStart and Update use is set up here.
		ResetCryptoValue();

		// Use the item list.
		itemUseList = null;
		itemUseList = new System.Text.StringBuilder();

		// A new queue drops refills left from the previous race before the driver and item
		// abilities add their own.
		subOilQue = new Queue<float>();

		// Ability and ItemOption are reset first, because the driver, skill and equipment bonuses
		// below are added onto them.
		Ability.Init();

		ItemOption.Init();

		m_CurrentPlayMode = CRSystem.instance.選択中のプレイレベル;
		CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.選択中の車両名);
		carName = carDynamicData.carName;
		carIndex = carDynamicData.index;
		userCarClassType = carDynamicData.userCarClassType;
		// Sound sources are chosen again now that the car name and class are known.
		ResetPonySounds();

		string path = "PlayerEffect";
		if (CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) path = path + "_Low";
		
		// The effect, bumper, bull horn and skill-use objects are created before
		// ChangePlayerModel, which looks up components inside them.
		playerEffect = Instantiate(AssetBundleManager.instance.GetResourceBasicObject("PlayerEffect", path)) as GameObject;
		NGUITools.SetActive(playerEffect, true);
		playerEffect.SetParent(this.gameObject);

		bumperObject = Instantiate(ResourceByOption.Load("Car/PlayerBumper")) as GameObject;
		bumperObject.SetParent(playerEffect);

		bull_BumperObject = Instantiate(ResourceByOption.Load("Car/PlayerBumper_Bullhorn")) as GameObject;
		bull_BumperObject.SetParent(playerEffect);

		skilluseObject = Instantiate(ResourceByOption.Load("Car/Effect_Part_Skill_Use")) as GameObject;
		skilluseObject.SetParent(playerEffect);

		ChangePlayerModel(carName, userCarClassType);
		CarData.InfoDB.CarData.CarClassData currentCarClassData = carDynamicData.currentClassData;
		baseData.weight = carDynamicData.carWeight;
		baseData.maxSpeed = (int)currentCarClassData.maxSpeed;
		
		playerCarData.speedLevelUp = carDynamicData.speedLevel;
		playerCarData.accelerationLevelUp = carDynamicData.accelLevel;
		playerCarData.oilmileageLevelUp = carDynamicData.oilLevel;
		playerCarData.speedPerSecond = currentCarClassData.speedPerSecond;
		playerCarData.oilMileage = currentCarClassData.oilMileage;
		playerCarData.nextStepSpeed = currentCarClassData.nextStepSpeed;
		playerCarData.NS_SpeedPerSecond = currentCarClassData.nextSpeedPerSecond;

		baseData.Play(BaseData.eAnimName.race);

		mTrans.localPosition = new Vector3(0f, 0f, -2f);
		// The car starts 2 units back, at a quarter of its class maximum speed, e.g. 50 for a
		// maximum of 200.
		speed = baseData.maxSpeed * 0.25f;
		SetTargetSpeed();
		playerCarData.Calc(speed);
		prevFramePosition = mTrans.localPosition;

		PlayParticleEffect(effectManager.speed, true);
		PlayParticleEffect(effectManager.taillightLeft, true);
		PlayParticleEffect(effectManager.taillightRight, true);

		Input.multiTouchEnabled = true;

		damageElapsedTime = 0f;
		moveLength = 0f;
		skillIconList = FindObjectOfType(typeof(SkillIconList)) as SkillIconList;

		// Cleared before the skill pass so skills from an earlier race are not reported again.
		useSkillList.Clear();
		// Apply driver ability.
		_ApplyDriverAbility();
		// Apply active, passive skill ability.
		_ApplySkillsAbility(carDynamicData.skillData, SkillDefines.eSlotType.Origin);
		_ApplySkillsAbility(carDynamicData.skillData, SkillDefines.eSlotType.Addtion);
		// Reset before _ApplyItemOption so an earlier race's turbo grade does not carry over.
		equipAccelGrade = EquipItemDefines.eItemGrade.NONE;
		itemOptionIconUI = FindObjectOfType(typeof(EquipItemSkillList)) as EquipItemSkillList;
		// Apply Item Option.
		_ApplyItemOption();

		if (CRSystem.instance.currentItemCount != null) {
			// An owned emergency item becomes one free refill offer, and owned turbos are capped
			// at 5 for this race.
			hasEmergencyItem = CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.Emergency) > 0;
			turboCount = Mathf.Min(CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.Turbo), 5);
		}

#region #Change ...
		// Time attack scrolls its own background through TimeAttackManager, so the scene
		// background is looked up only in the other modes.
		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			background = FindObjectOfType(typeof(Background)) as Background;
		}
#endregion

		isInitialize = true;
		isGameStart = false;
		isPause = false;
		isTutorial = false;
		slipped = 0;
		recoverySlippedTime = 0f;
		recoverySlippedInput = 0;
		recoverySlippedCount = 0;
		isJumping = false;

		// The random bonus range comes from the driver ability or from a type-1 synergy, so it is
		// drawn only after both have been applied.
		bonusTotalScore = CarCalculation.RandomTotalScore(Ability.m_AddTotalScoreMin, Ability.m_AddTotalScoreMax);
		playTime = 0f;
		scaleChangeTime = 1f;
		chargeBumperAccumTime = 0f;
		jewelLastSuccessGroupKey = string.Empty;

		baseData.SetDirection(BaseData.eDirection.Front);


		PlayParticleEffect(effectManager.magnet, false);
		PlayParticleEffect(effectManager.nitro, false);
		PlayParticleEffect(effectManager.hyperboosterLeft, false);
		PlayParticleEffect(effectManager.hyperboosterRight, false);
		PlayParticleEffect(effectManager.sparkFront, false);
		PlayParticleEffect(effectManager.sparkLeft, false);
		PlayParticleEffect(effectManager.sparkRight, false);
		PlayParticleEffect(effectManager.slipStream, false);
		PlayParticleEffect(effectManager.shadowEF, false);
		PlayParticleEffect(effectManager.bigEF, false);
		PlayParticleEffect(effectManager.dustSoil, false);

		PlayParticleEffect(effectManager.bubbleEffect, false);
		PlayParticleEffect(effectManager.bladeWheel, false);
		PlayParticleEffect(effectManager.beamDamage, false);
		PlayParticleEffect(effectManager.bombDamage, false);
		PlayParticleEffect(effectManager.gun, false);

		PlayParticleEffect(effectManager.turboC, false);
		PlayParticleEffect(effectManager.turboB, false);
		PlayParticleEffect(effectManager.turboA, false);
		PlayParticleEffect(effectManager.turboS, false);

		turboSprite = GameObject.Find("PTTurboCount").GetComponent<SortNumericSprite>();
		turboSprite.SetNumericSprite(turboCount);

		m_TimeAttackTimer = (TimeAttackTimer)FindObjectOfType(typeof(TimeAttackTimer));
		m_TimeAttackBestRecord = (TimeAttackBestRecord)FindObjectOfType(typeof(TimeAttackBestRecord));
		m_timeAttackRapTime = (TimeAttackSectionRapTime)FindObjectOfType(typeof(TimeAttackSectionRapTime));

		// Score, coin and rival HUD exists only outside time attack, where the time attack timer,
		// best record and lap time are hidden. In time attack the timer and best record are shown
		// and the lap time stays hidden.
		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			coinSprite = GameObject.Find("PTgold").GetComponent<SortNumericSprite>();
			coinSprite.SetNumericSprite(0);
			rivalRecordSprite = GameObject.Find("Numeric_RivalScore").GetComponent<SortNumericSprite>();
			rivalRankSprite = GameObject.Find("Numeric_RivalRank").GetComponent<SortNumericSprite>();
			rivalRecordSprite.SetNumericSprite(0);
			rivalRankSprite.SetNumericSprite(0);
			rivalNickname = GameObject.Find("RivalNicknameLabel").GetComponentInChildren<UILabel>();
			rivalNickname.text = string.Empty;
			defaultRivalPhoto = GameObject.Find("DefaultRivalPhoto").GetComponentInChildren<UISprite>();
			rivalPhoto = GameObject.Find("RivalPhoto").GetComponentInChildren<UITexture>();
			defaultRivalPhoto.enabled = true;
			rivalPhoto.enabled = false;

			meterSprite = GameObject.Find("TxtFont").GetComponent<SortNumericSprite>();
			meterSprite.SetNumericSprite(0);

			NGUITools.SetActive(m_TimeAttackTimer.gameObject, false);
			NGUITools.SetActive(m_TimeAttackBestRecord.gameObject, false);
			NGUITools.SetActive(m_timeAttackRapTime.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(m_TimeAttackTimer.gameObject, true);
			NGUITools.SetActive(m_TimeAttackBestRecord.gameObject, true);
			NGUITools.SetActive(m_timeAttackRapTime.gameObject, false);
		}

		speedSprite = GameObject.Find("TxtSpeed").GetComponent<SortNumericSprite>();
		speedSprite.SetNumericSprite(0);

		premiumOil = GameObject.Find("HUDEco").GetComponent<HUDEco>();
		frontSensor = GameObject.Find("HUDSensor").GetComponent<HUDSensor>();
		mulsoOneShot = GameObject.Find("HUDPow").GetComponent<HUDPow>();

		centerItemButton = FindObjectOfType(typeof(CenterItemButton)) as CenterItemButton;
		centerItemButton.UnVisible();

		pauseButton = GameObject.Find("BTStop").GetComponent<UICheckbox>();
		changeCamera = GameObject.Find("Camera_Checkbox").GetComponent<ChangeCamera>();

		leftButton = GameObject.Find("LeftHandle");
		rightButton = GameObject.Find("RightHandle");

		UIButtonMessage jumpButton = GameObject.Find("PTJumpButton").GetComponent<UIButtonMessage>();
		jumpButton.target = gameObject;

		getItemIcon = GameObject.Find("GetItemIcon").GetComponentInChildren<UISprite>();
		getItemIcon.alpha = 0f;
		showTimeForItemIcon = 0f;

		m_ResultManager = GameObject.Find("ResultManager");

		m_ResultManager.GetComponent<ResultManager>().HideResult();

		collectParts = GameObject.Find("CollectParts").GetComponent<CollectParts>();

		bossAppearCutin = GameObject.Find("BossAppearCutin").GetComponent<BossAppearCutin>();


		pauseObject = GameObject.Find("Pause");
		NGUITools.SetActive(pauseObject, false);
		pauseObject.transform.localPosition = new Vector3(0f, 0f, -35f);

		bumperEffect.SetBumperCount(Ability.m_BumperCount);

		#region 불황 관련
		// The bull horn starts off. If equipment gives it a cooldown, it is switched on at once
		// for duration plus weight/500 plus the add-time sub option, e.g. 5 + 1000/500 + 1 = 8
		// seconds for a car weighing 1000. The normal bumper is hidden while the horn is on.
		bull_BumperEff.SetBullhornBumper(false);

		if (0 < ItemOption.m_fBullHornBumper_CoolTime)
		{
			if (Glocalization.instance.spec.isDebugLog) { Debug.Log("cooltim : " + ItemOption.m_fBullHornBumper_CoolTime); }

			bullHornCoolTime = ItemOption.m_fBullHornBumper_CoolTime;
			bullHornTime = ItemOption.m_fBullHornBumper_Duration + baseData.weight / 500 + ItemOption.m_BullBumperAddTime;

			bull_BumperEff.SetBullhornBumper(IsBullHornBumperState());
			bumperEffect.SetShowBumper(!IsBullHornBumperState());

			_OnItemOptionEvent(EquipItemDefines.eMainOptionType.BullHornBumper, true, false);
		}
		#endregion

		itemGroup = FindObjectOfType(typeof(ItemGroup)) as ItemGroup;
		// Racing is capped at 30 frames per second; pause and game over lift the cap by setting
		// -1.
		Application.targetFrameRate = 30;

#region #ChaChaEffect
		GameObject effect = GameObject.Find("ChaEffect");
		if (effect != null) chaEffect = effect.GetComponent<ChaEffect>();
		else chaEffect = null;

		effect = GameObject.Find("ChaChaEffect");
		if (effect != null) chachaEffect = effect.GetComponent<ChaChaEffect>();
		else chachaEffect = null;
#endregion

		cutin = FindObjectOfType(typeof(Cutin)) as Cutin;
		int carModel = _GetCutinModel();
		cutin.Build(carModel);
		oilLengthUI = FindObjectOfType(typeof(OilLengthUI)) as OilLengthUI;

		checkpointNumber = FindObjectOfType(typeof(CheckPointNumber)) as CheckPointNumber;
		chaComboNumber = FindObjectOfType(typeof(ChaComboNumeric)) as ChaComboNumeric;
		rivalTimer = FindObjectOfType(typeof(RivalTimer)) as RivalTimer;
		tutorialMgr = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
		tutorialMgr.transform.localPosition = new Vector3(0f, 0f, -1f);
		uiMgr = FindObjectOfType(typeof(UIManager)) as UIManager;

		baseData.isTransformRobot = false;
		NGUITools.SetActive(baseData.model, true);
		if (baseData.robot != null) {
			NGUITools.SetActive(baseData.robot, false);
		}

		mTrans.localScale = Vector3.one;
		// Material 0 is the plain car. Elsewhere in this class, 1 is used for shadow and 2 for the
		// robot form.
		changeTexMgr.SetMaterial(0);

		mCollider = body.GetComponentInChildren<Collider>();

		// The first rival is picked before the race so GameStart can show their name.
		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack) FindNextRival();
		m_SynergyUI = FindObjectOfType(typeof(SynergyUIEffect)) as SynergyUIEffect;

		// Restores the camera last saved by SetCameraType, defaulting to A.
		SetCameraType((ChangeCamera.eType)PlayerPrefs.GetInt("CameraType", (int)ChangeCamera.eType.A));

		currentStageWeight = 0.5f;
		GC.Collect();
		m_TimeAttack_PassPinishLine = false;
		m_DontDestroyObj = false;
		m_ResistanceCrash = true;
		addMaxSpeedFactor = 0f;

		isChangeBossCamera = false;
		BossDataBase.instance.ClearGainUnlockPoint();
		weaponSound[1].Stop();

		// The time attack manager is created from its prefab only for a time attack game.
		if (CRSystem.instance.選択中のリザルト == CRSystem.eMode.Game && m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack)
		{
			GameObject prefab = Instantiate(Resources.Load("Prefabs/TimeAttackPrefab/TimeAttackManager")) as GameObject;
			m_TimeAttackManager = prefab.GetComponent<TimeAttackManager>();
			m_TimeAttackManager.InitManager();
		}

		cameraQuake = Camera.mainCamera.GetComponent<CameraQuake>();
	}

	/// <summary>
	/// Maps four car names to fixed cutin model numbers; every other car uses the driver number.
	/// </summary>
	private int _GetCutinModel()
	{
		int result;

		if (carName == "Poli")
		{
			result = 20;
		}
		else if (carName == "Amber")
		{
			result = 21;
		}
		else if (carName == "Roy")
		{
			result = 22;
		}
		else if (carName == "helly")
		{
			result = 23;
		}
		else
		{
			result = driverNo;
		}
		return result;
	}

	/// <summary>
	/// Synergy applies only when the driver's synergy car is the current car. Type 1 fixes the
	/// random total score bonus to the synergy value, so 500 makes both min and max 500. Type 2
	/// stores the value in synergyBonus, and other types change nothing. With a different car,
	/// synergyBonus is set to 0.
	/// </summary>
	private void _CalcSynergy(DriverData driverData)
	{
		if (driverData.synergyCar == carIndex)
		{
			switch (driverData.synergyType)
			{
				case 1:
					Ability.m_AddTotalScoreMin = (int)driverData.synergyValue;
					Ability.m_AddTotalScoreMax = (int)driverData.synergyValue;
					break;
				case 2:
					synergyBonus = driverData.synergyValue;
					break;
			}
		}
		else
		{
			synergyBonus = 0f;
		}
	}

	/// <summary>Apply driver ability for each status.</summary>
	private void _ApplyDriverAbility()
	{
		// Adds the driver's bonuses onto Ability. The crash penalty factor is reduced, so a larger
		// driver value softens crashes. The total score bonus range is replaced, not added. A sub
		// oil type queues one reserved refill of 16 or 18.
		DriverData driverData = DriverDataBase.inst.GetDriverDataFromClientIndex(driverNo);

		Ability.m_MagnetLength += driverData.driverAbility.magnetLength;
		Ability.m_CrashPenaltyFactor -= driverData.driverAbility.crashPenaltyFactor;
		Ability.m_SubOilCount += driverData.driverAbility.subOilCount;
		switch ((DriverAbility.OilType)driverData.driverAbility.subOilType)
		{
			case DriverAbility.OilType.None: break;
			case DriverAbility.OilType.SubOil:
				subOilQue.Enqueue(16);
				break;
			case DriverAbility.OilType.SubOilEx:
				subOilQue.Enqueue(18);
				break;
		}
		Ability.m_LimitBumperCount += driverData.driverAbility.limitBumperCount;
		Ability.m_BumperCount += driverData.driverAbility.bumperCount;
		Ability.m_AddTotalScoreMin = driverData.driverAbility.addTotalScoreMin;
		Ability.m_AddTotalScoreMax = driverData.driverAbility.addTotalScoreMax;
		Ability.m_GoldGainFactor += driverData.driverAbility.goldGainFactor;
		Ability.m_AddSkillLevel += driverData.driverAbility.addSkillLevel;

		_CalcSynergy(driverData);
	}

	/// <summary>Applies parameters for ability.</summary>
	/// <param name="carSkillData">Car skill data.</param>
	/// <param name="slotType">Skill slot type.</param>
	private void _ApplySkillsAbility(CarSkillData carSkillData, SkillDefines.eSlotType slotType)
	{
		// Each skill in the slot has every action result equipped into Ability at the skill's
		// level. Then one icon is added per skill, labelled with the ability type of its first
		// result and shown at the skill level plus the driver's added skill level. A skill with no
		// results passes -1 as its ability type.
		IEnumerator enumerator = carSkillData.GetEquipSkillContainerEnumerator(slotType);
		while (enumerator.MoveNext())
		{
			SkillDynamicData skill = enumerator.Current as SkillDynamicData;

			List<Skill.ActionResultData> ar_lst = skill.staticData.actionData.actionResultDataList;

			int flag = -1;
			foreach(Skill.ActionResultData ard in ar_lst)
			{
				if (flag == -1)
				{
					flag = (int)ard.abilityType;
				}
				Ability.EquipAbility(ard, skill.level);
			}
			if (Glocalization.instance.spec.isDebugLog) Debug.Log(((SkillDefines.eAbilityType)flag).ToString());
			skillIconList.AddData((SkillDefines.eAbilityType)flag, skill.staticData.iconFileName, skill.level + Ability.m_AddSkillLevel);
			// use skill list
			useSkillList.Add(skill.index);
		}
	}

	/// <summary>Applies user item ability.</summary>
	private void _ApplyItemAbility()
	{
		// Applies consumed pre-race items once, from GameStart; entries not marked used are
		// skipped. Oil, acceleration and sensor factors add up, double gold sets the gold factor
		// to 2 outright, and emergency items add a reserved refill of 18 or 16. Nitro items start
		// a boost at once, for half the time in time attack, so 30 seconds becomes 15.
		if (0 < CRSystem.instance.itemList.Count)
		{
			foreach (CRSystem.ItemUnit item in CRSystem.instance.itemList)
			{
				CRSystem.eItemCode itemCode = (CRSystem.eItemCode)item.itemCode;
				if (false == item.used) continue;
				switch (itemCode)
				{
					case CRSystem.eItemCode.BestOil:
					case CRSystem.eItemCode.TB_BestOil:
						Ability.m_OilConsumeFactor += 0.6f;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_BestOil or BestOil : 0.6");
						SetEcoUI(itemCode); // Eco economical bandwidth.
						break;
					case CRSystem.eItemCode.TB_NosEx:
					{
						if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
						{
							_DoNitroItem(30f);
						}
						else
						{
							_DoNitroItem(15f);
						}
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_NosEx : 30");
						break;
					}
					case CRSystem.eItemCode.TB_Nos:
					{
						if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
						{
							_DoNitroItem(15f);
						}
						else
						{
							_DoNitroItem(7.5f);
						}
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_Nos : 15");
						break;
					}
					case CRSystem.eItemCode.TB_OneShotEx:
						Ability.m_AccelAddFactor += 0.4f;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_OneShotEx : 0.4");
						SetOneShotUI(itemCode); // Exhaustive
						break;
					case CRSystem.eItemCode.OneShot:
					case CRSystem.eItemCode.TB_OneShot:
						Ability.m_AccelAddFactor += 0.2f;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_OneShot or OneShot : 0.2");
						SetOneShotUI(itemCode); // Exhaustive
						break;
					case CRSystem.eItemCode.TB_FrontSensorEx:
						Ability.m_FrontSensorFactor += 0.6f;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_FrontSensorEx : 0.6");
						FrontSensorUI(itemCode); // Front sensor
						break;
					case CRSystem.eItemCode.FrontSensor:
					case CRSystem.eItemCode.TB_FrontSensor:
						Ability.m_FrontSensorFactor += 0.5f;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_FrontSensor or FrontSensor : 0.5");
						FrontSensorUI(itemCode); // Front sensor
						break;
					case CRSystem.eItemCode.TB_DoubleGold:
						Ability.m_GoldGainFactor = 2;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_DoubleGold : 2.0");
						break;
					case CRSystem.eItemCode.TB_Magnet:
						Ability.m_MagnetLength += 5f;
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_Magnet : 5.0");
						break;
					case CRSystem.eItemCode.TB_EmergencyEx:
						Ability.m_SubOilCount += 1;
						subOilQue.Enqueue(18);
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_EmergencyEx : 18");
						break;
					case CRSystem.eItemCode.TB_Emergency:
						Ability.m_SubOilCount += 1;
						subOilQue.Enqueue(16);
						if (Glocalization.instance.spec.isDebugLog) Debug.Log("[Item Ability] TB_Emergency : 16");
						break;
				}
			}
		}
	}

	/// <summary>Set Eco UI visibility.</summary>
	/// <param name="_itemCode">Registerred item code.</param>
	private void SetEcoUI(CRSystem.eItemCode _itemCode)
	{
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("SetEcoUI In >> _itemCode : " + _itemCode.ToString());
		premiumOil.SetUI(_itemCode);
	}

	/// <summary>Set OneShot UI visibility.</summary>
	/// <param name="_itemCode">Registerred item code.</param>
	private void SetOneShotUI(CRSystem.eItemCode _itemCode)
	{
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("SetOneShotUI In >> _itemCode : " + _itemCode.ToString());
		mulsoOneShot.SetUI(_itemCode);
	}

	/// <summary>Set frontal sensor UI visibility.</summary>
	/// <param name="_itemCode">Registerred item code.</param>
	private void FrontSensorUI(CRSystem.eItemCode _itemCode)
	{
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("FrontSensorUI In >> _itemCode : " + _itemCode.ToString());
		frontSensor.SetUI(_itemCode);
	}

	/// <summary>Per frame update.</summary>
	// Update is called once per frame.
	private void Update()
	{
		// Runs in a fixed order. Input sets the target lane before speed and movement are
		// computed, collisions are tested after the car has moved, and the position is stored near
		// the end so that side crashes in the next frame can roll back to it.
		_SecurityMemoryVerify();

		// Pause and tutorial stop the whole frame, timers included.
		if (isPause || isTutorial) return;
		if (!isInitialize) return;

		float deltaTime = Time.deltaTime;
		#region #GAMEOVER.
		// Game over check. With speed and oil both at zero, a LastCha nitro is spent first as a
		// rescue; otherwise the race is cleared and the result is sent.
		if (speed == 0f && oil == 0f)
		{
			if (m_TimeAttack_PassPinishLine == false)
			{
				float nitroDuration = Ability.m_LastNitroDuration;

				// Setting the duration to 0 lets this rescue happen only once per race. In boss
				// mode the rescue also arms lastNitroTime, after which oil is forced back to 0.
				if (nitroDuration > 0f)
				{
					if (isBossMode)
					{
						lastNitroTime = nitroDuration;
						isLastNitro = true;
					}

					_DoNitroItem(nitroDuration);
					Ability.m_LastNitroDuration = 0;
					_OnSkillIconEvent(SkillDefines.eAbilityType.LastNitroDuration, true, true);
					return;
				}

				// Clear sets isInitialize to false, so later frames return early. From here, the
				// game end is sent only when the center item button's ShowTime() is not positive.
				Application.targetFrameRate = -1;
				Clear();

				int score;
				if (CRSystem.instance.GetMyInfo(m_CurrentPlayMode) != null)
				{
					score = CRSystem.instance.GetMyInfo(m_CurrentPlayMode).score;
				}
				else
				{
					score = 0;
				}

				// The end voice plays when totalResultScore is not above the stored score for this
				// mode; when there is no stored info, the stored score counts as 0.
				if (totalResultScore <= score) {
					cutin.PlayVoice(Cutin.eVoiceType.END);
				}

				if (centerItemButton.ShowTime() <= 0) SendGameEnd();
				return;
			}

			// After the time attack goal, the race ends as soon as the car stops. SendGameEnd
			// ignores repeated calls once isGameStart is false.
			SendGameEnd();
		}
		#endregion

		// A jump ends when its animation stops. A robot car uses its transform animations instead:
		// when robot2car finishes, the car model, effect parent, material, collider and engine
		// sounds are restored; when car2robot finishes, only the landing sound plays.
		if (isJumping)
		{
			if (baseData.robot == null) {
				if (! baseData.IsPlaying(BaseData.eAnimName.jump)) {
					isJumping = false;
				}
			} else {
				if (baseData.isTransformRobot == false)
				{
					if (baseData.IsPlayingRobot(BaseData.eAnimName.robot2car) == false)
					{
						isJumping = false;

						playerEffect.transform.parent = effectManager.defaultEffectObject.transform;
						playerEffect.transform.localPosition = Vector3.zero;
						playerEffect.transform.localRotation = Quaternion.identity;

						NGUITools.SetActive(baseData.robot, false);
						NGUITools.SetActive(baseData.model, true);
						// Keeps material 1 if it is the selected texture, otherwise uses the plain
						// car material 0.
						if (changeTexMgr.selectTexure == 1) {
							changeTexMgr.SetMaterial(1);
						} else {
							changeTexMgr.SetMaterial(0);
						}
						mCollider = GetComponentInChildren<Collider>();
						AudioSource.PlayClipAtPoint(GetComponentInChildren<JumpLanding>().landingClip, Vector3.zero);
						accelSound.Play();
						accel2Sound.Play();
					}
				}
				else
				{
					if (baseData.IsPlayingRobot(BaseData.eAnimName.car2robot) == false)
					{
						AudioSource.PlayClipAtPoint(GetComponentInChildren<JumpLanding>().landingClip, Vector3.zero);
						isJumping = false;
					}
				}
			}
		}

		// A last-chance nitro in boss mode lasts lastNitroTime. When it runs out, oil is set to 0
		// so the game over check fires again, this time with the rescue already spent.
		if (isLastNitro)
		{
			lastNitroTime -= deltaTime;
			if (lastNitroTime <= 0f)
			{
				oil = 0;
				isLastNitro = false;
			}
		}

		_OnInput();

		// Slipstream. With no nitro and no stun, an enemy up to 35 units ahead in the same lane
		// grows accelKeepTime by deltaTime times SlashKeepFactor, e.g. 0.033 s × 1.5 adds about
		// 0.05 s per frame.
		if (!IsNitroState() && damageElapsedTime == 0f && IsAirResistance() && nitroTime == 0)
		{
			accelKeepTime += deltaTime * Ability.m_SlashKeepFactor;
			_OnSkillIconEvent(SkillDefines.eAbilityType.SlashKeepFactor, true, false);
			OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial1);
		}
		float addAccelerate = 0;
		// While accelKeepTime is positive the car gets an extra acceleration of 5. An equipped
		// turbo item raises it to 5 × (1 + f + f × 100 / weight), e.g. f = 0.2 and weight 1000
		// give 6.1. Once the window is empty, the turbo effects and state are switched off.
		if (accelKeepTime > 0) {
			if (isAccelItemOn)
			{
				addAccelerate = 5.0f * (1 + (ItemOption.m_fAddAccelspeed + ItemOption.m_fAddAccelspeed * 100 / baseData.weight));
			}
			else
			{
				addAccelerate = 5.0f;
			}
			// The boost sound restarts at pitch 0, and later frames raise its pitch by 1.5 per
			// second up to 2.
			if (!boostSound.isPlaying && !isAccelItemOn) {
				boostSound.Play();
				boostSound.pitch = 0.0f;
			}
		} else {
			if (boostSound.isPlaying) {
				boostSound.Stop();
			}
			isAccelItemOn = false;

			PlayParticleEffect(effectManager.turboC, false);
			PlayParticleEffect(effectManager.turboB, false);
			PlayParticleEffect(effectManager.turboA, false);
			PlayParticleEffect(effectManager.turboS, false);
			_OnItemOptionEvent(EquipItemDefines.eMainOptionType.AddAccelspeed, false, false);
		}

		_CalcSpeed(addAccelerate);
		_OnTransform();
		_OnCollision();

		float curSpd = speed;
		speedSprite.SetNumericSprite((int)curSpd);

		// Accelerate engine sound control.
		SetAccelPitch(curSpd);

		if (boostSound.isPlaying) {
			boostSound.pitch = Mathf.Min(boostSound.pitch + deltaTime * 1.5f, 2.0f);
		}

		if (damageElapsedTime > 0f)
		{
			damageElapsedTime -= deltaTime;
			damageElapsedTime = Mathf.Max(damageElapsedTime, 0f);
		}

		// accelKeepTime drains only without nitro. When it reaches zero, the forward offset and
		// the edge-shot combo reset, so a combo lasts only while acceleration is kept alive.
		float curDur = accelKeepTime;

		if (curDur > 0f && !IsNitroState())
		{
			curDur -= deltaTime;

			if (curDur <= 0f)
			{
				curDur = 0f;
				forwardOffset = 0f;
				chaCombo = 0;

				if (isAccelItemOn)
				{
					isAccelItemOn = false;

					PlayParticleEffect(effectManager.turboC, false);
					PlayParticleEffect(effectManager.turboB, false);
					PlayParticleEffect(effectManager.turboA, false);
					PlayParticleEffect(effectManager.turboS, false);
					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.AddAccelspeed, false, false);
				}
			}

			accelKeepTime = curDur;
		}

		//Hyper Booster : Player Speed Upper
		curDur = nitroTime;

		// When nitroTime ends, nitroRemainTime is set to 1, leaving a one-second tail during which
		// IsNitroState stays true while _CalcSpeed counts it down. Hyper booster and the nitro
		// effects stop at once.
		if (curDur > 0f)
		{
			curDur -= deltaTime;

			if (curDur <= 0f)
			{
				curDur = 0f;
				nitroTime = 0;

				nitroRemainTime = 1;

				if (IsHyperBooster())
				{
					PlayParticleEffect(effectManager.hyperboosterLeft, false);
					PlayParticleEffect(effectManager.hyperboosterRight, false);

					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.HyperBooster, false, false);

					isHyperBooster = false;
					hyperboosterSound.Stop();
				}
				PlayParticleEffect(effectManager.nitro, false);
				PlayParticleEffect(effectManager.bubbleEffect, false);
			}

			if (IsHyperBooster())
			{
				itemOptionIconUI.SetTime(EquipItemDefines.eMainOptionType.HyperBooster, curDur, false);
			}

			nitroTime = curDur;
		}

		#region #Used skill : Bullhorn
		// Bull horn cycle outside boss mode. The active time drains only after the start; when it
		// ends, a cooldown of m_fBullHornBumper_CoolTime begins and the normal bumper count is
		// shown again.
		if (IsBullHornBumperState() && (isGameStart) && !isBossMode)
		{
			curDur = bullHornTime;

			if (0 < curDur)
			{
				curDur -= deltaTime;

				if (curDur <= 0f)
				{
					curDur = 0f;
					bullHornTime = 0;

					bullHornCoolTime = ItemOption.m_fBullHornBumper_CoolTime;
					bull_BumperEff.SetBullhornBumper(false);

					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.BullHornBumper, false, false);
					skilluseEff.PlayEffect();
					bumperEffect.SetBumperCount(Ability.m_BumperCount);
				}

				itemOptionIconUI.SetTime(EquipItemDefines.eMainOptionType.BullHornBumper, curDur, false);

				bullHornTime = curDur;
			}
		}

		if (!IsBullHornBumperState() && !isBossMode)
		{
			curDur = bullHornCoolTime;

			if (0 < curDur)
			{
				curDur -= deltaTime;

				if (curDur <= 0f)
				{
					curDur = 0.0f;
					bullHornCoolTime = 0.0f;

					// Later activations last the duration plus weight/500, e.g. 5 + 2 seconds for
					// a car weighing 1000.
					bullHornTime = ItemOption.m_fBullHornBumper_Duration + baseData.weight / 500;
					bull_BumperEff.SetBullhornBumper(true);

					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.BullHornBumper, true, false);
					skilluseEff.PlayEffect();
					bumperEffect.SetShowBumper(false);
				}

				itemOptionIconUI.SetTime(EquipItemDefines.eMainOptionType.BullHornBumper, curDur, true);

				bullHornCoolTime = curDur;
			}
		}
		#endregion

		#region #BladeWheel
		if (IsBladeWheelState())
		{
			curDur = bladeWheelTime;

			if (curDur > 0f)
			{
				curDur -= deltaTime;

				if (curDur <= 0f)
				{
					curDur = 0f;
					bladeWheelTime = 0f;

					PlayParticleEffect(effectManager.bladeWheel, false);
					bladewheelEffect.SetShowBladewheel(false);

					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.BladeWheel, false, false);

					skilluseEff.PlayEffect();

					bladeknifeSound.Stop();
				}

				itemOptionIconUI.SetTime(EquipItemDefines.eMainOptionType.BladeWheel, curDur, true);

				bladeWheelTime = curDur;
			}
		}
		#endregion

		// When money score time ends, the current coin count becomes the baseline from which
		// CheckMoneyScoreRate counts the next 100 coins.
		if (IsMoneyScoreState())
		{
			curDur = moneyScoreTime;
			if (Glocalization.instance.spec.isDebugLog) Debug.Log("MonetScoreState");
			if (curDur > 0f)
			{
				curDur -= deltaTime;

				if (curDur <= 0f)
				{
					curDur = 0;
					moneyScoreTime = 0;

					moneyScoreCoin = coin;
				}
				moneyScoreTime = curDur;
			}
		}

		// When the magnet ends, addedMagnetLength, the sum of the widening from every magnet
		// pickup, is subtracted, so stacked pickups are removed together. Each pickup resets
		// magnetTime rather than adding to it.
		curDur = magnetTime;

		if (curDur > 0f)
		{
			curDur -= deltaTime;

			if (curDur <= 0f)
			{
				curDur = 0f;
				// recover magnet length.
				Ability.m_MagnetLength -= addedMagnetLength;
				addedMagnetLength = 0;

				PlayParticleEffect(effectManager.magnet, false);
			}

			magnetTime = curDur;
		}

		// Shadow flattens the car toward a y scale of 0.05 and raises its sound, both at 1 unit
		// per second. In the last 1.5 seconds it grows back and fades out. At the end, the robot
		// material 2 or the car material 0 is restored.
		curDur = shadowTime;

		if (curDur > 0f)
		{
			curDur -= deltaTime;

			if (curDur < 1.5f)
			{
				mTrans.localScale = Vector3.MoveTowards(mTrans.localScale, Vector3.one, deltaTime);
				shadowSound.volume = Mathf.MoveTowards(shadowSound.volume, 0f, deltaTime);
			}
			else
			{
				mTrans.localScale = Vector3.MoveTowards(mTrans.localScale, new Vector3(1f, 0.05f, 1f), deltaTime);
				shadowSound.volume = Mathf.MoveTowards(shadowSound.volume, 1f, deltaTime);
			}

			if (curDur <= 0f)
			{
				curDur = 0f;
				if (baseData.robot == null || !NGUITools.GetActive(baseData.robot)) {
					changeTexMgr.SetMaterial(0);
				} else {
					changeTexMgr.SetMaterial(2);
				}
				PlayParticleEffect(effectManager.shadowEF, false);
				mTrans.localScale = Vector3.one;

				shadowSound.Stop();
			}

			shadowTime = curDur;
		}

		if (effectManager.slipStream != null) {
			// Slipstream particles show while there is extra acceleration or a boost and the car
			// is not jumping.
			if ((addAccelerate > 0f || isBoostAccel) && isJumping == false) {
				if (effectManager.slipStream.isPlaying == false) {
					PlayParticleEffect(effectManager.slipStream, true);
				}
			} else if (effectManager.slipStream.isPlaying) {
				PlayParticleEffect(effectManager.slipStream, false);
			}
		}

		if (isGameStart) {
			// Over the first second after the start, the body shrinks along scaleAnimation from 1
			// to MiniScaleFactor; half a second in, the curve is sampled at 0.5.
			if (scaleChangeTime > 0f) {
				scaleChangeTime -= Time.deltaTime;
				if (scaleChangeTime < 0f) scaleChangeTime = 0f;

				float t = scaleAnimation.Evaluate(Mathf.Clamp(1f - scaleChangeTime, 0f, 1f));
				float scale = Mathf.Lerp(1f, Ability.m_MiniScaleFactor, t);
				Transform trans = body.transform;
				trans.localScale = new Vector3(scale, scale, scale);
			}

			// Charging bumper. While the count is below the limit, time collects up to
			// m_ChargeBumperDuration, then a bumper is granted and charging restarts. The icon
			// shows the fraction, e.g. 3 of 6 seconds shows 0.5. At the limit the charge drops to
			// 0.
			if (0f < Ability.m_ChargeBumperDuration)
			{
				if (!isBossMode)
				{
					if (Ability.m_BumperCount < Ability.m_LimitBumperCount)
					{
						chargeBumperAccumTime += Time.deltaTime;
						chargeBumperAccumTime = Mathf.Clamp(chargeBumperAccumTime, 0f, Ability.m_ChargeBumperDuration);

						if (chargeBumperAccumTime >= Ability.m_ChargeBumperDuration)
						{
							Ability.m_BumperCount++;
							bumperEffect.SetBumperCount(Ability.m_BumperCount);
							SetItemIcon("item4");
							getBumperSound.Play();
							_OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, 1.0f);
							_OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, true, false);
							chargeBumperAccumTime = 0f;
						}
						else
						{
							_OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, chargeBumperAccumTime / Ability.m_ChargeBumperDuration);
						}
					}
					else
					{
						_OnSkillIconEvent(SkillDefines.eAbilityType.ChargeBumperDuration, 0.0f);
						chargeBumperAccumTime = 0f;
					}
				}
			}

			if (!isBossMode)
			{
				// Oil burns only outside boss mode and never goes below 0.
				oil -= CarCalculation.CalcOilWaste(Time.deltaTime, playerCarData.correctedOilmileage, Ability.m_OilConsumeFactor);
				oil = Mathf.Max(oil, 0f);
			}

			// During nitro, an empty tank is held at one frame's time, so the zero-oil game over
			// and refill checks do not fire while boosting.
			if (nitroTime > 0f && oil <= 0f)
			{
				oil = Time.deltaTime;
			}

			if (gunTime > 0f)
			{
				gunTime -= Time.deltaTime;
				if (gunTime < 0f) {
					PlayParticleEffect(effectManager.gun, false);
				}
			}
		}

		// An empty tank first uses a reserved refill, taking the queued amount or 16. With none
		// left, it offers an owned emergency item, or otherwise the purchase offer once. Nothing
		// happens here after the time attack goal.
		if (oil == 0f && !m_TimeAttack_PassPinishLine)
		{
			if (Ability.m_SubOilCount > 0)
			{
				float subOil;

				if (subOilQue.Count > 0)
				{
					subOil = subOilQue.Dequeue();
				}
				else
				{
					subOil = 16;
				}

				oil = subOil;
				cutin.PlayVoice(Cutin.eVoiceType.OIL);
				Ability.m_SubOilCount--;
			}
			else
			{
				if (hasEmergencyItem)
				{
					centerItemButton.SetItemCode(CRSystem.eItemCode.Emergency);
					hasEmergencyItem = false;
					isEmergencyShown = true;
				}
				else if (isEmergencyShown == false)
				{
					centerItemButton.SetBuyUseItem(CRSystem.eItemCode.Emergency);
					isEmergencyShown = true;
				}
			}
		}

		// Update item icon position.
		if (isGameStart) {
			// Converts the car's viewport position to UI units, x times activeHeight times the
			// aspect ratio and y times activeHeight. For example (0.5, 0.5) with a height of 720
			// at 16:9 gives (640, 360), which keeps the pickup icon beside the car.
			Vector3 itemIconPoint = Camera.mainCamera.WorldToViewportPoint(mTrans.position + new Vector3(1f, 0f, 0f));
			itemIconPoint.x *= UIRoot.list[0].activeHeight * ((float)Screen.width / (float)Screen.height);
			itemIconPoint.y *= UIRoot.list[0].activeHeight;
			itemIconPoint.z = 0f;
			getItemIcon.cachedTransform.parent.localPosition = itemIconPoint;

			if (showTimeForItemIcon > 0f) {
				showTimeForItemIcon -= deltaTime;
				if (showTimeForItemIcon <= 0f) {
					showTimeForItemIcon = 0f;
					getItemIcon.alpha = 0f;
				}
			}
		}

		// moveLength is this frame's travel. It scrolls the background and, after the start, is
		// added to moveDistance.
		moveLength = Car.CalcSpeedToLength(curSpd);

		if (effectManager.speed != null) {
			// Speed lines emit at half the speed above Car.defaultSpeed per second, so 40 above
			// gives 20.
			effectManager.speed.emissionRate = (curSpd - Car.defaultSpeed) * 0.5f;
		}

		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			if (null != background)
			{
				background.SetScroll(moveLength, curSpd);

				if (null != effectManager.dustSoil)
				{
					// Dust plays only on maps tagged Sand.
					if (background.GetCurrentMap().tag == "Sand")
					{
						if (false == effectManager.dustSoil.isPlaying)
						{
							PlayParticleEffect(effectManager.dustSoil, true);
						}
					}
					else
					{
						if (effectManager.dustSoil.isPlaying)
						{
							PlayParticleEffect(effectManager.dustSoil, false);
						}
					}
				}
			}
			else
			{
				if (null == background)
				{
					if (Glocalization.instance.spec.isDebugLog) Debug.Log("Background Is Null");
				}
			}
		}
		else
		{
			// Time attack scrolls the manager's background, and the goal line while it is active;
			// dust stays off.
			if (null != m_TimeAttackManager.m_BackgroundManager.m_Background)
			{
				m_TimeAttackManager.m_BackgroundManager.m_Background.SetScroll(moveLength, curSpd);

				if (true == NGUITools.GetActive(m_TimeAttackManager.m_ItemManager.m_GoalLine.gameObject))
				{
					m_TimeAttackManager.m_ItemManager.m_GoalLine.GetComponent<ItemGoalLine>().SetScroll(moveLength);
				}

				if (null != effectManager.dustSoil)
				{
					PlayParticleEffect(effectManager.dustSoil, false);
				}
			}
		}

		if (isGameStart)
		{
			moveDistance += moveLength;
			playTime += deltaTime;
		}

		int currentScore = driveScore;

		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			meterSprite.SetNumericSprite(currentScore);
			coinSprite.SetNumericSprite(coin);
			// A new rival is chosen once the current one has been passed, or when none is set.
			if (rivalData == null || rivalData.score <= currentScore)
			{
				FindNextRival();
			}
		}

		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			if (rivalData != null)
			{
				// Shows the points still needed to pass the rival, never below 0.
				rivalRecordSprite.SetNumericSprite(Mathf.Max(rivalData.score - currentScore, 0));
				rivalRankSprite.SetNumericSprite(rivalData.rank);
				rivalNickname.text = rivalData.nickname;
			}
			else
			{
				rivalRecordSprite.SetNumericSprite(0);
				rivalRankSprite.SetNumericSprite(0);
				rivalNickname.text = string.Empty;
			}
		}

		prevFramePosition = mTrans.localPosition;

		// After a boss result the cross-fade timer, 2 seconds from OnBossResult, runs out. Boss
		// mode then ends and the camera starts moving back.
		if (crossFadeBoss)
		{
			crossFadeTime -= deltaTime;
			if (crossFadeTime < 0f)
			{
				crossFadeBoss = false;
				isBossMode = false;
				isChangeCompletePos = false;
				isChangeCompleteAngle = false;
				isChangeCompleteFov = false;
				isChangeBossCamera = true;
			}
		}

		if (isChangeBossCamera)
		{
			Camera camera = Camera.mainCamera;
			Transform cameraTrans = camera.transform;
			// If the camera is not in Boss mode yet, this moves it to the boss pose, otherwise
			// back to the saved pose. Position moves at 5 units, angles at 15 degrees and field of
			// view at 13 per second, toward 35 or 60. MoveTowards lands exactly on its target, so
			// the equality checks end each part.
			if (changeCamera.type != ChangeCamera.eType.Boss)
			{
				if (!isChangeCompletePos)
				{
					cameraTrans.localPosition = Vector3.MoveTowards(cameraTrans.localPosition, bossCameraPos, deltaTime * 5f);
					if (cameraTrans.localPosition == bossCameraPos) isChangeCompletePos = true;
				}

				if (!isChangeCompleteAngle)
				{
					cameraTrans.eulerAngles = Vector3.MoveTowards(cameraTrans.eulerAngles, bossCameraAngle, deltaTime * 15f);
					if (cameraTrans.eulerAngles == bossCameraAngle) isChangeCompleteAngle = true;
				}

				if (!isChangeCompleteFov)
				{
					camera.fieldOfView = Mathf.MoveTowards(camera.fieldOfView, 35, deltaTime * 13f);
					if (camera.fieldOfView == 35) isChangeCompleteFov = true;
				}

				if (isChangeCompletePos && isChangeCompleteAngle && isChangeCompleteFov)
				{
					// The quake pivot is reset to the new position so shaking centers on the new
					// view.
					isChangeBossCamera = false;

					CameraQuake quake = Camera.mainCamera.GetComponent<CameraQuake>();
					quake.SetPivotPosition(cameraTrans.localPosition);

					changeCamera.type = ChangeCamera.eType.Boss;
				}
			}
			else
			{
				if (!isChangeCompletePos)
				{
					cameraTrans.localPosition = Vector3.MoveTowards(cameraTrans.localPosition, prevCameraPos, deltaTime * 5f);
					if (cameraTrans.localPosition == prevCameraPos) isChangeCompletePos = true;
				}

				if (!isChangeCompleteAngle)
				{
					cameraTrans.eulerAngles = Vector3.MoveTowards(cameraTrans.eulerAngles, prevCameraAngle, deltaTime * 15f);
					if (cameraTrans.eulerAngles == prevCameraAngle) isChangeCompleteAngle = true;
				}

				if (!isChangeCompleteFov)
				{
					camera.fieldOfView = Mathf.MoveTowards(camera.fieldOfView, 60, deltaTime * 13f);
					if (camera.fieldOfView == 60) isChangeCompleteFov = true;
				}

				if (isChangeCompletePos && isChangeCompleteAngle && isChangeCompleteFov)
				{
					isChangeBossCamera = false;

					CameraQuake quake = Camera.mainCamera.GetComponent<CameraQuake>();
					quake.SetPivotPosition(cameraTrans.localPosition);

					changeCamera.type = prevCameraMode;
				}
			}
		}
	}

	/// <summary>Rival setting logic.</summary>
	private void FindNextRival()
	{
		int currentScore = driveScore;
		// The default photo shows until the rival's image has loaded.
		defaultRivalPhoto.enabled = true;
		rivalPhoto.enabled = false;

		List<CRSystem.RankData> rankDataList = CRSystem.instance.GetRankDataList(m_CurrentPlayMode);
		// Rank data is scanned from the end, so the rival picked is the first other player's entry
		// with a higher score, going from the back.
		for (int i = rankDataList.Count - 1; i >= 0; --i)
		{
			CRSystem.RankData data = rankDataList[i];
			if (data.score > currentScore && !data.isMe)
			{
				rivalData = data;
				StartCoroutine(LoadingProfileImage(rivalData.imageUrl));
				return;
			}
		}
		// No higher entry means no rival, and Update then searches again each frame.
		rivalData = null;
	}

	/// <summary>Loading rival image.</summary>
	private IEnumerator LoadingProfileImage(string url)
	{
		// If the download fails, the default photo stays.
		WWW www = new WWW(url);
		yield return www;
		if (null == www.error)
		{
			Material mat = new Material(Shader.Find("Unlit/Texture"));
			mat.mainTexture = www.texture;
			rivalPhoto.material = mat;
			defaultRivalPhoto.enabled = false;
			rivalPhoto.enabled = true;
		}
	}

	/// <summary>Check air resistance.</summary>
	/// <returns>True : Air resistance On.</returns>
	private bool IsAirResistance()
	{
		// An enemy counts when it is in the same lane, not behind the player on z, and within 35
		// units on the ground plane, with height ignored.
		bool flag = false;

		for (int i = 0; i < Car.carList.Count; ++i)
		{
			Car otherCar = Car.carList[i];

			if (otherCar == null) continue;
			if (otherCar.currentLine != currentLine) continue;
			if (otherCar.type != Car.eType.Enemy) continue;

			Vector3 pos = mTrans.position;
			pos.y = 0;

			Vector3 otherPos = otherCar.transform.position;
			otherPos.y = 0;

			if (pos.z > otherPos.z) continue;

			if (Vector3.Distance(pos, otherPos) <= 35f)
			{
				flag = true;
				break;
			}
		}

		return flag;
	}

	/// <summary>Gets stage weight.</summary>
	/// <returns>The stage weight.</returns>
	public float GetStageWeight()
	{
		// Adds 0.5 minus 0.05 per stage past the first, never below 0, to the current weight. For
		// example mapStep 3 gives 0.5 − 0.1 = 0.4, and the increase shrinks to nothing by mapStep
		// 11. The oil checkpoint stores the result before raising mapStep.
		int stage = Mathf.Max(mapStep - 1, 0);
		float increase = stageWeight - (stage * 0.05f);
		increase = Mathf.Max(increase, 0.0f);
		return currentStageWeight + increase;
	}

	/// <summary>Function that called when the game end.</summary>
	private void SendGameEnd()
	{
		// Runs once per race, because isGameStart is cleared on the way out. Guests get the
		// restart popup instead of a server request.
		if (CRSystem.instance.isGuestLogin)
		{
			if (isGameStart) GuestLoginGameEndProcess();
			isGameStart = false;
			return;
		}

		if (!isGameStart)
		{
			return;
		}

		StartCoroutine("NetSyncSendGameEnd");
		isGameStart = false;
	}
	/// <summary>
	/// Sends the race result, then resends queued failed item uses. The loop body runs once because
	/// of the break.
	/// </summary>
	private IEnumerator NetSyncSendGameEnd()
	{
		while (true)
		{
			yield return StartCoroutine(SendNetGameEnd());

			ResponseResult result = new ResponseResult();
			yield return StartCoroutine(SendNetServerSyncFailItem(result));

			break;
		}
	}
	/// <summary>
	/// Resends only the queued uses that were not purchases, waiting on each with message-box
	/// retry, and updates missions and item counts on success. The queue is cleared afterwards
	/// whatever the outcomes, and then responseResult is initialised.
	/// </summary>
	private IEnumerator SendNetServerSyncFailItem(ResponseResult responseResult)
	{
		Loading.Create("SendNetServerSyncFailItem");
		bool isFaile = false;

		foreach (NetSyncFailItem iter in m_NetSyncFailItemList)
		{
			if (iter.m_IsBuyUse == false)
			{
				ODUseItemCommand command = OANetCommand.MakeInstance<ODUseItemCommand>();
				command.Init(iter.m_ItemCode);
				command.retryType = OANetCommand.eRetryType.MessageBox;

				yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

				ResponseResult result = command.responseResult;
				command.DestroyInstance();
				if (result.isSuccess)
				{
					HTTP_UseItem useItem = (HTTP_UseItem)HTTP_Recv.instance.GetRecvData("HTTP_UseItem");

					CRSystem.instance.SetMission(useItem.missions, false);

					CRSystem.instance.currentItemCount.SetItemCount((CRSystem.eItemCode)useItem.itemCode, useItem.itemCount);

					Generic_HTTP_Log.ItemUse(useItem.itemCode);
				}
			}
		}

		m_NetSyncFailItemList.Clear();

		if (isFaile)
		{
			responseResult.InitFail();
		}
		else
		{
			responseResult.InitSuccess();
		}

		Loading.ReleaseObject();
	}

	/// <summary>Send Game end network. </summary>
	private IEnumerator SendNetGameEnd()
	{
		// Counts races played with camera A and camera B in PlayerPrefs, then computes and sends
		// the result.
		if (changeCamera.type == ChangeCamera.eType.A)
		{
			PlayerPrefs.SetInt("Camera_A_Type_Count", PlayerPrefs.GetInt("Camera_A_Type_Count", 0) + 1);
		}
		else if (changeCamera.type == ChangeCamera.eType.B)
		{
			PlayerPrefs.SetInt("Camera_B_Type_Count", PlayerPrefs.GetInt("Camera_B_Type_Count", 0) + 1);
		}

		// 장비 옵션에서 스코어 까지 여기서 더함.

		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			// 드라이브 스코어 아이템 옵션 반영
			driveScore = driveScore + (int)(driveScore * ItemOption.m_AddDriveScore);

			// driveScore has just been raised by the drive score option and truncated, e.g. 10000
			// with 0.05 becomes 10500. The total then adds the rival score raised by its own
			// option and, in boss mode, the boss score.
			totalResultScore = CarCalculation.TotalResultScore(driveScore, chaCount, bonusTotalScore, m_CurrentPlayMode); // 총합 계산 점수 설정.

			// 라이벌 스코어 아이템 옵션 반영
			totalResultScore += rivalScore + (int)(rivalScore * ItemOption.m_AddRivalScoreFactor);

			if (m_CurrentPlayMode == CRSystem.ePlayLevel.Boss)
			{
				totalResultScore += bossScore;
			}
		}
		else
		{
			if (m_TimeAttack_PassPinishLine == true)
			{
				// Time attack sends the finish time in milliseconds, e.g. 83.5 s becomes 83500, or
				// 0 if the goal was not reached.
				totalResultScore = (int)(m_TimeAttackManager.m_UIManager.m_TimeAttackTimer.GetPlayTime() * 1000);
			}
			else
			{
				totalResultScore = 0;
			}
		}

		// Nothing is sent once the total reaches 999999999.
		if (999999999 > totalResultScore)
		{
			// Mode code: 002 for boss, 003 for time attack, 001 otherwise.
			string gameMode = "001";
			if (m_CurrentPlayMode == CRSystem.ePlayLevel.Boss)
			{
				gameMode = "002";
			}
			else if (m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack)
			{
				gameMode = "003";
			}

			string useSkillListNo = string.Empty;
			// Skill indices are joined with commas, e.g. 3, 7 and 12 give "3,7,12".
			for (int i = 0; i < useSkillList.Count; i++)
			{
				if (i != 0)
				{
					useSkillListNo += ",";
				}

				useSkillListNo += useSkillList[i];
			}

			if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
			{
				NetQuery.FF query = new NetQuery.FF();
				// moveDistance is sent doubled, as a long.
				query.Build(destroyCount, totalResultScore, 0, maxChaCombo, carIndex, CRSystem.instance.デフォルトコース番号, maxSpeedCrashCount, 0, gameMode,
					jumpCount, totalResultScore, (long)(moveDistance * 2), topSpeed, coin, crashCount, useSkillListNo, CRSystem.instance.mUsedCamera, CRSystem.instance.GetBestDriveClientIndex(), chaCount, rivalWinCount);

				NetDispatcherResult dispatcherResult = new NetDispatcherResult();
				Loading.Create("GameServerGameFinish");
				yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
				Loading.ReleaseObject();

				if (true == dispatcherResult.isSuccess)
				{
					NetRecive.FF recivePacket = dispatcherResult.GetReciveData<NetRecive.FF>();
					GameEndCompleteServer(recivePacket);
				}

				// With letter events enabled, a letter request follows the result and reuses
				// dispatcherResult.
				if (true == ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent))
				{
					NetQuery.ObtainLetter cmd = new NetQuery.ObtainLetter();
					cmd.Build(instance.GetGameMode(), instance.BossCreditGetLevel);

					Loading.Create("ObtainLetter");
					yield return StartCoroutine(NetDispatcher.instance.DispatchSync(cmd, dispatcherResult, true));
					Loading.ReleaseObject();

					if (true == dispatcherResult.isSuccess)
					{
						ObtainLetterComplete();
					}
				}
			}
			else
			{
				NetQuery.TimeAttackFinish query = new NetQuery.TimeAttackFinish();
				query.Build(gameMode, carIndex, 0, 0, (long)(moveDistance * 2), topSpeed, totalResultScore, maxChaCombo, coin, totalResultScore, CRSystem.instance.デフォルトコース番号, crashCount, maxSpeedCrashCount, destroyCount,
					jumpCount, useSkillListNo, chaCount, rivalWinCount);


				NetDispatcherResult dispatcherResult = new NetDispatcherResult();
				Loading.Create("GameServerGameFinish");
				yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
				Loading.ReleaseObject();

				if (true == dispatcherResult.isSuccess)
				{
					NetRecive.TimeAttackFinish recivePacket = dispatcherResult.GetReciveData<NetRecive.TimeAttackFinish>();
					TimeAttackFinishToServer(recivePacket);
				}
			}
		}
	}

	/// <summary>Completed Time Attack mode server send.</summary>
	private void TimeAttackFinishToServer(NetRecive.TimeAttackFinish packet)
	{
		// Takes the gold totals and missions from the server reply, hides the race UI, shows the
		// results and logs the race with clear type 003.
		PlayerDataBase.instance.goldAmount = (int)packet.total_credit;
		PlayerDataBase.instance.play_Gold_Use = (int)packet.used_credit;

		CRSystem.instance.SetMission(packet.m_MissionLst, false);

		string cameraType = instance.changeCamera.type.ToString();

		CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.選択中の車両名);

		uiMgr.Hide();
		m_ResultManager.GetComponent<ResultManager>().InitResult();
		Generic_HTTP_Log.RacingEnd(CRSystem.instance.GetBestDriveClientIndex(), carDynamicData.index, coin,
			(long)(moveDistance * 2), topSpeed, playTime.ToString(),
			PlayerDataBase.instance.goldAmount, maxChaCombo, destroyCount, totalResultScore,
			itemUseList.ToString(), carDynamicData.userCarClassType.ToString(), "N", 0, cameraType, "003", bestJewelCombo, rivalWinCount);
		GameEventSystem.instance.OnInGameCompleteFinish();
	}

	/// <summary>Completed Game Server Send.</summary>
	private void GameEndCompleteServer(NetRecive.FF packet)
	{
		// Works like TimeAttackFinishToServer but also stores the server time, and logs clear type
		// 001 for Normal mode and 002 otherwise.
		PlayerDataBase.instance.goldAmount = (int)packet.total_credit;
		PlayerDataBase.instance.play_Gold_Use =(int) packet.used_credit;

		CRSystem.instance.SetMission(packet.successMissions, false);

		CRSystem.instance.server_time = packet.server_time;

		string cameraType = instance.changeCamera.type.ToString();

		CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.選択中の車両名);

		uiMgr.Hide();
		m_ResultManager.GetComponent<ResultManager>().InitResult();

		string clearType;
		if (m_CurrentPlayMode == CRSystem.ePlayLevel.Normal)
		{
			clearType = "001";
		}
		else
		{
			clearType = "002";
		}

		Generic_HTTP_Log.RacingEnd(CRSystem.instance.GetBestDriveClientIndex(), carDynamicData.index, coin, (long)(moveDistance * 2),
			topSpeed, playTime.ToString(),
			PlayerDataBase.instance.goldAmount, maxChaCombo, destroyCount, totalResultScore,
			itemUseList.ToString(), carDynamicData.userCarClassType.ToString(), "N", 0, cameraType, clearType, bestJewelCombo, rivalWinCount);

		GameEventSystem.instance.OnInGameCompleteFinish();
	}

	private void GuestLoginGameEndProcess() {
		OnGuestLoginRestartPopup();
	}

	/// <summary>
	/// 게스트 로그인 다시 시작 처리 
	/// </summary>
	private void OnGuestLoginRestartPopup() {
		// Below the allowed count, the popup offers a restart and shows the plays left, e.g. 3
		// allowed with 1 played shows 2. At the limit it offers only the return to the title.
		int guestPlayCount = GamePrefs.instance.guestPlayCount;
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("Guest Play Count = " + guestPlayCount);
		if (guestPlayCount < Glocalization.instance.spec.allowGuestPlayCount) {
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnGuestLoginRestart", "OnGuestLoginReturnTitle", "GuestLoginMessage", Glocalization.instance.spec.allowGuestPlayCount - guestPlayCount);
		} else {
			PopUp.Create(PopUp.eStyle.Done, gameObject, "OnGuestLoginReturnTitle", string.Empty, "GuestLogin_PlayMax", 0);
		}
	}

	/// <summary>
	/// 타이틀 화면으로 돌아간다.
	/// </summary>
	private void OnGuestLoginReturnTitle() {
		Application.LoadLevelAsync("Title");
	}

	/// <summary>
	/// 경기를 다시 한다.
	/// </summary>
	private void OnGuestLoginRestart() {
		// Each guest restart counts toward the limit.
		GamePrefs.instance.guestPlayCount++;
		Application.LoadLevelAsync("Game");
	}

	/// <summary>VS list received from the server.</summary>
	private void CompleteVersusListServer()
	{
		Loading.ReleaseObject();
		CRSystem.instance.SetVersusData();
		uiMgr.Hide();
	}

	/// <summary>VS list request failed.</summary>
	private void FailVersusListServer()
	{
	}

	/// <summary>Clear the scene in the company of flags.</summary>
	public void Clear()
	{
		// Stops race sounds and music, hides the center button and the looping effects, then
		// destroys every car in Car.carList and empties the list. isInitialize turns false, so
		// Update stops.
		AudioListener.pause = false;
		isInitialize = false;
		isPause = false;
		isEmergencyShown = false;
		isJumping = false;

		currentStageWeight = 0.5f;

		accelSound.Stop();
		accel2Sound.Stop();
		boostSound.Stop();
		nitroSound.Stop();
		rivalSound.Stop();
		shadowSound.Stop();
		hyperboosterSound.Stop();
		bladeknifeSound.Stop();

		SetPlayBGM(false);

		if (centerItemButton) centerItemButton.UnVisible();
		if (effectManager) {
			PlayParticleEffect(effectManager.magnet, false);
			PlayParticleEffect(effectManager.slipStream, false);
		}

		foreach (Car enemy in Car.carList)
		{
			if (enemy != null)
			{
				Destroy(enemy.gameObject);
			}
		}
		Car.carList.Clear();
	}

	/// <summary>Function that detects the collision of players and enemies.</summary>
	private void _OnCollision()
	{
		// Skipped in time attack finish mode and in boss mode. The body bounds handle contacts.
		// The sensor is the same box widened by 1 and lengthened by (4 + speed / max) ×
		// FrontSensorFactor, so at full speed with factor 1 it is 5 units longer.
		if (m_TimeAttackFinishMode == true) return;
		if (isBossMode) return;

		Bounds bounds = GetBounds();
		Bounds sensorBounds = bounds;
		sensorBounds.size += new Vector3(1f, 0f, (4f + speed / baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor)) * Ability.m_FrontSensorFactor);

		Car curCar = null;
		// The index advances only when the car at i is the one just handled. Each car is handled
		// once, and if handling removes it from Car.carList, the car that moves into index i is
		// handled next instead of being skipped.
		for (int i = 0; i < Car.carList.Count; )
		{
			if (Car.carList[i] == curCar)
			{
				++i;
				continue;
			}

			curCar = Car.carList[i];
			Bounds otherBounds = curCar.GetBounds();

			Vector3 pos = mTrans.position;
			pos.y = 0;

			Vector3 otherPos = curCar.transform.position;
			otherPos.y = 0;

			float distance = Vector3.Distance(pos, otherPos);

			// Cars more than 8 units away are ignored and dropped from the edge-shot list.
			if (distance > 8f)
			{
				slashList.Remove(curCar.gameObject);
				continue;
			}

			if (IsNitroState()) slashList.Clear();

			// The angle is 180 for a car straight ahead and 0 for one straight behind.
			float angle = Mathf.Abs(Vector3.Angle(otherPos - pos, Vector3.forward) - 180.0f);

			if (bounds.Intersects(otherBounds))
			{
				// In shadow, touching a listed enemy still scores an edge shot before the contact
				// itself is handled.
				if (IsNitroState() == false && shadowTime > 0 && slashList.Contains(curCar.gameObject) && damageElapsedTime == 0f)
				{
					ClashProc(curCar, curCar.speed, Car.eClashState.Edge);
				}

				slashList.Remove(curCar.gameObject);

				switch (curCar.type)
				{
					case Car.eType.Enemy: _OnClashEnemy(curCar as Enemy, angle); break;
					case Car.eType.Item: GetItem(curCar as Item); break;
				}
			}
			else
			{
				// Edge shots are tracked only for enemies, and only without nitro or stun.
				if (curCar.type != Car.eType.Enemy || IsNitroState() || damageElapsedTime != 0f) continue;

				if (sensorBounds.Intersects(otherBounds))
				{
					// slashList holds enemies seen ahead in the sensor. An enemy within 30 degrees
					// of straight ahead is added when it enters the sensor. If a listed enemy then
					// leaves the sensor without touching the body, it has been passed closely and
					// scores an edge shot.
					if (angle >= 150f)
					{
						if (false == slashList.Contains(curCar.gameObject))
						{
							slashList.Add(curCar.gameObject);
						}
					}
				}
				else
				{
					if (slashList.Contains(curCar.gameObject))
					{
						ClashProc(curCar, curCar.speed, Car.eClashState.Edge);
					}

					slashList.Remove(curCar.gameObject);
				}
			}
		}
	}

	/// <summary>Respond to collisions with enemies.</summary>
	/// <param name="enemy">Class of the enemy car.</param>
	/// <param name="angle">The direction vector of the angle relative to the player. </param>
	private void _OnClashEnemy(Enemy enemy, float angle)
	{
		// Picks the crash type. Nitro applies while nitro is on; Front when the enemy is within 45
		// degrees of straight ahead; Back when it is within 30 degrees of straight behind.
		// Otherwise the type is Right when the player's lane position is greater than the enemy's
		// lane, and Left when not.
		float position = mTrans.localPosition.x / Background.lineSpace;

		// A crash without nitro cancels every pending edge shot.
		if (!IsNitroState()) slashList.Clear();

		Car.eClashState state = Car.eClashState.None;

		if (IsNitroState())
		{
			state = Car.eClashState.Nitro;
		}
		else if (angle >= 135f)
		{
			state = Car.eClashState.Front;
		}
		else if (angle <= 30f)
		{
			state = Car.eClashState.Back;
		}
		else
		{
			state = position > enemy.currentLine ? Car.eClashState.Right : Car.eClashState.Left;
		}

		ClashProc(enemy, enemy.speed, state);
	}

	/// <summary>Calculates the speed of the player.</summary>
	/// <param name="addedAcceleration">Acceleration Added.</param>
	private float _CalcSpeed(float addedAcceleration)
	{
		// Returns the new speed and also stores it; before the start, the speed is left unchanged.
		float speed = this.speed;
		if (!isGameStart) return speed;

		float deltaTime = Time.deltaTime;

		// Counts down the one-second nitro tail.
		if (nitroRemainTime > 0)
		{
			nitroRemainTime = nitroRemainTime - deltaTime;
			if (nitroRemainTime <= 0)
			{
				nitroRemainTime = 0;
			}
		}

		// In boss mode the car holds bossSpeed while it has oil. With an empty tank it slows by
		// the larger of twice its speed or 1 per second, down to 0.
		if (isBossMode)
		{
			if (oil == 0)
			{
				this.speed += Mathf.Min(-speed * deltaTime * 2.0f, -deltaTime);
				if (this.speed < 0f) this.speed = 0f;
			}
			else
			{
				this.speed = bossSpeed;
			}
			return this.speed;
		}

		float turboFactor = 1f;

		// Out of oil and without nitro, the car slows by the larger of 2 × speed or 1 per second,
		// so 100 loses 6.6 in a 0.033 s frame. The clamps below stop it at exactly 0, which Update
		// treats as game over.
		if (oil == 0f && !IsNitroState())
		{
			speed += Mathf.Min(-speed * deltaTime * 2.0f, -deltaTime);
		}
		else if (damageElapsedTime == 0f && !isJumping)
		{
			// Speed grows only without stun or jump. A boost adds twice the per-second rate until
			// the corrected maximum is reached, which ends the boost. After a crash, the base rate
			// is added until recoveryTargetSpeed; otherwise currentSPS is used. AccelAddFactor
			// then adds that fraction of currentSPS again.
			if (isBoostAccel == true)
			{
				speed += playerCarData.speedPerSecond * 2 * deltaTime * turboFactor;
				if (speed >= baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor))
				{
					isBoostAccel = false;
				}
			}
			else if (0 != recoveryTargetSpeed)
			{
				speed += playerCarData.speedPerSecond * deltaTime * turboFactor;

				if (speed >= recoveryTargetSpeed)
				{
					recoveryTargetSpeed = 0f;
				}
			}
			else
			{
				speed += playerCarData.currentSPS * deltaTime * turboFactor;
			}

			float accelAddFactor = Ability.m_AccelAddFactor;
			if (accelAddFactor > 0)
			{
				speed += accelAddFactor * (playerCarData.currentSPS * deltaTime * turboFactor);
			}

			// Nitro adds 4 per second, or 12 with hyper booster. Without nitro, kept acceleration
			// adds (a − 0.002 × speed) per second, so a = 5 at speed 200 adds 4.6.
			if (nitroTime > 0)
			{
				//Hyper Booster : Item Code 95
				if (IsHyperBooster())
				{
					speed += 12f * deltaTime;
				}
				else
				{
					speed += 4f * deltaTime;
				}
			}
			else if (addedAcceleration > 0)
			{
				speed += (addedAcceleration - speed * 0.002f) * deltaTime;
			}
		}

		//Hyper Booster : Item Code 95
		if (IsNitroState() || (accelKeepTime > 0))
		{
			// With nitro or kept acceleration, speed may reach 1.08 times the corrected maximum,
			// with the hyper booster speed option added to the factor. Otherwise, speed above the
			// maximum drains at 10 per second until it is back at the maximum.
			if (IsHyperBooster())
			{
				speed = Mathf.Clamp(speed, 0.0f, baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor + ItemOption.m_fHyperBooster_Speedval) * 1.08f);
			}
			else
			{
				speed = Mathf.Clamp(speed, 0.0f, baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor) * 1.08f);
			}
		}
		else if (speed > baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor))
		{
			speed -= deltaTime * 10f;
			speed = Mathf.Max(speed, baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor));
		}
		else
		{
			speed = Mathf.Max(speed, 0f);
		}

		// The car data is recalculated from the new speed, and the race's top speed is tracked.
		playerCarData.Calc(speed);

		topSpeed = (int)Mathf.Max((float)topSpeed, speed);

		this.speed = speed;

		return speed;
	}

	/// <summary>Get the max speed limit.</summary>
	public float GetLimitMaxSpeed()
	{
		// The same 1.08 cap that _CalcSpeed applies with nitro or kept acceleration, without the
		// hyper booster bonus.
		return baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor) * 1.08f;
	}

	/// <summary>Player positioning function.</summary>
	private void _OnTransform()
	{
		// Sideways, x moves toward targetLine × lineSpace at (0.015 × speed + 2) × HandlingFactor
		// per second, so speed 200 with factor 1 gives 5 units per second.
		Vector3 pos = mTrans.localPosition;

		float targetPosition = targetLine * Background.lineSpace;
		float direction = forwardOffset;

		float deltaTime = Time.deltaTime;

		// The forward offset is capped at 6.
		if (direction > 6f)
		{
			direction = 6f;
		}

		pos.x = Mathf.MoveTowards(pos.x, targetPosition, Time.deltaTime * (speed * 0.015f + 2.0f) * Ability.m_HandlingFactor);

		if (isGameStart)
		{
			// z approaches the offset at 1 per second by default. It moves at 3 per second when
			// returning to 0 from ahead, at (1 + accelKeepTime) per second when going forward
			// during kept acceleration, and at 5 per second when knocked back.
			float approach = deltaTime;

			if (pos.z > 0 && direction == 0f)
			{
				approach = deltaTime * 3f;
			}
			else if (direction > 0 && accelKeepTime > 0)
			{
				approach = deltaTime * (1.0f + accelKeepTime);
			}
			else if (direction < 0)
			{
				approach = deltaTime * 5f;
			}

			pos.z = Mathf.MoveTowards(pos.z, direction, approach);
		}

		mTrans.localPosition = pos;

		// mLine changes only once x has landed exactly on the target lane.
		if (pos.x == targetPosition)
		{
			mLine = targetLine;
		}

		// Once z reaches a nonzero offset, the offset is cleared, so the car then drifts back
		// toward z 0.
		if (pos.z == direction && direction != 0f)
		{
			direction = 0f;
		}

		forwardOffset = direction;
	}

	/// <summary>Target horizon for the selected direction.</summary>
	/// <param name="_eDir">Selected Direction.</param>
	/// <param name="_Line">Current Line.</param>
	public float CalcTargetHorizon(BaseData.eDirection _eDir, float _Line)
	{
		// Returns +10 for a lane right of center or a right turn and −10 for left, with the sign
		// flipped while slipping. A center lane facing front gives 0. The right-hand test comes
		// first, so lane −1 with direction Right gives +10.
		float targetHorizon = 0.0f;
		if ( _Line > 0 || _eDir == BaseData.eDirection.Right) {
			targetHorizon = slipped == 0 ? +10f : -10f ;
		} else 	if ( _Line < 0 || _eDir == BaseData.eDirection.Left) {
			targetHorizon = slipped == 0 ? -10f : +10f;
		}

		return targetHorizon;
	}
	/// <summary>Handling the array of the left and right direction keys. </summary>
	private void _OnInput()
	{
		// Steering comes from touches: the left half of the screen means left, the right half
		// means right, and both together cancel out.
		if (!isGameStart)
			return;

		int relative = 0;

		if (!isJumping)
		{
			int realtive = 0;

			if (Input.touchCount > 0)
			{
				float screenHalf = Screen.width * 0.5f;

				// Touches that UICamera reports as just begun are removed from its touch list and
				// skipped, and touches pressing a widget are skipped too.
				foreach (Touch touch in Input.touches)
				{
					UICamera.MouseOrTouch realTouch = UICamera.GetTouch(touch.fingerId);

					if (realTouch.touchBegan)
					{
						UICamera.RemoveTouch(touch.fingerId);
						continue;
					}

					if (realTouch.pressed != null)
						continue;

					if (touch.position.x < screenHalf)
					{
						realtive |= 1;

						if (damageElapsedTime == 0f)
						{
							// Each side touched outside stun is remembered for slip recovery.
							recoverySlippedInput |= 1;
						}
					}
					else if (touch.position.x > screenHalf)
					{
						realtive |= 2;

						if (damageElapsedTime == 0f)
						{
							recoverySlippedInput |= 2;
						}
					}
				}
			}

			// The on-screen handle buttons are told to show pressed or released to match the
			// input.
			if ((realtive & 1) != 0)
			{
				relative--;
				leftButton.SendMessage("OnPress", true);
			}
			else
			{
				leftButton.SendMessage("OnPress", false);
			}

			if ((realtive & 2) != 0)
			{
				relative++;
				rightButton.SendMessage("OnPress", true);
			}
			else
			{
				rightButton.SendMessage("OnPress", false);
			}

			// Slip recovery. Touching both sides (bits 3) within the current window ends the slip.
			// Each missed window is followed by a longer one, 1/60 s, then 2/60, then 3/60 and so
			// on, with the recorded sides cleared. The windows only run while not stunned.
			if (recoverySlippedTime > 0 && damageElapsedTime == 0f)
			{
				recoverySlippedTime -= Time.deltaTime;
				if (recoverySlippedInput == 3)
				{
					slipped = 0;
					recoverySlippedInput = 0;
					recoverySlippedTime = 0f;
				}
				else if (recoverySlippedTime <= 0f)
				{
					recoverySlippedCount++;
					recoverySlippedTime = recoverySlippedCount / 60f;
					recoverySlippedInput = 0;
				}
			}

			// While slipping, steering is forced left for 1 and right for 2, overriding the
			// touches.
			if (slipped == 1)
			{
				relative = -1;
			}
			else if (slipped == 2)
			{
				relative = 1;
			}
		}

		float currentPosition = mTrans.localPosition.x / Background.lineSpace;
		bool play = false;

		// Pressing left from on or right of the current lane aims one lane further left, down to
		// −2; pressed while still left of it, it aims back at the current lane. Pushing against
		// the edge at −2 scrapes: stun grows by the frame time, sparks play and the slip ends.
		if (relative < 0)
		{
			if (currentPosition <= mLine)
			{
				targetLine = Mathf.Max(mLine - 1, -2);
			}
			else
			{
				targetLine = mLine;
			}

			if (currentPosition == -2f)
			{
				damageElapsedTime += Time.deltaTime;

				if (!scrapeSound.isPlaying)
					scrapeSound.Play();

				play = true;

				PlayParticleEffect(effectManager.sparkLeft, true);

				slipped = 0;
			}

			baseData.SetDirection(BaseData.eDirection.Left);
		}
		else if (relative > 0)
		{
			// Mirror of the left case, capped at lane 2, with a scrape at the right edge.
			if (currentPosition >= mLine)
			{
				targetLine = Mathf.Min(mLine + 1, 2);
			}
			else
			{
				targetLine = mLine;
			}

			if (currentPosition == 2f)
			{
				damageElapsedTime += Time.deltaTime;

				if (!scrapeSound.isPlaying)
					scrapeSound.Play();

				play = true;

				PlayParticleEffect(effectManager.sparkRight, true);

				slipped = 0;
			}

			baseData.SetDirection(BaseData.eDirection.Right);
		}
		else
		{
			baseData.SetDirection(BaseData.eDirection.Front);
		}

		// The scrape sound stops as soon as no edge is being pushed.
		if (!play && scrapeSound.isPlaying)
			scrapeSound.Stop();
	}

	/// <summary>Returns the collider bounds.</summary>
	/// <returns>Bounds.</returns>
	public override Bounds GetBounds()
	{
		// Works on a copy of the collider bounds, since Bounds is a struct, so the collider itself
		// is unchanged. Nitro widens the box five times, or seven for the Pony car, so nitro also
		// hits cars beside the player. Jumping shrinks it to 5%.
		Bounds bounds = mCollider.bounds;

		if (nitroTime > 0) {
			if (carName == "Pony") {
				bounds.size = new Vector3(bounds.size.x * 7, bounds.size.y, bounds.size.z);

			} else {
				bounds.size = new Vector3(bounds.size.x * 5, bounds.size.y, bounds.size.z);
			}
		}
		else if (isJumping)
		{
			bounds.size *= 0.05f;
		}

		return bounds;
	}

	/// <summary>Get weapon effect.</summary>
	/// <param name="idx">Index.</param>
	public void GetWeaponEffect(int idx)
	{
		// The gun lasts 3 seconds plus the machine gun option, and Update turns the effect off
		// when it runs out.
		gunTime = 3 + instance.ItemOption.m_fMachineGun;
		PlayParticleEffect(effectManager.gun, true);
	}

	/// <summary>Brokerage contact in boss battle.</summary>
	/// <param name="damage">Damage.</param>
	/// <param name="crashWeight">Crash weight.</param>
	/// <param name="state">Crash effects (Default, Beam, Bomb ...) .</param>
	public void ClashProcInBoss(int damage, int crashWeight, Car.eClashState state)
	{
		// Ignored during stun and while the bull horn, nitro or shadow protect the car. Stun lasts
		// crashWeight / weight × 0.5 × CrashPenaltyFactor, e.g. 1000 / 1000 × 0.5 × 1 = 0.5 s. A
		// bumper absorbs the hit; without one, oil drops by the damage, not below 0.
		if (damageElapsedTime > 0f) return;

		if (IsBullHornBumperState() || IsNitroState() || shadowTime > 0) return;

		damageElapsedTime = ((float)crashWeight / baseData.weight * 0.5f) * Ability.m_CrashPenaltyFactor;

		if (Ability.m_BumperCount > 0)
		{
			Ability.m_BumperCount--;
			bumperEffect.SetBumperCount(Ability.m_BumperCount);
		}
		else
		{
			oil -= damage;
			oil = Mathf.Max(oil, 0f);
		}

		cameraQuake.Quake();

		baseData.Play(BaseData.eAnimName.damage);
		baseData.PlayRobot(BaseData.eAnimName.damage);
		switch (state)
		{
			case Car.eClashState.Beam:
			PlayParticleEffect(effectManager.beamDamage, true);
				break;
			case Car.eClashState.Bomb:
			PlayParticleEffect(effectManager.bombDamage, true);
				break;
			default:
			PlayParticleEffect(effectManager.sparkFront, true);
				break;
		}

		commonHitSound.Play();
	}

	/// <summary>
	/// Applies a crash of the given type to the player and, through dest.ClashProc, to the enemy.
	/// Speed is worked on in a local and written back at the end. An enemy with resistanceCrash is
	/// ignored unless it is a Tumbrel.
	/// </summary>
	public override void ClashProc(Car dest, float destSpeed, Car.eClashState _state)
	{
		Vector3 localPosition = mTrans.localPosition;
		float position = mTrans.localPosition.x / Background.lineSpace;

		int score;
		float speed = this.speed;

		Enemy tempDest = dest as Enemy;
		if (true == tempDest.resistanceCrash && Enemy.eEnemyType.Tumbrel != tempDest.enemyType)
		{
			return;
		}

		switch (_state)
		{
			case Car.eClashState.Front:
				// Front: shadow passes through. The bull horn destroys the enemy; otherwise a
				// bumper destroys it and is spent unless the enemy has skipBumper; otherwise the
				// player crashes.
				if (shadowTime > 0f) break;

				slipped = 0;

				if (IsBullHornBumperState() == true)
				{
					dest.ClashProc(this, speed, Car.eClashState.Nitro, Car.eDestoryEvent.Bumper);
					score = CarCalculation.BullBumperClashPoint(speed, destSpeed, mapStep, ItemOption.m_DestroyAddScore);
					driveScore += score;
					if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) numeric.SetNumerick(InGameNumericUnit.NumericType.EquipItemCrashPoint, score, dest.gameObject);
					destroyCount += 1;
					crashBullBumperSound.Play();
				}
				else if (Ability.m_BumperCount > 0)
				{
					if ( false == dest.skipBumper ) { 
						Ability.m_BumperCount--;
						bumperEffect.SetBumperCount(Ability.m_BumperCount);
					}

					dest.ClashProc(this, speed, Car.eClashState.Nitro, Car.eDestoryEvent.Bumper);
					score = CarCalculation.BumperClashPoint(speed, destSpeed, mapStep, ItemOption.m_DestroyAddScore);
					driveScore += score;
					if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, score, dest.gameObject);
					destroyCount += 1;
				}
				else
				{
					// The pre-crash speed times recovery becomes the target that _CalcSpeed climbs
					// back to. Speed loses the speed difference scaled by the weight ratio and the
					// penalty, with a minimum of 10: 200 against 100 at equal weight and factor
					// 0.8 drops to 120.
					recoveryTargetSpeed = (speed * playerCarData.recovery);
					float temp = speed;

					speed -= (speed - destSpeed) * ((float)dest.baseData.weight / baseData.weight) * Ability.m_CrashPenaltyFactor;
					speed = Mathf.Max(speed, 10);

					_OnSkillIconEvent(SkillDefines.eAbilityType.CrashPenaltyFactor, true, false);

					// Stun is half the weight ratio times the penalty, so equal weights and factor
					// 0.8 give 0.4 s. The car is knocked back, and kept acceleration and the combo
					// end.
					damageElapsedTime = ((float)dest.baseData.weight / baseData.weight * 0.5f) * Ability.m_CrashPenaltyFactor;
					forwardOffset = -2f;
					accelKeepTime = 0f;
					if (isAccelItemOn) {
						AddAccelSpeedSound_C.Stop();
						AddAccelSpeedSound_B.Stop();
						AddAccelSpeedSound_A.Stop();
						AddAccelSpeedSound_S.Stop();
					}
					chaCombo = 0;

					baseData.Play(BaseData.eAnimName.damage);
					baseData.PlayRobot(BaseData.eAnimName.damage);
					FailJewelCombo();
					PlayParticleEffect(effectManager.sparkFront, true);
					if (baseData.robot == null) {
						crashSound.Play();
					} else {
						robocaCrashSound.Play();
					}
					skidSound.Play();
					dest.ClashProc(this, temp, Car.eClashState.Back);
					crashCount += 1;

					// A crash at or above the corrected maximum is also counted separately.
					if (temp >= baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor)) {
						maxSpeedCrashCount += 1;
					}

				}
				break;
			case Car.eClashState.Left:
				if (shadowTime > 0f) break;
				// Side crash. Speed changes by frame time times the speed difference, with the
				// penalty applied only when the player is faster, so 200 against 150 at 0.033 s
				// and factor 0.8 loses 1.32. x rolls back to the previous frame and then moves by
				// (position − enemy lane) / lineSpace, away from the enemy.
				float delta = Time.deltaTime * (speed - destSpeed);
				if (delta > 0f)
				{
					delta *= Ability.m_CrashPenaltyFactor;
				}

				speed -= delta;
				speed = Mathf.Max(speed, 10);

				damageElapsedTime = 0.1f;
				PlayParticleEffect(effectManager.sparkLeft, true);
				ResetEdgeShot();
				slipped = 0;
				localPosition.x = prevFramePosition.x;
				localPosition.x += ((position - dest.currentLine) / Background.lineSpace);
				mTrans.localPosition = localPosition;
				if (baseData.robot == null) {
					crashSound.Play();
				} else {
					robocaCrashSound.Play();
				}

				// When both cars are on an outer lane, the enemy is pushed off and destroyed for
				// points; otherwise it receives the mirrored side crash.
				if (Mathf.Abs(targetLine) == 2 && Mathf.Abs(dest.currentLine) == 2) {
					dest.ClashProc(this, speed, Car.eClashState.Nitro, Car.eDestoryEvent.Pushing);
					score = CarCalculation.PushingoutPoint(speed, destSpeed, mapStep, ItemOption.m_DestroyAddScore);
					driveScore += score;
					if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, score, dest.gameObject);
					destroyCount += 1;
					OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial6);
				} else {
					dest.ClashProc(this, speed, Car.eClashState.Right);
				}
				break;
			case Car.eClashState.Right:
				if (shadowTime > 0f) break;
				delta = Time.deltaTime * (speed - destSpeed);
				if (delta > 0f)
				{
					delta *= Ability.m_CrashPenaltyFactor;
				}

				speed -= delta;
				speed = Mathf.Max(speed, 10);

				damageElapsedTime = 0.1f;
				PlayParticleEffect(effectManager.sparkRight, true);
				ResetEdgeShot();
				slipped = 0;
				localPosition.x = prevFramePosition.x;
				localPosition.x += ((position - dest.currentLine) / Background.lineSpace);
				mTrans.localPosition = localPosition;
				if (baseData.robot == null) {
					crashSound.Play();
				} else {
					robocaCrashSound.Play();
				}

				if (Mathf.Abs(targetLine) == 2 && Mathf.Abs(dest.currentLine) == 2) {
					dest.ClashProc(this, speed, Car.eClashState.Nitro, Car.eDestoryEvent.Pushing);
					score = CarCalculation.PushingoutPoint(speed, destSpeed, mapStep, ItemOption.m_DestroyAddScore);
					driveScore += score;
					if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, score, dest.gameObject);
					destroyCount += 1;
					OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial6);
				} else {
					dest.ClashProc(this, speed, Car.eClashState.Left);
				}
				break;
			case Car.eClashState.Edge:
				// Edge shot, ignored during nitro. The combo grows by the ChaCha multiplier when
				// it procs and by 1 otherwise. The score plus the option bonus is added, the car
				// surges forward and accelKeepTime restarts. The voice index is 2 + min(combo − 1,
				// 12), so combo 5 uses 6 and combo 20 uses 14.
				if (!IsNitroState())
				{
					if (GetChaChaAddCombo() > 1f)
					{
						chaCombo += (int)chaChaMultiplier;
						chaCount += (int)chaChaMultiplier;
					}
					else
					{
						chaCombo += 1;
						chaCount += 1;
					}

					score = CarCalculation.ChaChaPoint(speed, destSpeed, chaCombo, userCarClassType);
					// Item option added score.
					score += (int)(score * ItemOption.m_AddChaChaScore);
					driveScore += score;
					if (maxChaCombo < chaCombo)
					{
						maxChaCombo = chaCombo;
					}

					chaComboNumber.Play(chaCombo);
					cutin.PlayVoice((Cutin.eVoiceType)(2 + Mathf.Min(chaCombo - 1, 12)));

					forwardOffset = mTrans.localPosition.z + 2;
					accelKeepTime = Ability.m_SlashKeepFactor;
					(dest as Enemy).isCheckScore = true;

					if (chaChaMultiplier > 1f)
					{
						chachaEffect.Set(dest.mTrans.position.x < mTrans.position.x);
					}
					else
					{
						chaEffect.Set(dest.mTrans.position.x < mTrans.position.x);
					}

					if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack) //TimeAttack mode
					{
						numeric.SetNumerick(InGameNumericUnit.NumericType.ComboPoint, score, gameObject);
					}
					else if( m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack )
					{
						// In time attack each edge shot raises the extra max speed factor instead
						// of showing points: AddMaxSpeedFactor × chaCount / 10, e.g. 0.1 with 20
						// edge shots gives 0.2.
						addMaxSpeedFactor = Ability.m_AddMaxSpeedFactor * chaCount / 10f;
					}

					OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial2);

					#region #BladeWheel
					// An edge shot may start the blade wheel when it is not already on.
					if (!IsBladeWheelState() && CheckBladeWheel())
					{
						bladewheelEffect.SetShowBladewheel(true);

						_OnItemOptionEvent(EquipItemDefines.eMainOptionType.BladeWheel, true, false);

						skilluseEff.PlayEffect();

						bladeknifeSound.Play();

						PlayParticleEffect(effectManager.bladeWheel, true);
					}
					#endregion
				}
				break;
			case Car.eClashState.Nitro:
				// Nitro: an enemy in the same lane is hit with Boom when the car has no robot
				// model; others are destroyed normally. Hyper booster uses its own score.
				if(currentLine == dest.currentLine && null == baseData.robot)
				{
					dest.ClashProc(this, speed, Car.eClashState.Boom, Car.eDestoryEvent.Nitro);
				}
				else
				{
					dest.ClashProc(this, speed, Car.eClashState.Nitro, Car.eDestoryEvent.Nitro);
				}
				slipped = 0;
				if (IsHyperBooster())
				{
					score = CarCalculation.GetHypnoScore(mapStep, ItemOption.m_BoosterAddScore, ItemOption.m_DestroyAddScore);
					driveScore += score;
				}
				else
				{
					score = CarCalculation.GetNitroScore(mapStep, ItemOption.m_BoosterAddScore, ItemOption.m_DestroyAddScore);
					driveScore += score;
				}

				if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low))
				{
					if (IsHyperBooster()) numeric.SetNumerick(InGameNumericUnit.NumericType.EquipItemCrashPoint, score, dest.gameObject);
					else numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, score, dest.gameObject);
				}
				destroyCount += 1;
				break;
			case Car.eClashState.Back:
				if (shadowTime > 0f) break;
				// Back: the player gains a tenth of the speed difference when the enemy is faster
				// and never loses speed, so 150 against 200 becomes 155. The car moves 1 unit
				// forward with 1 s of kept acceleration. A hit while the jump animation plays
				// destroys the enemy.
				speed = Mathf.Max(speed + ((destSpeed - speed) * 0.1f), speed);
				mTrans.Translate(new Vector3(0, 0, 1));
				forwardOffset = mTrans.localPosition.z + 2;
				accelKeepTime = 1.0f;
				slipped = 0;

				if (baseData.robot == null) {
					crashSound.Play();
				} else {
					robocaCrashSound.Play();
				}

				if (baseData.IsPlaying(BaseData.eAnimName.jump))
				{
					dest.ClashProc(this, speed, Car.eClashState.Nitro, Car.eDestoryEvent.Jump);
					score = CarCalculation.JumpClashPoint(speed, destSpeed, mapStep, stageWeight, ItemOption.m_DestroyAddScore);
					driveScore += score;
					if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) numeric.SetNumerick(InGameNumericUnit.NumericType.GetPoint, score, gameObject);
					destroyCount += 1;
				} else {
					dest.ClashProc(this, speed, Car.eClashState.Front);
				}
				break;
			case Car.eClashState.BladeWheel:
				// BladeWheel destroys the enemy for the blade score; _OnClashEnemy never picks
				// this type.
				dest.ClashProc(this, speed, Car.eClashState.BladeWheel, Car.eDestoryEvent.Nitro);
				score = CarCalculation.BladeKnifeCrashPoint(speed, destSpeed, mapStep, ItemOption.m_DestroyAddScore);
				driveScore += score;
				if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack && !CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low)) numeric.SetNumerick(InGameNumericUnit.NumericType.EquipItemCrashPoint, score, dest.gameObject);	
				destroyCount += 1;
				break;
		}

		this.speed = speed;
	}

	/// <summary>
	/// Edge shot awarded without an enemy. It uses the same combo, voice and acceleration handling
	/// as an Edge crash, but with a fixed base score of 1000 plus the option bonus. The combo
	/// number shows only in Normal and time attack.
	/// </summary>
	public void ChaComboSetting()
	{
		int score = 1000;

		if (!IsNitroState())
		{
			if (GetChaChaAddCombo() > 1)
			{
				chaCombo += (int)chaChaMultiplier;
				chaCount += (int)chaChaMultiplier;
			}
			else
			{
				chaCombo += 1;
				chaCount += 1;
			}
			score += (int)(score * ItemOption.m_AddChaChaScore);
			driveScore += score;
			if (maxChaCombo < chaCombo)
			{
				maxChaCombo = chaCombo;
			}

			if (m_CurrentPlayMode == CRSystem.ePlayLevel.Normal || m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack)
			{
				chaComboNumber.Play(chaCombo);
			}
			cutin.PlayVoice((Cutin.eVoiceType)(2 + Mathf.Min(chaCombo - 1, 12)));

			forwardOffset = mTrans.localPosition.z + 2;
			accelKeepTime = Ability.m_SlashKeepFactor;

			if (chaChaMultiplier > 1f)
			{
				chachaEffect.Set(true);
			}
			else
			{
				chaEffect.Set(true);
			}

			if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
			{
				numeric.SetNumerick(InGameNumericUnit.NumericType.ComboPoint, score, gameObject);
			}
			else if( m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack )
			{
				addMaxSpeedFactor = Ability.m_AddMaxSpeedFactor * chaCount / 10f;
			}
			
			OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial2);
		}

		
	}

	/// <summary>Gets the item data.</summary>
	/// <param name="item">Get the item object package information.</param>
	public void GetItem(Item item)
	{
		// Applies a pickup and then consumes it through item.ClashProc at the end. Cases that
		// return instead of break leave the item unconsumed: oil spots under nitro or shadow, and
		// the goal line or direction collider outside time attack.
		if (item.isDestroy) return; // Exception handling.

		switch (item.itemType)
		{
			case Item.eItemType.Coin:
			case Item.eItemType.Gold10:
			case Item.eItemType.Gold20:
			case Item.eItemType.Gold30:
			case Item.eItemType.Gold50:
			case Item.eItemType.DropGold10:
			case Item.eItemType.DropGold20:
			case Item.eItemType.DropGold30:
			case Item.eItemType.DropGold50:
			{
				// Coins scale by GoldGainFactor and are truncated, e.g. 10 × 1.5 = 15; the
				// floating number shows only for more than 2. During money score, each coin pickup
				// adds coin × added × 10 to the drive score, e.g. 250 × 15 × 10 = 37500.
				int addCoin = (int)((item as ItemCoin).coinValue * Ability.m_GoldGainFactor);
				coin += addCoin;

				if (2 < addCoin) {
					numeric.SetNumerick(InGameNumericUnit.NumericType.GetCoin, addCoin, gameObject);
				}
				#region #Money score check.
				CheckMoneyScoreRate(coin);

				if (IsMoneyScoreState())
				{
					if (Glocalization.instance.spec.isDebugLog) Debug.Log("coin : " + coin + " addcoin : "+ addCoin + "  Moneyscore : " + (coin*addCoin*10));
					driveScore += coin * addCoin * 10;
				}
				#endregion
				break;
			}
			case Item.eItemType.Oil:
			{
				//TimeAttack Mode
				if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
				{
					// Outside time attack, each oil checkpoint scores the checkpoint value, moves
					// to the next map theme and stores the new stage weight before mapStep rises.
					int score = itemGroup.checkPoint;
					driveScore += score;
					checkpointNumber.Play(score);

					background.NextMapTheme();

					currentStageWeight = GetStageWeight();
					mapStep++;
				}

				float addOil = 16;

				oil += addOil;
				SetItemIcon("item0");
				oilLengthUI.Init();
				cutin.PlayVoice(Cutin.eVoiceType.CHECKPOINT);

				OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial7);

				break;
			}
			case Item.eItemType.Nitro:
			{
				if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
				{
					// Nitro lasts the item's duration plus ItemKeepDuration, halved in time
					// attack, so 4 + 1 gives 5, or 2.5. The hyper booster then rolls against its
					// rate as a whole percent.
					nitroTime = (((item as ItemNitro).duration) + Ability.m_ItemKeepDuration);
				}
				else if(m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack)
				{
					nitroTime = (((item as ItemNitro).duration) + Ability.m_ItemKeepDuration)* m_TimeAttackItemKeepFactor;
				}

				isHyperBooster = false;

				if (IsNitroState() && ItemOption.m_fHyperBooster_Rate > 0)
				{
					int rate = (int)(ItemOption.m_fHyperBooster_Rate * 100);
					int randRate = CustomRandom.Range(0, 100);

					if (rate >= randRate)
					{
						isHyperBooster = true;
						_OnItemOptionEvent(EquipItemDefines.eMainOptionType.HyperBooster, true, false);
					}
				}

				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemKeepDuration, true, false);
				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetNitroRate, true, false);

				forwardOffset = 2f;
				if (baseData.robot == null)
				{
					if (IsHyperBooster())
					{
						hyperboosterSound.Play();
					}
					else
					{
						nitroSound.Play();
					}
				}
				else
				{
					robocaBoostSound.Play();
				}

				if (baseData.robot == null)
				{
					if (IsHyperBooster())
					{
						PlayParticleEffect(effectManager.hyperboosterLeft, true);
						PlayParticleEffect(effectManager.hyperboosterRight, true);
					}
					else
					{
						PlayParticleEffect(effectManager.nitro, true);
					}
				}
				else
				{
					PlayParticleEffect(effectManager.bubbleEffect, true);
				}

				SetItemIcon("item1");
				itemGroup.firstNitro = true;
				isBoostAccel = true;
				cutin.Play(Cutin.eAnimation.Show);
				cutin.PlayVoice(Cutin.eVoiceType.BOOST);

				#region #BladeWheel
				// Picking up nitro cancels an active blade wheel.
				if (IsBladeWheelState())
				{
					bladeWheelTime = 0f;

					PlayParticleEffect(effectManager.bladeWheel, false);
					bladewheelEffect.SetShowBladewheel(false);

					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.BladeWheel, false, false);

					bladeknifeSound.Stop();
				}
				#endregion

				OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial3);

				break;
			}
			case Item.eItemType.Magnet:
			{
				// Each magnet pickup resets the timer and widens the magnet by 5.
				// addedMagnetLength tracks the widening so Update can remove all of it when the
				// time ends.
				magnetTime = (((item as ItemMagnet).duration) + Ability.m_ItemKeepDuration);

				const float setupMagnetLength = 5f;
				float beforeMagnetLength = Ability.m_MagnetLength;
				Ability.m_MagnetLength += setupMagnetLength;

				addedMagnetLength += Ability.m_MagnetLength - beforeMagnetLength;

				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemKeepDuration, true, false);
				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetMagnetRate, true, false);
				PlayParticleEffect(effectManager.magnet, true);
				SetItemIcon("item3");
				OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial4);
				break;
			}
			case Item.eItemType.SpeedUp:
			{
				// Adds to the forward offset. Without nitro it sets 2 s of kept acceleration and,
				// if a graded turbo item is equipped, plays its effects and turns on its stronger
				// acceleration.
				forwardOffset += mTrans.localPosition.z + 2;

				if (!IsNitroState())
				{
					accelKeepTime = 2;

					switch (equipAccelGrade)
					{
						case EquipItemDefines.eItemGrade.C:  PlayParticleEffect(effectManager.turboC, true); AddAccelSpeedSound_C.Play(); break;
						case EquipItemDefines.eItemGrade.B:  AddAccelSpeedSound_B.Play(); PlayParticleEffect(effectManager.turboB, true); break;
						case EquipItemDefines.eItemGrade.A:  AddAccelSpeedSound_A.Play(); PlayParticleEffect(effectManager.turboA, true); break;
						case EquipItemDefines.eItemGrade.S:  AddAccelSpeedSound_S.Play(); PlayParticleEffect(effectManager.turboS, true); break;
					}
					if (equipAccelGrade != EquipItemDefines.eItemGrade.NONE) isAccelItemOn = true;
					if (!AddAccelSpeedSound_Start.isPlaying && isAccelItemOn) {
						AddAccelSpeedSound_Start.Play();
					}
					_OnItemOptionEvent(EquipItemDefines.eMainOptionType.AddAccelspeed, true, false);
				}

				break;
			}
			case Item.eItemType.Barricades:
			{
				// Barricades are ignored in shadow or nitro. Otherwise speed drops 5%, not below
				// 10, so 200 becomes 190, and kept acceleration ends.
				if (shadowTime > 0f)
					break;

				if (!IsNitroState())
				{
					float speed = this.speed;

					speed *= 0.95f;
					this.speed = Mathf.Max(speed, 10f);

					accelKeepTime = 0f;

					PlayParticleEffect(effectManager.sparkFront, true);
					crashSound.Play();
				}
				break;
			}
			case Item.eItemType.Bumper:
			{
				// A bumper is added in every case; the skill icon events fire only when the count
				// was below the limit.
				if (Ability.m_BumperCount < Ability.m_LimitBumperCount)
				{
					_OnSkillIconEvent(SkillDefines.eAbilityType.BumperCount, true, false);
					_OnSkillIconEvent(SkillDefines.eAbilityType.LimitBumperCount, true, false);
				}
				Ability.m_BumperCount++;
				bumperEffect.SetBumperCount(Ability.m_BumperCount);

				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetBumperRate, true, false);
				SetItemIcon("item4");

				OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial5);
				break;
			}
			case Item.eItemType.Shadow:
			{
				if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
				{
					// Shadow lasts the item's time plus ItemKeepDuration, halved in time attack.
					// Its sound starts at volume 0 for Update to fade in.
					shadowTime = (((item as ItemShadow).duration) + Ability.m_ItemKeepDuration);
				}
				else if(m_CurrentPlayMode == CRSystem.ePlayLevel.TimeAttack)
				{
					shadowTime = (((item as ItemShadow).duration) + Ability.m_ItemKeepDuration) * m_TimeAttackItemKeepFactor;
				}

				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemKeepDuration, true, false);
				_OnSkillIconEvent(SkillDefines.eAbilityType.ItemGetShadowRate, true, false);
				SetItemIcon("item7");

				shadowSound.Play();
				shadowSound.volume = 0f;

				changeTexMgr.SetMaterial(1);

				PlayParticleEffect(effectManager.shadowEF, true);

				OnShowTutorial_Old(TutorialManager.eMessageType.PTTutorial8);

				break;
			}
			case Item.eItemType.OilSpots:
			{
				if (IsNitroState() || shadowTime > 0f)
					return;

				// The slip direction depends on which side of the spot's x plus 0.9 the car is on:
				// left of it slips left (1), otherwise right (2). Recovery starts with a 1/60 s
				// window once the 0.5 s stun ends.
				float itemPos = item.mTrans.localPosition.x + 0.9f;

				baseData.Play(BaseData.eAnimName.damage);
				baseData.PlayRobot(BaseData.eAnimName.damage);
				if (mTrans.localPosition.x < itemPos) {
					slipped = 1;
				} else {
					slipped = 2;
				}

				recoverySlippedTime = 1 / 60f;
				recoverySlippedInput = 0;
				recoverySlippedCount = 1;

				damageElapsedTime = 0.5f;

				PlayParticleEffect(effectManager.oilSpotsEffect, true);
				break;
			}
			case Item.eItemType.BombDrum:
			{
				if (IsNitroState() || shadowTime > 0f)
					break;

				// A bumper absorbs the drum. Otherwise speed is multiplied by the drum's factor,
				// or by 0.5 if the item is not an ItemBombDrum, so 200 becomes 100, not below 10.
				if (Ability.m_BumperCount > 0)
				{
					Ability.m_BumperCount--;
					bumperEffect.SetBumperCount(Ability.m_BumperCount);
				}
				else
				{
					ItemBombDrum itemBombDrum = item as ItemBombDrum;
					float decSpeedFactor;

					if (itemBombDrum)
					{
						decSpeedFactor = itemBombDrum.DecSpeedFactor;
					}
					else
					{
						decSpeedFactor = 0.5f;
					}
					float speed = this.speed;

					speed *= decSpeedFactor;
					this.speed = Mathf.Max(speed, 10f);

					damageElapsedTime = 0.5f;
					forwardOffset = -2f;
					accelKeepTime = 0f;

					baseData.Play(BaseData.eAnimName.damage);
					baseData.PlayRobot(BaseData.eAnimName.damage);
					chaCombo = 0;
					FailJewelCombo();

					PlayParticleEffect(effectManager.sparkFront, true);
					skidSound.Play();
					PlayParticleEffect(effectManager.explisionEffect, true);

				}
				break;
			}
			case Item.eItemType.Jewel:
			{
				// Jewels raise the jewel combo and score by combo size; the best combo is kept for
				// the result log.
				string groupKey = (item as HurdleJewel).groupKey;
				jewelLastSuccessGroupKey = groupKey;
				int combo = PlusJewelCombo();

				if (bestJewelCombo < combo)
				{
					bestJewelCombo = combo;
				}

				int score = CarCalculation.JewelClashPoint(combo);

				numeric.SetNumerick(InGameNumericUnit.NumericType.JewelPoint, score, gameObject);
				driveScore += score;
				jewelScore += score;
				break;
			}
			case Item.eItemType.JewelSmall:
			{
				string groupKey = (item as HurdleJewel).groupKey;
				jewelLastSuccessGroupKey = groupKey;
				int combo = PlusJewelCombo();

				if (bestJewelCombo < combo)
				{
					bestJewelCombo = combo;
				}

				int score = CarCalculation.SmallJewelClashPoint(combo);

				numeric.SetNumerick(InGameNumericUnit.NumericType.JewelPoint, score, gameObject);
				driveScore += score;
				jewelScore += score;
				break;
			}
			case Item.eItemType.GoalLine:
			{
				// TimeAttack mode 에서만...
				if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
				{
					return;
				}

				// Crossing the goal stops the timer and ends all boosts. From now on, Update ends
				// the race once the car stops.
				m_TimeAttack_PassPinishLine = true;
				m_TimeAttackManager.m_UIManager.StopTimer();

				accelSound.Stop();
				accel2Sound.Stop();

				nitroTime = 0;
				shadowTime = 0;

				PlayParticleEffect(effectManager.nitro, false);
				PlayParticleEffect(effectManager.hyperboosterLeft, false);
				PlayParticleEffect(effectManager.hyperboosterRight, false);
				PlayParticleEffect(effectManager.shadowEF, false);

				PlayParticleEffect(effectManager.turboC, false);
				PlayParticleEffect(effectManager.turboB, false);
				PlayParticleEffect(effectManager.turboA, false);
				PlayParticleEffect(effectManager.turboS, false);
				break;
			}
			case Item.eItemType.DirectionCollider:
			{
				if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
				{
					return;
				}

				m_TimeAttackManager.m_PlayerManager.m_IsDirectionCollider = true;
				break;
			}
			case Item.eItemType.Star:
				CheckRateDoubleStar();
				collectParts.ViewCollection();
				break;
		}

		item.ClashProc(null, 0.0f, Car.eClashState.None);
	}

	/// <summary> Used item is the appearance of the icon that appears on the screen the function. </summary>
	/// <param name="s">Item sprite SpriteName.</param>
	private void SetItemIcon(string s)
	{
		// Shows the named sprite fully opaque for 1 second; Update moves it beside the car and
		// then hides it.
		getItemIcon.spriteName = s;
		getItemIcon.MakePixelPerfect();
		getItemIcon.alpha = 1f;
		showTimeForItemIcon = 1f;
	}

	/// <summary>Acceleration (ex: start shot, edge shot, turbo shot) after Initialize Player. </summary>
	public void ResetEdgeShot()
	{
		// Ends kept acceleration and the combo, and switches off every turbo effect and sound;
		// side crashes call this.
		forwardOffset = 0f;

		accelKeepTime = 0.0f;
		isAccelItemOn = false; // AccelItem Init.
		chaCombo = 0;

		PlayParticleEffect(effectManager.turboC, false);
		PlayParticleEffect(effectManager.turboB, false);
		PlayParticleEffect(effectManager.turboA, false);
		PlayParticleEffect(effectManager.turboS, false);
		AddAccelSpeedSound_C.Stop();
		AddAccelSpeedSound_B.Stop();
		AddAccelSpeedSound_A.Stop();
		AddAccelSpeedSound_S.Stop();
		_OnItemOptionEvent(EquipItemDefines.eMainOptionType.AddAccelspeed, false, false);
	}

	/// <summary>Adding the combo. </summary>
	public int PlusJewelCombo()
	{
		jewelCombo += 1;
		return jewelCombo;
	}

	/// <summary>Combos fail. </summary>
	public void FailJewelCombo()
	{
		// Nitro protects the jewel combo. Otherwise, while a combo is running, a JewelComboDefence
		// charge is spent instead of resetting it, and the icon is disabled when the last charge
		// is used.
		if (IsNitroState()) return;

		if (jewelCombo > 0 && Ability.m_JewelComboDefence > 0)
		{
			Ability.m_JewelComboDefence -= 1;
			_OnSkillIconEvent(SkillDefines.eAbilityType.JewelComboDefence, true, Ability.m_JewelComboDefence == 0);
		}
		else
		{
			jewelCombo = 0;
		}
	}
	#endregion

	#region %Start phase.
	/// <summary>Until the game start. </summary>
	public void GameStart()
	{
		// Starts the race. Setting isGameStart enables input, speed, oil use and the timers in
		// Update. Engine and music start, and consumed items are applied now so their nitro begins
		// with the race. The nitro start button is offered, and the synergy effect shows if the
		// driver matches this car.
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("Player GameStart");
		isGameStart = true;
		accel2Sound.Play();
		accelSound.Play();

		SetPlayBGM(true);

		_ApplyItemAbility();

		if(m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			if (rivalData != null)
			{
				rivalNickname.text = rivalData.nickname;
				rivalRecordSprite.SetNumericSprite(Mathf.Max(rivalData.score - driveScore, 0));
			}
			else
			{
				rivalRecordSprite.SetNumericSprite(0);
			}
		}

		centerItemButton.SetItemCode(CRSystem.eItemCode.Nos);

		_OnSkillIconEvent(SkillDefines.eAbilityType.MaxSpeedFactor, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.FrontSensorFactor, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.MiniScaleFactor, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.SubOilCount, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.OilConsumeFactor, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.AccelAddFactor, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.MagnetLength, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.GoldGainFactor, false, false);
		_OnSkillIconEvent(SkillDefines.eAbilityType.HandlingFactor, false, false);

		DriverData driverData = DriverDataBase.inst.GetDriverDataFromClientIndex(driverNo);
		if (driverData.synergyCar == carIndex)
		m_SynergyUI.ShowEffect(driverNo);
	}

	/// <summary>Skill Icon Event Init Setting. </summary>
	private void _OnSkillIconEvent(SkillDefines.eAbilityType type, bool selfDeActivate, bool selfDisable)
	{
		skillIconList.OnEvent(type, selfDeActivate, selfDisable);
	}

	/// <summary>Skill Icon Event Duration Setting. </summary>
	private void _OnSkillIconEvent(SkillDefines.eAbilityType type, float fillAmount)
	{
		skillIconList.OnEvent(type, fillAmount);
	}

	/// <summary>Runs the resume function when the application begins. </summary>
	public void Resume()
	{
		// Matches the audio pause state to isPause, and only after Init.
		if (isInitialize) AudioListener.pause = isPause;
	}

	/// <summary>Per cost center behavior occurs when the jump button is pressed. </summary>
	public void PressedJumpButton()
	{
		// Ignored mid-jump. A robot car toggles between car and robot form instead of jumping.
		// Entering robot form swaps model, effect parent, material and collider at once and stops
		// the engine sound; leaving it is finished in Update when robot2car ends. Either way
		// isJumping is set and the jump is counted.
		if (isJumping) return;

		if (baseData.robot != null)
		{
			if (!baseData.isTransformRobot)
			{
				baseData.isTransformRobot = true;

				playerEffect.transform.parent = effectManager.robotEffectObject.transform;
				playerEffect.transform.localPosition = Vector3.zero;
				playerEffect.transform.localRotation = Quaternion.identity;

				NGUITools.SetActive(baseData.model, false);
				NGUITools.SetActive(baseData.robot, true);
				if (changeTexMgr.selectTexure == 1) {
					changeTexMgr.SetMaterial(1);
				} else {
					changeTexMgr.SetMaterial(2);
				}
				mCollider = GetComponentInChildren<Collider>();

				baseData.PlayRobot(BaseData.eAnimName.car2robot);
				accelSound.Stop();
				accel2Sound.Stop();
			}
			else
			{
				baseData.isTransformRobot = false;
				baseData.PlayRobot(BaseData.eAnimName.robot2car);
			}
			robocaTransformSound.Play();
		}
		else
		{
			baseData.Play(BaseData.eAnimName.jump);
			jumpSound.Play();
		}

		isJumping = true;
		jumpCount += 1;
	}

	/// <summary>Per cost center behavior occurs when the turbo button is pressed. </summary>
	public void PressedTurboButton()
	{
		// A turbo can be used only when no boost is running and the player has turbos and oil; the
		// use is sent to the server in the background.
		if (!isBoostAccel)
		{
			if (turboCount > 0 && oil > 0)
			{
				_DoTurboItem();
				itemUseList.Append(7);
				itemUseList.Append("-");

				StartCoroutine(SendNetUseItem(CRSystem.eItemCode.Turbo));
			}
		}
	}

	/// <summary>Initiates the use of the item. </summary>
	/// <param name="itemCode">Item code.</param>
	private IEnumerator SendNetUseItem(CRSystem.eItemCode itemCode) {
		// No retry. On success, missions and item counts are updated. A network failure queues the
		// use for resending at race end, and any other failure shows the reboot popup.
		ODUseItemCommand command = OANetCommand.MakeInstance<ODUseItemCommand>();
		command.Init(itemCode);
		command.retryType = OANetCommand.eRetryType.None;

		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		if (result.isSuccess)
		{
			UseItemCompleteServer();
		}
		else
		{
			ONetCommandFailResultData failData = result.GetResultData<ONetCommandFailResultData>();
			if (failData.isNetError == false)
			{
				RebootApplicationPopup.Create();
			}
			else
			{
				AddNetSyncFailItem(false, itemCode);
			}
		}
	}

	/// <summary>Completed item use. </summary>
	private void UseItemCompleteServer()
	{
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("UserItemCompleteServer");
		HTTP_UseItem useItem = (HTTP_UseItem)HTTP_Recv.instance.GetRecvData("HTTP_UseItem");

		CRSystem.instance.SetMission(useItem.missions, false);

		CRSystem.instance.currentItemCount.SetItemCount((CRSystem.eItemCode)useItem.itemCode, useItem.itemCount);

		Generic_HTTP_Log.ItemUse(useItem.itemCode);
	}

	/// <summary>Pressed nos item button.</summary>
	public void PressedNitroOfStartButton()
	{
		// The start nitro lasts 15 s, or 7.5 s in time attack.
		if (m_CurrentPlayMode != CRSystem.ePlayLevel.TimeAttack)
		{
			_DoNitroItem(15f);
		}
		else
		{
			_DoNitroItem(7.5f);
		}

		StartCoroutine(SendNetUseItem(CRSystem.eItemCode.Nos));

		itemUseList.Append(2);
		itemUseList.Append("-");
	}

	/// <summary>Pressed emergency item button. </summary>
	/// <param name="boughtItem">If true then item not bought.</param>
	public void PressedEmergencyOilButton(bool boughtItem)
	{
		// An owned item adds 16 oil and is reported as used. Otherwise it is bought when gold is
		// above subOilCost, with the oil given before the server replies; without enough gold, a
		// popup opens. An entry is appended to itemUseList after every path.
		if (boughtItem)
		{
			_DoEmergency();

			itemUseList.Append(6);
			itemUseList.Append("-");

			StartCoroutine(SendNetUseItem(CRSystem.eItemCode.Emergency));
		}
		else
		{
			isEmergencyShown = true;
			if (PlayerDataBase.instance.goldAmount > subOilCost)
			{
				_DoEmergency();
				StartCoroutine(SendNetBuyUseItem(CRSystem.eItemCode.Emergency));
			}
			else
			{
				PopUp.Create(PopUp.eStyle.Done, gameObject, "BuySubOilCancel", string.Empty, "FailBuySubOil");
			}
		}
		itemUseList.Append(6);
		itemUseList.Append("-");
	}

	/// <summary>Initiates the purchase and use of the item. </summary>
	/// <param name="itemCode">Item code.</param>
	private IEnumerator SendNetBuyUseItem(CRSystem.eItemCode itemCode)
	{
		// Shows loading, retries through a message box and, on success, deducts the gold and logs
		// the purchase.
		Loading.Create("SendNetBuyUseItem");
		ODBuyUseItemCommand command = OANetCommand.MakeInstance<ODBuyUseItemCommand>();
		command.Init(itemCode);
		command.retryType = OANetCommand.eRetryType.MessageBox;

		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			BuyUseItemCompleteServer();
		}
	}

	/// <summary>
	/// Closing the not-enough-gold popup marks the offer as shown, so it is not offered again.
	/// </summary>
	private void BuySubOilCancel()
	{
		isEmergencyShown = true;
		isPause = false;
	}
	private void BuyUseItemCompleteServer()
	{
		hasEmergencyItem = false;
		isEmergencyShown = true;

		// Gold is reduced locally by the cost once the server has confirmed.
		PlayerDataBase.instance.goldAmount -= subOilCost;
		Generic_HTTP_Log.BuyUseItem(6, subOilCost, PlayerDataBase.instance.goldAmount);

		itemUseList.Append(6);
		itemUseList.Append("-");
	}
	private void BuyUseItemFailServer()
	{
		Loading.ReleaseObject();
		isPause = false;
		hasEmergencyItem = false;
		isEmergencyShown = true;
	}

	/// <summary>Player pause. </summary>
	public void PressedPauseButton()
	{
		// Freezes the game: Update returns early, time scale and audio stop, and the frame cap is
		// lifted.
		if (!isInitialize)
			return;

		isPause = true;

		NGUITools.SetActive(pauseObject, true);

		Application.targetFrameRate = -1;
		AudioListener.pause = true;
		Time.timeScale = 0f;
	}

	/// <summary>Until the game start. </summary>
	public void PressedContinuePlayButton()
	{
		pauseButton.isChecked = false;
		isPause = false;

		NGUITools.SetActive(pauseObject, false);

		Application.targetFrameRate = 30;
		AudioListener.pause = false;

		// Time stays frozen if a tutorial is open; DisableTutorial restores it.
		if (isTutorial == false)
			Time.timeScale = 1f;
	}

	private void OnLanding()
	{
		isJumping = false;
	}

	/// <summary>Per cost center behavior occurs when the camera button is pressed. </summary>
	private void OnPressCamera()
	{
		// Cycles A, B, C and back to A; blocked while a boss is getting ready, during the fight
		// and during the boss camera move.
		if (isBossMode || isBossReady || isChangeBossCamera) return;

		if (changeCamera.type == ChangeCamera.eType.A)
		{
			SetCameraType(ChangeCamera.eType.B);
		}
		else if (changeCamera.type == ChangeCamera.eType.B)
		{
			SetCameraType(ChangeCamera.eType.C);
		}
		else
		{
			SetCameraType(ChangeCamera.eType.A);
		}
	}

	/// <summary>Set the camera type. </summary>
	/// <param name="type">Camera type.</param>
	public void SetCameraType(ChangeCamera.eType type)
	{
		Transform trans = Camera.mainCamera.transform;

		// A, B and C set fixed poses and are saved for the next race. Boss saves the current mode
		// and pose and starts the gradual move in Update, returning before the save so Boss is
		// never stored.
		if (type == ChangeCamera.eType.A)
		{
			trans.localPosition = new Vector3(0f, 5f, -6f);
			trans.eulerAngles = new Vector3(32.9f, 0f, 0f);

			changeCamera.sprite.spriteName = "BTNCameraView0";
		}
		else if (type == ChangeCamera.eType.B)
		{
			trans.localPosition = new Vector3(0.1625485f, 3.339530f, -4.6f);
			trans.eulerAngles = new Vector3(29.99840f, 0f, 0f);

			changeCamera.sprite.spriteName = "BTNCameraView1";
		}
		else if (type == ChangeCamera.eType.C)
		{
			trans.localPosition = new Vector3(0f, 6.639935f, -7.430027f);
			trans.eulerAngles = new Vector3(29.99840f, 0f, 0f);

			changeCamera.sprite.spriteName = "BTNCameraView2";
		}
		else if (type == ChangeCamera.eType.Boss)
		{
			prevCameraMode = changeCamera.type;
			prevCameraPos = trans.localPosition;
			prevCameraAngle = trans.eulerAngles;

			isChangeCompletePos = false;
			isChangeCompleteAngle = false;
			isChangeCompleteFov = false;
			isChangeBossCamera = true;

			return;
		}

		CameraQuake quake = Camera.mainCamera.GetComponent<CameraQuake>();
		quake.SetPivotPosition(Camera.mainCamera.transform.localPosition);

		changeCamera.type = type;
		PlayerPrefs.SetInt("CameraType", (int)changeCamera.type);
	}

	/// <summary>Gets the camera type. </summary>
	/// <returns>Camera type.</returns>
	public string GetCameraType()
	{
		return changeCamera.type.ToString();
	}

	/// <summary>Start the Nitro item. </summary>
	/// <param name="duration">Nitro item duration.</param>
	private void _DoNitroItem(float duration)
	{
		// Oil is raised to at least 0.1 so an empty tank neither stops the boost nor ends the
		// race. The boost flag makes _CalcSpeed accelerate at double rate.
		nitroTime = duration;
		isBoostAccel = true;
		oil = Mathf.Max(oil, 0.1f);
		forwardOffset = 2f;

		if (baseData.robot == null)
		{
			if (IsHyperBooster())
			{
				hyperboosterSound.Play();
				PlayParticleEffect(effectManager.hyperboosterLeft, true);
				PlayParticleEffect(effectManager.hyperboosterRight, true);
			}
			else
			{
				nitroSound.Play();
				PlayParticleEffect(effectManager.nitro, true);
			}
		}
		else
		{
			robocaBoostSound.Play();
			PlayParticleEffect(effectManager.bubbleEffect, true);
		}

		cutin.Play(Cutin.eAnimation.Show);
		cutin.PlayVoice(Cutin.eVoiceType.BOOST);
	}

	/// <summary>Start the Turbo item. </summary>
	private void _DoTurboItem()
	{
		// A turbo is a boost without nitro: double acceleration until maximum speed, at the cost
		// of one turbo.
		isBoostAccel = true;
		turboCount -= 1;
		turboSprite.SetNumericSprite(turboCount);
		cutin.PlayVoice(Cutin.eVoiceType.TURBO);
	}

	/// <summary>Start the Emergency item. </summary>
	private void _DoEmergency()
	{
		// Emergency oil adds 16 and starts a boost.
		oil += 16;
		isBoostAccel = true;
		cutin.PlayVoice(Cutin.eVoiceType.OIL);
	}

	/// <summary>Set boss mode. </summary>
	/// <param name="bossIdx">Boss idx.</param>
	public void SetBossReady(int bossIdx)
	{
		// Begins the boss intro with the camera move, cutin, full-size body and start sound;
		// OnBossStart then turns on boss mode.
		isBossReady = true;
		SetCameraType(ChangeCamera.eType.Boss);
		bossAppearCutin.AppearCutin(bossIdx);
		SetBossModeSize(true);
		bossStartSound.Play();
	}

	/// <summary>Set size boss mode. </summary>
	private void SetBossModeSize(bool bFlag)
	{
		// Boss fights use full size 1, and afterwards the body returns to MiniScaleFactor.
		float scale;

		if (bFlag)
		{
			scale = 1.0f;
		}
		else
		{
			scale = Ability.m_MiniScaleFactor;
		}

		Transform matrix = body.transform;

		matrix.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>Set on boss mode.</summary>
	public void OnBossStart()
	{
		// An active bull horn is ended and put on cooldown before boss mode, during which its
		// timers are frozen.
		if (IsBullHornBumperState())
		{
			InitBullBumper();
		}

		isBossReady = false;
		isBossMode = true;
		itemOptionIconUI.OnBossMode(true);
	}

	/// <summary>Boss result setting.</summary>
	public void OnBossResult(bool isSuccess, int bossIdx, int bossLevel, float remainHP, int bossLine)
	{
		// A win unlocks the boss, adds boss credit up to bossClearEnableMaxCredit, adds boss score
		// and scatters rewards, with a bonus roll against starDropRate while fewer than 5 rewards
		// have been given. A loss keeps the remaining HP and counts the failure. Either way the
		// body shrinks again, and a 2 s cross-fade ends boss mode in Update.
		if (isSuccess)
		{
			bossClearCount++;
			BossDataBase.instance.SetBossUnlockPoint(bossIdx, bossLevel);
			bossCredit = System.Math.Min(CarCalculation.AddCollectParts(bossCredit, bossLevel), this.bossClearEnableMaxCredit);
			if (this.bossClearEnableMaxCredit <= bossCredit)
			{
				isBossCreditMax = true;
			}
			bossScore += CarCalculation.BossClashPoint(bossLevel);
			bossRemainHP = 0;
			bossFailCount = 0;
			isBossSuccess = true;

			bool isBonusScatter = false;
			if (bossRewardCount < 5) isBonusScatter = CustomRandom.Range(1, 101) < starDropRate;

			itemGroup.ScatterBossReward(bossLine, isBonusScatter);
		}
		else
		{
			bossRemainHP = remainHP;
			isBossSuccess = false;
			bossFailCount++;
		}

		SetBossModeSize(false);
		itemOptionIconUI.OnBossMode(false);
		isCleanupBossEffect = true;
		crossFadeTime = 2.0f;
		crossFadeBoss = true;
		isBossFinished = true;
	}

	/// <summary>Set on rival mode.</summary>
	public void OnRivalStart()
	{
		// Pauses the main music and plays the rival theme while the rival timer runs.
		isRivalBattle = true;
		SetSwapBGM(false, rivalSound);

		rivalTimer.OnStart();
	}

	/// <summary>Rival result setting.</summary>
	/// <param name="result">Rival battle result type.</param>
	public void OnRivalResult(EnemyRival.ResultRecord result)
	{
		// Any success counts a win and adds rival points, and a runaway counts as a fail. Other
		// results only restore the music.
		switch (result)
		{
			case EnemyRival.ResultRecord.Success_Pass:
			case EnemyRival.ResultRecord.Success_Bumper:
			case EnemyRival.ResultRecord.Success_Nitro:
			case EnemyRival.ResultRecord.Success_Push:
			case EnemyRival.ResultRecord.Success_Jump:
				rivalWinCount++;
				rivalScore += CarCalculation.RivalClashPoint();
				rivalTimer.OnResult(RivalTimer.eTypeRivalState.Success);
				break;
			case EnemyRival.ResultRecord.Fail_Runaway:
				rivalTimer.OnResult(RivalTimer.eTypeRivalState.Fail);
				break;
		}

		SetSwapBGM(true, rivalSound);
		isRivalBattle = false;
	}

	/// <summary>Play passing sound. </summary>
	/// <param name="pan">Sound pan.</param>
	public void OnPassingSound(float pan)
	{
		// Passing sounds play only during slipstream, on the first idle source, panned to the
		// given side; if all sources are busy, nothing plays.
		if (!effectManager.slipStream.isPlaying)
			return;

		for (int i = 0; i < passingSound.Length; ++i)
		{
			if (!passingSound[i].isPlaying)
			{
				passingSound[i].pan = pan;
				passingSound[i].Play();
				break;
			}
		}
	}

	/// <summary>Replaces the BGM each game mode. </summary>
	/// <param name="_On">If true then Bgm on.</param>
	/// <param name="_snd">Audio source sound.</param>
	private void SetSwapBGM(bool _On, AudioSource _snd)
	{
		// The main music is chosen by play level index. Switching on restarts the car or robot
		// music and stops the given sound; switching off pauses both musics and plays the given
		// sound.
		AudioSource snd = mainBgmSound[(int)m_CurrentPlayMode];

		if (_On)
		{
			if (baseData.robot == null)
			{
				snd.Play();
			}
			else
			{
				robocaBGMSound.Play();
			}
			_snd.Stop();
		}
		else
		{
			snd.Pause();
			robocaBGMSound.Pause();
			_snd.Play();
		}
	}

	/// <summary>Playback Bgm. </summary>
	/// <param name="_On">If true then set bgm on.</param>
	private void SetPlayBGM(bool _On)
	{
		AudioSource snd = mainBgmSound[(int)m_CurrentPlayMode];

		if (_On)
		{
			if (baseData.robot == null)
			{
				snd.Play();
			}
			else
			{
				robocaBGMSound.Play();
			}
		}
		else
		{
			snd.Stop();
			robocaBGMSound.Stop();
		}
	}

	/// <summary>Playback weapon sound. </summary>
	/// <param name="weaponIdx">Weapon Idx.</param>
	public void PlayWeaponSound(int weaponIdx, bool isPlay)
	{
		if (isPlay)
		{
			weaponSound[weaponIdx].Play();
		}
		else
		{
			weaponSound[weaponIdx].Stop();
		}
	}

	/// <summary>Play the weapon hit sound.</summary>
	/// <param name="weaponIdx">Weapon Idx.</param>
	public void PlayWeaponHitSound(int weaponIdx)
	{
		bossHitSound[weaponIdx].Play();
	}

	/// <summary>Draw collision area when developing.</summary>
	private void OnDrawGizmos()
	{
		// Draws the collider box and the front sensor box, sized the same way as in _OnCollision.
		Collider col = GetComponentInChildren<Collider>();
		if (col != null)
		{
			Bounds b = col.bounds;

			Gizmos.DrawWireCube(b.center, b.size);

			b.size += new Vector3(1f, 0f, (4f + speed / baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor)) * Ability.m_FrontSensorFactor);

			Gizmos.DrawWireCube(b.center, b.size);

		}
	}

	/// <summary>Enable Tutorial.</summary>
	public void EnableTutorial()
	{
		// Tutorials freeze time as well as Update.
		isTutorial = true;
		Time.timeScale = 0;
	}

	/// <summary>Disable tutorial.</summary>
	public void DisableTutorial()
	{
		isTutorial = false;
		Time.timeScale = 1;
	}

	private void OnShowTutorial_Old(TutorialManager.eMessageType type)
	{
		tutorialMgr.Show(type);
	}

	private void OnShowTutorial(TutorialManager.eMessageType type)
	{
		tutorialMgr.Show(type);
	}
	#endregion

	#region %Memory hackin prevention
	void _SecurityMemoryVerify()
	{
		// Reads each listed race value and writes it straight back, every frame, before anything
		// else in Update.
		coin = coin;
		oil = oil;

		shadowTime = shadowTime;

		nitroTime = nitroTime;
		nitroRemainTime = nitroRemainTime;

		turboCount = turboCount;
		isEmergencyShown = isEmergencyShown;

		hasEmergencyItem = hasEmergencyItem;

		isBoostAccel = isBoostAccel;

		driveScore = driveScore;
		rivalScore = rivalScore;
		jewelScore = jewelScore;

		totalResultScore = totalResultScore;
		isRivalBattle = isRivalBattle;

		isBossMode = isBossMode;
		rivalWinCount = rivalWinCount;
		isHyperBooster = isHyperBooster;
		bladeWheelTime = bladeWheelTime;
		bullHornCoolTime = bullHornCoolTime;
		bullHornTime = bullHornTime;
		chaChaMultiplier = chaChaMultiplier;
		moneyScoreTime = moneyScoreTime;
		isDoubleStar = isDoubleStar;
		isAccelItemOn = isAccelItemOn;
	}
#endregion

  /**
  * Adjusts the engine sound pitch (or robot run animation) by speed.
  */
  private void SetAccelPitch( float _spd ) {
		// Engine pitch rises with speed: 1 + 0.005 × speed and 0.5 + 0.003 × speed, so 2.0 and 1.1
		// at speed 200. The Pony in class C uses gentler slopes starting from 1.5 and 1, giving
		// 1.75 and 1.15 at 200. With no engine sound playing, a robot in race form runs its
		// animation at speed / max + 0.3.
		if (accelSound.isPlaying) {
			if (carName == "Pony") {
				if (userCarClassType == CRSystem.eCarClassType.C) {
					accelSound.pitch = 1.5f + (_spd * 0.005f / 4);
					accel2Sound.pitch = 1f + (_spd * 0.003f / 4);
				} else {
					accelSound.pitch = 1f + _spd * 0.005f;
					accel2Sound.pitch = 0.5f + _spd * 0.003f;
				}
			} else {
				accelSound.pitch = 1f + (_spd * 0.005f);
				accel2Sound.pitch = 0.5f + (_spd * 0.003f);
			}
		} else if(baseData.isTransformRobot && !isJumping && baseData.IsPlayingRobot(BaseData.eAnimName.race)) {
				baseData.PlayRobot(BaseData.eAnimName.race,((_spd)/baseData.GetCorrectedMaxSpeed(Ability.m_MaxSpeedFactor + addMaxSpeedFactor)) + 0.3f);
		}
	}

	/// <summary>
	/// Reassigns sound sources by clip name; the horse clips replace the engine and jump sounds
	/// only for the Pony in class C.
	/// </summary>
	private void ResetPonySounds() {
		AudioSource[] audioSounds = GetComponents<AudioSource>();
		foreach (AudioSource audioSound in audioSounds) {

			if (audioSound.clip.name == "accel 1") {
				accelSound = audioSound;

			} else if (audioSound.clip.name == "accel 2") {
				accel2Sound = audioSound;

			} else if (audioSound.clip.name == "horsehoof") {
				if (carName == "Pony" && userCarClassType == CRSystem.eCarClassType.C) {
					accelSound = audioSound;
					accel2Sound = audioSound;
				}

			} else if (audioSound.clip.name == "jump") {
				jumpSound = audioSound;

			} else if (audioSound.clip.name == "ChaChaCha_ Horses_Jump") {
				if (carName == "Pony" && userCarClassType == CRSystem.eCarClassType.C) {
					jumpSound = audioSound;
				}
			}
		}
	}

	/// <summary>유저의 아이템 옵션을 반영한다.</summary>
	private void _ApplyItemOption()
	{
		// 사용 슬롯 체크.
		for (int idx = 0; idx < 2; ++idx)
		{
			// Reads equipment slots 0 and 1. Empty slots are skipped; each equipped item is
			// applied and given an option icon.
			EquipItemDynamicData itemdata = PlayerDataBase.instance.GetEquipItemData((EquipSlotDefines.eSlotType)idx);
			if (itemdata != null)
			{
				 _ApplyItemOption(itemdata, (EquipSlotDefines.eSlotType)idx);
				itemOptionIconUI.AddData(itemdata.staticData.mainOption.mainOptionType,itemdata.staticData.mainOption.skillType);
			}
		}
	}

	/// <summary>주 옵션을 플레이어의 능력에 반영한다.</summary>
	/// <param name="slotPos">장착 슬롯 정보.</param>
	private void _ApplyItemOption(EquipItemDynamicData itemdata, EquipSlotDefines.eSlotType slotPos)
	{
		// Adds the item's main option into ItemOption, then up to two sub options scaled by its
		// reinforce level, most of which are also added to Ability.
		if (Glocalization.instance.spec.isDebugLog) Debug.Log("_ApplyItemOption : slot " + slotPos + " itemdata " + itemdata.staticData);
		
		switch (itemdata.staticData.mainOption.mainOptionType)
		{
			case EquipItemDefines.eMainOptionType.BladeWheel :
				ItemOption.m_fBladeWheel_Rate += itemdata.GetMainOptionValue();
				ItemOption.m_fBladeWheel_Duration += itemdata.staticData.mainOption.DurationVal;	
				break;

			//BullBumper의 쿨타임
			case EquipItemDefines.eMainOptionType.BullHornBumper :
				ItemOption.m_fBullHornBumper_CoolTime += itemdata.GetMainOptionValue();
				ItemOption.m_fBullHornBumper_Duration += itemdata.staticData.mainOption.DurationVal;
				break;

			//차차콤보 체크.
			case EquipItemDefines.eMainOptionType.ChaChaCombo :
				ItemOption.m_fChaChaCombo_Rate += itemdata.GetMainOptionValue();
				ItemOption.m_fChaChaCombo_Duration += itemdata.staticData.mainOption.DurationVal;
				break;

			//너스의 위력 증가 주옵션.			
			case EquipItemDefines.eMainOptionType.HyperBooster :
				ItemOption.m_fHyperBooster_Rate += itemdata.GetMainOptionValue();
				ItemOption.m_fHyperBooster_Speedval += itemdata.staticData.mainOption.DurationVal;
				break;

			case EquipItemDefines.eMainOptionType.MoneyScore :
				ItemOption.m_fMoneyScore_Rate += itemdata.GetMainOptionValue();
				ItemOption.m_fMoneyScore_Duration += itemdata.staticData.mainOption.DurationVal;
				break;

			case EquipItemDefines.eMainOptionType.AddWeight:
				ItemOption.m_fAddWeight += itemdata.GetMainOptionValue();
				ItemOption.m_AddWeight_Duration += itemdata.staticData.mainOption.DurationVal;
				// Added weight goes onto the car at once, so later weight-based values use it.
				baseData.weight += (int)ItemOption.m_fAddWeight;
				break;

			// Machine gun firing time.
			case EquipItemDefines.eMainOptionType.MachineGun :
				ItemOption.m_fMachineGun += itemdata.GetMainOptionValue();
				break;

			case EquipItemDefines.eMainOptionType.RocketDamage ://로캣라키의 로캣의 위력 증가
				ItemOption.m_fRocketDamage += itemdata.GetMainOptionValue();
				break;			
			case EquipItemDefines.eMainOptionType.GetDoubleStar ://스타건
				ItemOption.m_fGetDoubleStarRate += itemdata.GetMainOptionValue();
				break;
			case EquipItemDefines.eMainOptionType.AddAccelspeed ://터보가속
				ItemOption.m_fAddAccelspeed += itemdata.GetMainOptionValue();
				// The item grade decides which turbo effect and sound SpeedUp pickups play.
				equipAccelGrade = itemdata.itemGrade;
				break;
		}

		for (int i = 0; i < 2; i++)
		{
		    EquipItem.SubOption subOption = itemdata.subOptionData.GetSubOption((EquipItemDefines.eOptionCount)i);
		
		    if (subOption == null)
		        continue;
		
		    switch (subOption.subOptionType)
		    {
		        case EquipItemDefines.eSubOptionType.RivalScore: //라이벌 스코어 증가
		            ItemOption.m_AddRivalScoreFactor += subOption.GetOptionVal(itemdata.reinforceLV) ;
		            break;
		
		        case EquipItemDefines.eSubOptionType.DriveScore: //드라이브 스코어 증가
		            ItemOption.m_AddDriveScore += subOption.GetOptionVal(itemdata.reinforceLV) ;
		            break;
		
		        case EquipItemDefines.eSubOptionType.ChaChaScore: //차차 스코어 증가
		            ItemOption.m_AddChaChaScore += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.GoldScore: //획득 코인 증가 
		            ItemOption.m_AddGoldScore += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_GoldGainFactor += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;

		        case EquipItemDefines.eSubOptionType.CrashReduce: //충돌 반감 능력
		            ItemOption.m_CrashReduce += subOption.GetOptionVal(itemdata.reinforceLV);
		            // Crash reduction lowers the penalty factor used in every crash formula.
		            Ability.m_CrashPenaltyFactor -= subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.LastCha:
		            ItemOption.m_LastCha += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_LastNitroDuration += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.ItemAddTime: //획득 아이템 지속 시간 증가
		            ItemOption.m_ItemAddTime += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_ItemKeepDuration += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.AddLimitSpeed: // 최고속도 증가
		            ItemOption.m_AddLimitSpeed += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_MaxSpeedFactor += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.FrontSensor: // 전방 센서 증가
		            ItemOption.m_AddFrontSensor += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_FrontSensorFactor += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.AccelerateTime: // 급가속 지속시간 증가 (차차)
		            ItemOption.m_AddAccelerateTime += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_SlashKeepFactor += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.AddBumper: // 범퍼 지속 갯수 증가
		            ItemOption.m_AddBumper += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_LimitBumperCount += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.BumperRateUp: //아이템 획득시 범퍼 확률 증가
		            ItemOption.m_AddBumperRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_ItemGetBumperRate += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.ShadowRateUp: //아이템 획득시 쉐도우 확률 증가
		            ItemOption.m_AddShadowRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_ItemGetShadowRate += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.MagnetRateUp: // 아이템 획득 시 자석 확률 증가
		            ItemOption.m_AddMagnetRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_ItemGetMagnetRate += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.BoosterRateUp: // 아이템 획득 시 너스터 확률증가.
		            ItemOption.m_BoosterRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            Ability.m_ItemGetNitroRate += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.CollScale: // 충돌 축소.
		            ItemOption.m_AddCollScale += subOption.GetOptionVal(itemdata.reinforceLV);
		            // Collision scale lowers MiniScaleFactor, the size the body shrinks to after
		            // the start.
		            Ability.m_MiniScaleFactor -= subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.BullBumperAddTime: 
		            ItemOption.m_BullBumperAddTime += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.BladeWheelAddTime: 
		            ItemOption.m_BladeWheelAddTime += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.BoosterAddScore: 
		            ItemOption.m_BoosterAddScore += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.MachineGunRateUp: 
		            ItemOption.m_MachineGunRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.RocketRateUp: 
		            ItemOption.m_RocketRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.DestroyAddScore:
		            ItemOption.m_DestroyAddScore += subOption.GetOptionVal(itemdata.reinforceLV);
		            break;
		
		        case EquipItemDefines.eSubOptionType.StarDropRateUp:
		            ItemOption.m_StarDropRateUp += subOption.GetOptionVal(itemdata.reinforceLV);
		            // The star drop rate rises by the option as a whole percent, so 0.05 adds 5,
		            // capped at 100.
		            instance.starDropRate += Mathf.RoundToInt(ItemOption.m_StarDropRateUp * 100);
		            instance.starDropRate = instance.starDropRate >= 100 ? 100 : instance.starDropRate;
		            break;
		    }
		}
	}
	/// <summary>블레이드 휠 스킬 발동을 체크한다.</summary>
	private bool CheckBladeWheel()
	{
	    // Rolls the blade wheel rate as a whole percent: 0.25 becomes 25 and succeeds when the
	    // roll is at most 25. Shadow blocks the roll. On success the wheel time is set to duration
	    // plus add time.
	    if (ItemOption.m_fBladeWheel_Rate <= 0) return false;
	    if (shadowTime > 0f) return false;

	    int rate = (int)(ItemOption.m_fBladeWheel_Rate * 100);
	    int randRate = CustomRandom.Range(0, 100);

	    if (rate >= randRate)
	    {
	        bladeWheelTime = (ItemOption.m_fBladeWheel_Duration + ItemOption.m_BladeWheelAddTime);
		return true;
	    }

	    return false;
	}

	/// <summary>차차 콤보 스킬 발동 체크.</summary>
	/// <returns>float 콤보 상승치. 1이면 배수 아님.</returns>
	private float GetChaChaAddCombo()
	{
	    // Returns 1, or the option's duration value when a roll against the ChaCha rate succeeds.
	    // Callers use the result as the combo step, and it is also kept in chaChaMultiplier for
	    // the effects.
	    chaChaMultiplier = 1;

	    if (ItemOption.m_fChaChaCombo_Rate <= 0) return chaChaMultiplier;

	    int rate = (int)(ItemOption.m_fChaChaCombo_Rate * 100);
	    int randRate = CustomRandom.Range(0, 100);

	    if (rate >= randRate)
	    {
	        chaChaMultiplier = ItemOption.m_fChaChaCombo_Duration;
	        _OnItemOptionEvent(EquipItemDefines.eMainOptionType.ChaChaCombo, true, true);
	    }

	    return chaChaMultiplier;
	}

	/// <summary>돈머니 스킬 발동을 체크한다.</summary>
	private bool CheckMoneyScoreRate(int curcoin)
	{
		// Rolls only after 100 more coins since the last baseline and only when money score is not
		// already active. Reaching that amount moves the baseline, e.g. going from 230 to 340
		// coins triggers a roll and 340 becomes the new baseline.
		if (ItemOption.m_fMoneyScore_Rate <= 0) return false;
		if (IsMoneyScoreState()) return false;

		if (curcoin - moneyScoreCoin >= 100) {
			moneyScoreCoin = curcoin;
		}
	    else return false;

	    int rate = (int)(ItemOption.m_fMoneyScore_Rate * 100);
	    int randRate = CustomRandom.Range(0, 100);

	    if (rate >= randRate)
	    {
	        moneyScoreTime = ItemOption.m_fMoneyScore_Duration;
	        return true;
	    }

	    return false;
	}
	/// <summary>불혼 초기화.</summary>
	private void InitBullBumper()
	{
	    // Turns the horn off, starts its cooldown and refreshes the normal bumper count.
	    bullHornTime = 0f;
	    bullHornCoolTime = ItemOption.m_fBullHornBumper_CoolTime;
	    bull_BumperEff.SetBullhornBumper(false);

	    skilluseEff.PlayEffect();

	    bumperEffect.SetBumperCount(Ability.m_BumperCount);
	}

	/// <summary>아이템의 옵션 이벤트 표시. </summary>
	private void _OnItemOptionEvent(EquipItemDefines.eMainOptionType type, bool onff, bool selfDeActivate)
	{
		itemOptionIconUI.OnEvent(type, onff, selfDeActivate);
	}

	/// <summary>Checks the double star chance.</summary>
	public void CheckRateDoubleStar()
	{
		// Sets isDoubleStar when a roll against the double star rate, as a whole percent,
		// succeeds.
		if (ItemOption.m_fGetDoubleStarRate <= 0) return;
		int rate = (int)(ItemOption.m_fGetDoubleStarRate * 100);
		int randRate = CustomRandom.Range(0, 100);

		if (rate >= randRate)
		{
			isDoubleStar = true;
			_OnItemOptionEvent(EquipItemDefines.eMainOptionType.GetDoubleStar, true, true);
			return;
		}
	}
}
