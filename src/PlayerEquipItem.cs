/// <summary>
/// What the equipped items add for one run: each main option's rate and duration and each sub
/// option's amount (filled by Player._ApplyItemOption after Init).
/// </summary>
public class PlayerEquipItem
{
	/// <summary>
	/// Main-option values, mostly a rate paired with a duration. The bull-horn bumper pairs a cool
	/// time with its duration, and the hyper booster a rate with a speed value. The last four
	/// fields stand alone.
	/// </summary>
	public float m_fBladeWheel_Rate;
	public float m_fBladeWheel_Duration;
	public float m_fBullHornBumper_CoolTime;
	public float m_fBullHornBumper_Duration;
	public float m_fChaChaCombo_Rate;
	public float m_fChaChaCombo_Duration;
	public float m_fHyperBooster_Rate;
	public float m_fHyperBooster_Speedval;
	public float m_fMoneyScore_Rate;
	public float m_fMoneyScore_Duration;
	public float m_fAddWeight;
	public float m_AddWeight_Duration;
	public float m_fMachineGun;
	public float m_fRocketDamage;
	public float m_fGetDoubleStarRate;
	public float m_fAddAccelspeed;

	/// <summary>
	/// Sub-option amounts, one float per option; these names drop the f prefix but are floats all
	/// the same.
	/// </summary>
	public float m_AddRivalScoreFactor;
	public float m_AddDriveScore;
	public float m_AddChaChaScore;
	public float m_AddGoldScore;
	public float m_CrashReduce;
	public float m_LastCha;
	public float m_ItemAddTime;
	public float m_AddLimitSpeed;
	public float m_AddFrontSensor;
	public float m_AddAccelerateTime;
	public float m_AddBumper;
	public float m_AddBumperRateUp;
	public float m_AddShadowRateUp;
	public float m_AddMagnetRateUp;
	public float m_BoosterRateUp;
	public float m_AddCollScale;
	public float m_BullBumperAddTime;
	public float m_BladeWheelAddTime;
	public float m_BoosterAddScore;
	public float m_MachineGunRateUp;
	public float m_RocketRateUp;
	public float m_DestroyAddScore;
	public float m_StarDropRateUp;

	/// <summary>
	/// Chained assignments set every field to 0. A new field must join one of these chains, or it
	/// keeps whatever the previous fill left in it, since only a freshly built object starts at 0
	/// on its own.
	/// </summary>
	public void Init()
	{
		m_fBladeWheel_Rate = m_fBladeWheel_Duration = 0f;
		m_fBullHornBumper_CoolTime = m_fBullHornBumper_Duration = 0f;
		m_fChaChaCombo_Rate = m_fChaChaCombo_Duration = 0f;
		m_fHyperBooster_Rate = m_fHyperBooster_Speedval = 0f;
		m_fMoneyScore_Rate = m_fMoneyScore_Duration = 0f;
		m_fAddWeight = m_AddWeight_Duration = 0f;
		m_fMachineGun = m_fRocketDamage = m_fGetDoubleStarRate = m_fAddAccelspeed = 0f;

		m_AddRivalScoreFactor = m_AddDriveScore = m_AddChaChaScore = m_AddGoldScore = 0f;
		m_CrashReduce = m_LastCha = m_ItemAddTime = m_AddLimitSpeed = m_AddFrontSensor = 0f;
		m_AddAccelerateTime = m_AddBumper = m_AddBumperRateUp = m_AddShadowRateUp = m_AddMagnetRateUp = 0f;
		m_BoosterRateUp = m_AddCollScale = m_BullBumperAddTime = m_BladeWheelAddTime = 0f;
		m_BoosterAddScore = m_MachineGunRateUp = m_RocketRateUp = m_DestroyAddScore = m_StarDropRateUp = 0f;
	}
}
