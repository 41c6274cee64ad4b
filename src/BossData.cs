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
	/// Server state of the boss: its unlock points as last synced, the points with this run's
	/// gain, whether its mission is achieved, whether its reward car was bought by unlock, and
	/// the attack count.
	/// </summary>
	[NonSerialized] public int point;
	[NonSerialized] public int curPoint;
	[NonSerialized] public bool isOpen;
	[NonSerialized] public bool unlockone;
	[NonSerialized] public int attackNum;
}
