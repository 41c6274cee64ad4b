using UnityEngine;

/// <summary>
/// Traffic car. Pooled: Create links it once and parks it inactive, Init puts it on a lane, and it
/// drives at its own speed while the road scrolls past at the player's speed.
/// </summary>
public class Enemy : Car
{
	/// <summary>
	/// The prefab of each type is "Car/Enemy_" + its name. 0..4 are plain traffic, 5..8 the special
	/// cars, 9 the emergency car (truck B) and 10 the civil truck (truck A).
	/// </summary>
	public enum eEnemyType
	{
		Compact = 0,
		Sedan,
		Hatchback,
		Van,
		Suv,
		Taxi,
		Bus,
		Truck,
		SportsCar,
		Ambulance,
		Tumbrel,
	}

	public eEnemyType enemyType;
	/// <summary>The player passes through a car that resists crashes, unless it is a Tumbrel.</summary>
	public bool resistanceCrash;
	/// <summary>Speed the car tries to reach.</summary>
	public float targetSpeed;
	/// <summary>Set once this car has given an edge shot.</summary>
	[System.NonSerialized] public bool isCheckScore;

	/// <summary>Z at which a new car joins the road ahead of the player.</summary>
	protected const float ms_CreateDistance = 80f;
	/// <summary>Seconds a knocked-off car flies before it goes back to the pool.</summary>
	protected const float ms_CrashFlyTime = 1f;

	private bool m_IsCrashed;
	private float m_CrashTime;
	private Vector3 m_CrashVelocity;

	/// <summary>Links the parts and parks the car inactive in its pool.</summary>
	public virtual void Create()
	{
		_Link();
		m_IsCrashed = false;
		NGUITools.SetActive(gameObject, false);
	}

	private void _Link()
	{
		mTrans = transform;
		type = eType.Enemy;
		baseData = GetComponentInChildren<BaseData>();
		if (baseData != null) baseData.ResetLink();
	}

	/// <summary>Puts the car on a lane at the far end of the road.</summary>
	public virtual void Init(int _line)
	{
		if (mTrans == null) _Link();
		m_Line = _line;
		mTrans.localPosition = new Vector3(_line * Background.lineSpace, 0f, ms_CreateDistance);
		mTrans.localRotation = Quaternion.identity;
		isCheckScore = false;
		addMaxSpeedFactor = 1f;
		m_IsCrashed = false;
		_InitSpeed();
		if (!carList.Contains(this)) carList.Add(this);
	}

	/// <summary>Puts a car-like hurdle on a lane at the given z.</summary>
	public void Init(int _line, int pos)
	{
		Init(_line);
		Vector3 p = mTrans.localPosition;
		p.z = pos;
		mTrans.localPosition = p;
	}

	/// <summary>Takes the car off the road at once.</summary>
	public void ImmediateRemove()
	{
		carList.Remove(this);
		m_IsCrashed = false;
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>Turns a parked or broken-down car on the road.</summary>
	public void RoateHurdle(Vector3 angle)
	{
		mTrans.localEulerAngles = angle;
	}

	protected virtual void _InitSpeed()
	{
		speed = baseData != null ? baseData.maxSpeed : 0f;
		targetSpeed = speed;
	}

	protected virtual void _Update()
	{
	}

	protected virtual void _CalcTargetSpeed()
	{
	}

	/// <summary>Eases toward the target speed, closing the gap at its own size per second.</summary>
	protected virtual float _CalcCurrentSpeed()
	{
		float currentSpeed = speed + (targetSpeed * addMaxSpeedFactor - speed) * Time.deltaTime;
		return Mathf.Max(currentSpeed, 0f);
	}

	/// <summary>Far behind the camera or far ahead the car leaves the road.</summary>
	protected virtual bool _IsDestroyZone(Vector3 p)
	{
		return p.z < -10f || p.z > 150f;
	}

	protected virtual void _OnDestroyEvent(eDestoryEvent _event)
	{
	}

	private void Update()
	{
		Player player = Player.instance;
		if (player.isPause || player.isTutorial) return;

		float dt = Time.deltaTime;
		Vector3 p = mTrans.localPosition;

		if (m_IsCrashed)
		{
			// Knocked off: it flies on its own and is no longer on the road.
			p += m_CrashVelocity * dt;
			p.z -= player.moveLength;
			mTrans.localPosition = p;
			mTrans.Rotate(new Vector3(0f, dt * 720f, 0f));
			m_CrashTime -= dt;
			if (m_CrashTime <= 0f) ImmediateRemove();
			return;
		}

		_Update();
		_CalcTargetSpeed();
		speed = _CalcCurrentSpeed();

		p.z += CalcSpeedToLength(speed) - player.moveLength;
		mTrans.localPosition = p;

		if (_IsDestroyZone(p)) ImmediateRemove();
	}

	public override void ClashProc(Car dest, float destSpeed, eClashState _state, eDestoryEvent _event)
	{
		if (m_IsCrashed) return;

		switch (_state)
		{
			case eClashState.Nitro:
			case eClashState.Boom:
			case eClashState.BladeWheel:
			{
				// Knocked off the road: a same-lane nitro hit (Boom) throws it up, others aside.
				carList.Remove(this);
				m_IsCrashed = true;
				m_CrashTime = ms_CrashFlyTime;
				float side = (dest != null && dest.mTrans.localPosition.x > mTrans.localPosition.x) ? -1f : 1f;
				m_CrashVelocity = _state == eClashState.Boom ? new Vector3(0f, 12f, 20f) : new Vector3(side * 10f, 4f, 10f);
				if (crashSound != null) crashSound.Play();
				_OnDestroyEvent(_event);
				break;
			}
			case eClashState.Back:
				// Rear-ended: pushed on at least at the speed of the car behind.
				speed = Mathf.Max(speed, destSpeed);
				break;
			case eClashState.Front:
				// Hit from the front: held back to the speed of the car ahead.
				speed = Mathf.Min(speed, destSpeed);
				break;
			case eClashState.Left:
			case eClashState.Right:
				// Scraped side by side: both settle to the same speed.
				speed = destSpeed;
				break;
		}
	}
}
