using UnityEngine;
using CryptoFloat = CryptographyUtils.CryptoFloat;
using CryptoInt = CryptographyUtils.CryptoInt;

/// <summary>
/// The run state half of Player. The values a memory editor would go for (coins, oil, scores,
/// item timers and item flags) live in crypto wrappers behind properties, so the same value is kept
/// hidden and checked on every write; ResetCryptoValue starts a run with fresh wrappers.
/// </summary>
public class Obf_Player : Car
{
	/// <summary>Oil a run starts with; a checkpoint or an emergency refill adds the same.</summary>
	protected const float ms_StartOil = 16f;

	private CryptoInt m_Coin = 0;
	private CryptoInt m_TurboCount = 0;
	private CryptoInt m_DriveScore = 0;
	private CryptoInt m_RivalScore = 0;
	private CryptoInt m_JewelScore = 0;
	private CryptoInt m_TotalResultScore = 0;
	private CryptoInt m_RivalWinCount = 0;
	private CryptoFloat m_Oil = 0f;
	private CryptoFloat m_ShadowTime = 0f;
	private CryptoFloat m_NitroTime = 0f;
	private CryptoFloat m_NitroRemainTime = 0f;
	private CryptoFloat m_BladeWheelTime = 0f;
	private CryptoFloat m_BullHornCoolTime = 0f;
	private CryptoFloat m_BullHornTime = 0f;
	private CryptoFloat m_ChaChaMultiplier = 1f;
	private CryptoFloat m_MoneyScoreTime = 0f;
	// Flags are kept as 0 or 1.
	private CryptoInt m_IsEmergencyShown = 0;
	private CryptoInt m_HasEmergencyItem = 0;
	private CryptoInt m_IsBoostAccel = 0;
	private CryptoInt m_IsRivalBattle = 0;
	private CryptoInt m_IsBossMode = 0;
	private CryptoInt m_IsHyperBooster = 0;
	private CryptoInt m_IsDoubleStar = 0;
	private CryptoInt m_IsAccelItemOn = 0;

	public int coin { get { return m_Coin; } set { m_Coin = value; } }
	public int turboCount { get { return m_TurboCount; } set { m_TurboCount = value; } }
	public int driveScore { get { return m_DriveScore; } set { m_DriveScore = value; } }
	public int rivalScore { get { return m_RivalScore; } set { m_RivalScore = value; } }
	public int jewelScore { get { return m_JewelScore; } set { m_JewelScore = value; } }
	public int totalResultScore { get { return m_TotalResultScore; } set { m_TotalResultScore = value; } }
	public int rivalWinCount { get { return m_RivalWinCount; } set { m_RivalWinCount = value; } }
	public float oil { get { return m_Oil; } set { m_Oil = value; } }
	public float shadowTime { get { return m_ShadowTime; } set { m_ShadowTime = value; } }
	public float nitroTime { get { return m_NitroTime; } set { m_NitroTime = value; } }
	public float nitroRemainTime { get { return m_NitroRemainTime; } set { m_NitroRemainTime = value; } }
	public float bladeWheelTime { get { return m_BladeWheelTime; } set { m_BladeWheelTime = value; } }
	public float bullHornCoolTime { get { return m_BullHornCoolTime; } set { m_BullHornCoolTime = value; } }
	public float bullHornTime { get { return m_BullHornTime; } set { m_BullHornTime = value; } }
	public float chaChaMultiplier { get { return m_ChaChaMultiplier; } set { m_ChaChaMultiplier = value; } }
	public float moneyScoreTime { get { return m_MoneyScoreTime; } set { m_MoneyScoreTime = value; } }
	public bool isEmergencyShown { get { return m_IsEmergencyShown != 0; } set { m_IsEmergencyShown = value ? 1 : 0; } }
	public bool hasEmergencyItem { get { return m_HasEmergencyItem != 0; } set { m_HasEmergencyItem = value ? 1 : 0; } }
	public bool isBoostAccel { get { return m_IsBoostAccel != 0; } set { m_IsBoostAccel = value ? 1 : 0; } }
	public bool isRivalBattle { get { return m_IsRivalBattle != 0; } set { m_IsRivalBattle = value ? 1 : 0; } }
	public bool isBossMode { get { return m_IsBossMode != 0; } set { m_IsBossMode = value ? 1 : 0; } }
	public bool isHyperBooster { get { return m_IsHyperBooster != 0; } set { m_IsHyperBooster = value ? 1 : 0; } }
	public bool isDoubleStar { get { return m_IsDoubleStar != 0; } set { m_IsDoubleStar = value ? 1 : 0; } }
	public bool isAccelItemOn { get { return m_IsAccelItemOn != 0; } set { m_IsAccelItemOn = value ? 1 : 0; } }

	// The selected car and driver.
	[System.NonSerialized] public string carName;
	[System.NonSerialized] public int carIndex;
	[System.NonSerialized] public CRSystem.eCarClassType userCarClassType;
	/// <summary>Client index of the driver who drives.</summary>
	[System.NonSerialized] public int driverNo;
	[System.NonSerialized] public PlayerCarData playerCarData;
	[System.NonSerialized] public Collider mCollider;
	public AudioSource skidSound;

	// Driving.
	[System.NonSerialized] public float targetLine;
	[System.NonSerialized] public float mLine;
	[System.NonSerialized] public float forwardOffset;
	[System.NonSerialized] public float accelKeepTime;
	[System.NonSerialized] public float recoveryTargetSpeed;
	[System.NonSerialized] public float moveDistance;
	[System.NonSerialized] public int topSpeed;
	/// <summary>Checkpoints passed; the stage the run is in.</summary>
	[System.NonSerialized] public int mapStep;
	[System.NonSerialized] public float currentStageWeight;
	[System.NonSerialized] public float magnetTime;
	[System.NonSerialized] public float addedMagnetLength;
	[System.NonSerialized] public float gunTime;
	[System.NonSerialized] public float lastNitroTime;
	[System.NonSerialized] public bool isLastNitro;

