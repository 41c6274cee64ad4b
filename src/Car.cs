using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of everything on the road: the player, traffic and pickups. Every car that can be touched
/// is listed in carList while it is on the road; the player's collision pass walks that list.
/// </summary>
public class Car : MonoBehaviour
{
	public enum eType
	{
		Enemy = 0,
		Item,
	}

	public enum eClashState
	{
		None = 0,
		Front,
		Back,
		Left,
		Right,
		Edge,
		Nitro,
		Boom,
		Beam,
		Bomb,
		BladeWheel,
	}

	/// <summary>How a car was knocked off the road; a rival reports its result from it.</summary>
	public enum eDestoryEvent
	{
		Nitro = 0,
		Bumper,
		Pushing,
		Jump,
	}

	/// <summary>Cars on the road, in the order they came.</summary>
	public static List<Car> carList = new List<Car>();

	/// <summary>Speed (km/h) the road is drawn for: the ground effects start above it and a hit cone drifts back at it.</summary>
	public static float defaultSpeed = 100f;

	[System.NonSerialized] public Transform mTrans;
	[System.NonSerialized] public BaseData baseData;
	public eType type = eType.Enemy;
	public AudioSource crashSound;
	/// <summary>Speed in km/h.</summary>
	public float speed;
	/// <summary>Player: added to the max speed factor. Enemies: multiplies their target speed.</summary>
	public float addMaxSpeedFactor;
	/// <summary>A hit on this car does not spend the player's bumper.</summary>
	public bool skipBumper;

	protected float m_Line;

	/// <summary>Lane index, -2 (left) to 2 (right).</summary>
	public virtual float currentLine
	{
		get { return m_Line; }
	}

	/// <summary>
	/// Road length covered in one frame at the given speed. One road unit is 2 m, so km/h / 3.6 / 2
	/// gives units per second: 100 km/h moves about 13.9 units a second.
	/// </summary>
	public static float CalcSpeedToLength(float _speed)
	{
		return _speed / 7.2f * Time.deltaTime;
	}

	public virtual Bounds GetBounds()
	{
		Collider col = GetComponentInChildren<Collider>();
		if (col != null) return col.bounds;
		return new Bounds(transform.position, Vector3.zero);
	}

	/// <summary>Contact with another car; dest is the one that touched this car.</summary>
	public virtual void ClashProc(Car dest, float destSpeed, eClashState _state)
	{
		ClashProc(dest, destSpeed, _state, eDestoryEvent.Nitro);
	}

	/// <summary>Contact that can knock this car off the road; _event tells how.</summary>
	public virtual void ClashProc(Car dest, float destSpeed, eClashState _state, eDestoryEvent _event)
	{
		if (crashSound != null) crashSound.Play();
	}
}
