using System;
using UnityEngine;

[Serializable]
public class BossData : Obf_BossData
{
	/// <summary>
	/// The enum values are explicit from zero, so serialized data depends on this order.
	/// </summary>
	public enum eAppearType
	{
		SideInJump = 0,
		DownExplosion,
	}

	public enum eAttackType
	{
		MakeClone = 0,
		FireBall,
	}

	public enum eSKillType
	{
		Laser = 0,
		FireWall,
		Bombing,
	}

	public int index;
	public string name;
	public eAppearType appearType;
	public eAttackType attackType;
	public eSKillType skillType;
	public bool isMoveBoss;
	public bool isAttackMotion;
	public float shieldCooltime;
	public int unlockRewardCar;

	/// <summary>
	/// Each stat is kept as an array of values.
	/// </summary>
	public int[]	HP;
	public int[]	attackCooltime;
	public int[]	attackDamage;
	public int[]	skillCooltime;
	public int[]	skillDamage;

	/// <summary>
	/// Unlock points as the server last reported them; curPoint adds this run's gain to them.
	/// </summary>
	[NonSerialized] public int point;
}