	// Run counters.
	[System.NonSerialized] public int chaCombo;
	[System.NonSerialized] public int chaCount;
	[System.NonSerialized] public int maxChaCombo;
	[System.NonSerialized] public int jewelCombo;
	[System.NonSerialized] public int bestJewelCombo;
	[System.NonSerialized] public int destroyCount;
	[System.NonSerialized] public int crashCount;
	[System.NonSerialized] public int maxSpeedCrashCount;
	[System.NonSerialized] public int jumpCount;
	[System.NonSerialized] public int moneyScoreCoin;
	/// <summary>Percent bonus on the drive score, drawn at Init from the driver's range.</summary>
	[System.NonSerialized] public int bonusTotalScore;
	[System.NonSerialized] public float synergyBonus;
	/// <summary>Percent chance that a boss reward scatters a bonus.</summary>
	[System.NonSerialized] public int starDropRate;
	/// <summary>Stars collected this round.</summary>
	[System.NonSerialized] public int roundStarCount;

	// Boss.
	[System.NonSerialized] public bool isBossReady;
	[System.NonSerialized] public bool isBossSuccess;
	[System.NonSerialized] public bool isBossFinished;
	[System.NonSerialized] public bool isBossCreditMax;
	[System.NonSerialized] public int bossCredit;
	/// <summary>Boss credit stops growing at this.</summary>
	public int bossClearEnableMaxCredit = 10;
	[System.NonSerialized] public int bossScore;
	/// <summary>Boss points of the run, kept for the boss result request.</summary>
	[System.NonSerialized] public int bossResultPoint;
	[System.NonSerialized] public int bossClearCount;
	[System.NonSerialized] public int bossFailCount;
	[System.NonSerialized] public int bossRewardCount;
	[System.NonSerialized] public float bossRemainHP;
	/// <summary>Fixed speed of the car while a boss fight runs.</summary>
	public float bossSpeed = 120f;

	// Session values from the lobby.
	[System.NonSerialized] public long memberNo;
	[System.NonSerialized] public string sessionKey;
	[System.NonSerialized] public int skillLvl_Bomb;
	[System.NonSerialized] public int open;
	[System.NonSerialized] public bool dsk;
	[System.NonSerialized] public bool dsj;
	[System.NonSerialized] public int bossAppearCoin;

	public override float currentLine
	{
		get { return mLine; }
	}

	/// <summary>Game mode code of the run, as the finish request sends it: 001 drive, 002 boss, 003 time attack.</summary>
	public string GetGameMode()
	{
		switch (CRSystem.instance.level)
		{
			case CRSystem.ePlayLevel.Boss: return "002";
			case CRSystem.ePlayLevel.TimeAttack: return "003";
		}
		return "001";
	}

	/// <summary>Bosses cleared this run, reported with the letter event.</summary>
	public int BossCreditGetLevel
	{
		get { return bossClearCount; }
	}

	public void PlayParticleEffect(ParticleSystem _particle, bool _play)
	{
		if (_particle == null) return;
		if (_play) _particle.Play();
		else _particle.Stop();
	}

	/// <summary>At the start the car accelerates at its early rate up to its max speed.</summary>
	public void SetTargetSpeed()
	{
		recoveryTargetSpeed = baseData.GetCorrectedMaxSpeed(0f);
	}

	/// <summary>The letter event sent a letter to the mailbox.</summary>
	public void ObtainLetterComplete()
	{
		GameEventSystem.instance.OnMailBoxNewItem(true);
	}

	/// <summary>Starts a run: every run value goes back to its start, the hidden ones in new wrappers.</summary>
	public void ResetCryptoValue()
	{
		m_Coin = 0;
		m_TurboCount = 0;
		m_DriveScore = 0;
		m_RivalScore = 0;
		m_JewelScore = 0;
		m_TotalResultScore = 0;
		m_RivalWinCount = 0;
		m_Oil = ms_StartOil;
		m_ShadowTime = 0f;
		m_NitroTime = 0f;
		m_NitroRemainTime = 0f;
		m_BladeWheelTime = 0f;
		m_BullHornCoolTime = 0f;
		m_BullHornTime = 0f;
		m_ChaChaMultiplier = 1f;
		m_MoneyScoreTime = 0f;
		m_IsEmergencyShown = 0;
		m_HasEmergencyItem = 0;
		m_IsBoostAccel = 0;
		m_IsRivalBattle = 0;
		m_IsBossMode = 0;
		m_IsHyperBooster = 0;
		m_IsDoubleStar = 0;
		m_IsAccelItemOn = 0;

		targetLine = mLine = 0f;
		forwardOffset = accelKeepTime = recoveryTargetSpeed = 0f;
		moveDistance = 0f;
		topSpeed = 0;
		mapStep = 0;
		magnetTime = addedMagnetLength = gunTime = lastNitroTime = 0f;
		isLastNitro = false;
		chaCombo = chaCount = maxChaCombo = 0;
		jewelCombo = bestJewelCombo = 0;
		destroyCount = crashCount = maxSpeedCrashCount = jumpCount = 0;
		moneyScoreCoin = 0;
		bonusTotalScore = 0;
		synergyBonus = 0f;
		starDropRate = 0;
		roundStarCount = 0;
		isBossReady = isBossSuccess = isBossFinished = isBossCreditMax = false;
		bossCredit = bossScore = bossResultPoint = 0;
		bossClearCount = bossFailCount = bossRewardCount = 0;
		bossRemainHP = 0f;
	}
}
