using UnityEngine;

/// <summary>
/// Runs the boss fights of a boss run. After appearDistance of road the selected boss appears
/// (the player gets ready, then the fight starts). In the fight the car keeps firing its weapons
/// at the boss, and the boss attacks a lane after a warning: the car is hit if it is still there.
/// The fight is won when the boss's HP is gone and lost when fightTime runs out or the oil does;
/// each win raises the next boss's level.
/// </summary>
public class BossEnemyManager : MonoBehaviour
{
	public enum eState
	{
		Wait = 0,
		Ready,
		Fight,
	}

	/// <summary>Road units driven before each boss appears.</summary>
	public float appearDistance = 300f;
	/// <summary>Seconds of the appear cut-in before the fight starts.</summary>
	public float readyTime = 3f;
	public float fightTime = 30f;
	/// <summary>Seconds between the warning of an attack and its hit.</summary>
	public float attackWarningTime = 1f;
	/// <summary>Seconds between two shots of the car's weapons.</summary>
	public float weaponCooltime = 2f;
	/// <summary>Damage of one weapon shot, before the rocket option: ten shots (20 s of the fight) beat
	/// the first level's HP of BossDataBase.</summary>
	public int weaponDamage = 100;
	public int weaponCount = 2;
	/// <summary>Weight the boss hits with.</summary>
	public int bossWeight = 1500;

	[System.NonSerialized] public eState state = eState.Wait;
	[System.NonSerialized] public int bossIdx;
	[System.NonSerialized] public int bossLevel;
	[System.NonSerialized] public float bossHP;
	[System.NonSerialized] public float bossMaxHP;
	[System.NonSerialized] public int bossLine;

	private BossData m_BossData;
	private float m_NextAppearDistance;
	private float m_StateTime;
	private float m_AttackTime;
	private float m_SkillTime;
	private float m_WeaponTime;
	private int m_WeaponIdx;
	private int m_AttackLine;
	private float m_AttackHitTime;
	private Car.eClashState m_AttackState;
	private int m_AttackDamage;

	private void Start()
	{
		m_NextAppearDistance = appearDistance;
	}

	private void Update()
	{
		Player player = Player.instance;
		if (!player.isGameStart || player.isPause || player.isTutorial) return;

		float dt = Time.deltaTime;
		switch (state)
		{
			case eState.Wait:
				// The next boss waits until the last fight's camera has come back.
				if (!player.isBossMode && player.moveDistance >= m_NextAppearDistance) _Appear(player);
				break;
			case eState.Ready:
				m_StateTime -= dt;
				if (m_StateTime <= 0f) _StartFight(player);
				break;
			case eState.Fight:
				_UpdateFight(player, dt);
				break;
		}
	}

	private void _Appear(Player player)
	{
		bossIdx = CRSystem.instance.selectBoss;
		m_BossData = BossDataBase.instance.GetBossData(bossIdx);
		bossLevel = Mathf.Min(player.bossClearCount, m_BossData.HP.Length - 1);
		bossLine = 0;
		state = eState.Ready;
		m_StateTime = readyTime;
		player.SetBossReady(bossIdx);
	}

	private void _StartFight(Player player)
	{
		bossMaxHP = bossHP = m_BossData.HP[bossLevel];
		m_StateTime = fightTime;
		m_AttackTime = m_BossData.attackCooltime[bossLevel];
		m_SkillTime = m_BossData.skillCooltime[bossLevel];
		m_WeaponTime = weaponCooltime;
		m_AttackHitTime = 0f;
		state = eState.Fight;
		player.OnBossStart();
	}

	private void _UpdateFight(Player player, float dt)
	{
		m_StateTime -= dt;

		// The car's weapons take turns.
		m_WeaponTime -= dt;
		if (m_WeaponTime <= 0f)
		{
			m_WeaponTime = weaponCooltime;
			player.GetWeaponEffect(m_WeaponIdx);
			player.PlayWeaponSound(m_WeaponIdx, true);
			player.PlayWeaponHitSound(m_WeaponIdx);
			bossHP -= weaponDamage * (1f + player.ItemOption.m_fRocketDamage);
			m_WeaponIdx = (m_WeaponIdx + 1) % weaponCount;
		}

		// An attack is aimed at the car's lane, and hits if the car has not left it.
		if (m_AttackHitTime > 0f)
		{
			m_AttackHitTime -= dt;
			if (m_AttackHitTime <= 0f && (int)player.currentLine == m_AttackLine)
			{
				player.ClashProcInBoss(m_AttackDamage, bossWeight, m_AttackState);
			}
		}
		else
		{
			m_AttackTime -= dt;
			m_SkillTime -= dt;
			if (m_SkillTime <= 0f)
			{
				m_SkillTime = m_BossData.skillCooltime[bossLevel];
				_Aim(player, m_BossData.skillDamage[bossLevel], Car.eClashState.Bomb);
			}
			else if (m_AttackTime <= 0f)
			{
				m_AttackTime = m_BossData.attackCooltime[bossLevel];
				_Aim(player, m_BossData.attackDamage[bossLevel], Car.eClashState.Beam);
			}
		}

		if (bossHP <= 0f)
		{
			_End(player, true);
		}
		else if (m_StateTime <= 0f || player.oil <= 0f)
		{
			_End(player, false);
		}
	}

	private void _Aim(Player player, int damage, Car.eClashState attackState)
	{
		m_AttackLine = (int)player.currentLine;
		m_AttackDamage = damage;
		m_AttackState = attackState;
		m_AttackHitTime = attackWarningTime;
		bossLine = m_AttackLine;
	}

	private void _End(Player player, bool isSuccess)
	{
		state = eState.Wait;
		m_NextAppearDistance = player.moveDistance + appearDistance;
		player.PlayWeaponSound(1, false);
		player.OnBossResult(isSuccess, bossIdx, bossLevel, Mathf.Max(bossHP, 0f) / bossMaxHP, bossLine);
	}
}
