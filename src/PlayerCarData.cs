using UnityEngine;

/// <summary>
/// A car's driving data for one run: acceleration below and above the step speed, oil mileage and
/// their tune levels. Calc picks the acceleration for the current speed.
/// </summary>
public class PlayerCarData : MonoBehaviour
{
	/// <summary>Acceleration (km/h per second) below nextStepSpeed.</summary>
	public float speedPerSecond = 10f;
	/// <summary>Acceleration from nextStepSpeed on.</summary>
	public float NS_SpeedPerSecond = 5f;
	public float nextStepSpeed = 100f;
	public float oilMileage = 100f;
	/// <summary>After a crash the car recovers quickly up to this share of its speed before the hit.</summary>
	public float recovery = 0.8f;
	public int speedLevelUp;
	public int accelerationLevelUp;
	public int oilmileageLevelUp;

	[System.NonSerialized] public float currentSPS;

	/// <summary>Oil mileage with the oil tune level.</summary>
	public float correctedOilmileage
	{
		get { return oilMileage + CarInfoManager.lvOilmileage * oilmileageLevelUp; }
	}

	/// <summary>Sets currentSPS for the speed: early or late acceleration with the tune level.</summary>
	public void Calc(float _speed)
	{
		if (_speed < nextStepSpeed)
		{
			currentSPS = speedPerSecond + CarInfoManager.lvEarlyAcceleration * accelerationLevelUp;
		}
		else
		{
			currentSPS = NS_SpeedPerSecond + CarInfoManager.lvLateAcceleration * accelerationLevelUp;
		}
	}
}
