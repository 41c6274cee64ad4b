using UnityEngine;

/// <summary>
/// A car body: its model (and robot form, for robot cars), weight, max speed and animations.
/// The model is the child "Model" (or the body itself), the robot the child "Robot" if there is one;
/// each may hold a "Root" bone that effects follow.
/// </summary>
public class BaseData : MonoBehaviour
{
	public enum eAnimName
	{
		race = 0,
		jump,
		robot2car,
		car2robot,
		damage,
	}

	public enum eDirection
	{
		Front = 0,
		Right,
		Left,
	}

	public float weight = 1000f;
	public float maxSpeed = 100f;
	[System.NonSerialized] public GameObject model;
	[System.NonSerialized] public GameObject robot;
	[System.NonSerialized] public GameObject rootBone;
	[System.NonSerialized] public GameObject robotRootBone;
	[System.NonSerialized] public bool isTransformRobot;

	/// <summary>Degrees the model turns toward the side it steers to.</summary>
	private const float ms_SteerAngle = 8f;

	private void Awake()
	{
		ResetLink();
	}

	/// <summary>Finds the model, the robot and their root bones again.</summary>
	public void ResetLink()
	{
		Transform t = transform.Find("Model");
		model = t != null ? t.gameObject : gameObject;
		t = transform.Find("Robot");
		robot = t != null ? t.gameObject : null;
		t = model.transform.Find("Root");
		rootBone = t != null ? t.gameObject : model;
		if (robot != null)
		{
			t = robot.transform.Find("Root");
			robotRootBone = t != null ? t.gameObject : robot;
		}
		else
		{
			robotRootBone = null;
		}
	}

	/// <summary>Max speed with the speed tune level of the body's car data, raised by the factor: 200 with 0.1 gives 220.</summary>
	public float GetCorrectedMaxSpeed(float factor)
	{
		float max = maxSpeed;
		PlayerCarData carData = GetComponent<PlayerCarData>();
		if (carData != null) max += CarInfoManager.lvSpeed * carData.speedLevelUp;
		return max * (1f + factor);
	}

	public void Play(eAnimName _name)
	{
		Animation anim = model.GetComponent<Animation>();
		if (anim != null) anim.Play(_name.ToString());
	}

	public bool IsPlaying(eAnimName _name)
	{
		Animation anim = model.GetComponent<Animation>();
		return anim != null && anim.IsPlaying(_name.ToString());
	}

	/// <summary>Plays on the robot form; a speed above 0 sets the animation speed.</summary>
	public void PlayRobot(eAnimName _name, float _speed = 0f)
	{
		if (robot == null) return;
		Animation anim = robot.GetComponent<Animation>();
		if (anim == null) return;
		if (!anim.IsPlaying(_name.ToString())) anim.Play(_name.ToString());
		if (_speed > 0f) anim[_name.ToString()].speed = _speed;
	}

	public bool IsPlayingRobot(eAnimName _name)
	{
		if (robot == null) return false;
		Animation anim = robot.GetComponent<Animation>();
		return anim != null && anim.IsPlaying(_name.ToString());
	}

	/// <summary>Turns the model toward the steering side.</summary>
	public void SetDirection(eDirection _dir)
	{
		float angle = 0f;
		if (_dir == eDirection.Right) angle = ms_SteerAngle;
		else if (_dir == eDirection.Left) angle = -ms_SteerAngle;
		model.transform.localRotation = Quaternion.Euler(0f, angle, 0f);
	}
}
