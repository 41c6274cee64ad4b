using UnityEngine;

/// <summary>
/// Rival car that tries to pull ahead of the player a set number of times, then reports how the
/// race ended.
/// </summary>
public class EnemyRival : Enemy	{
	#region class Define
	public enum ResultRecord
	{
		Unkown = 0,
		Success_Pass,
		Success_Bumper,
		Success_Nitro,
		Success_Push,
		Success_Jump,
		Fail_Runaway,
	}
	#endregion


	#region Define
	/// <summary>
	/// One gap per overtake attempt; its length sets how many retries the rival gets.
	/// </summary>
	public float[] retryFrontAIDistance;		// 플레이어 차량과 간격이 얼마 이상이면 붙으라고 명령 내릴건지....
	public GameObject	CautionEffect;			// 상태 알려주는 이펙트

	public  AudioSource hornSound = null;		// 경적 소리
	public  AudioSource speedingSound = null;	// 움직이는 소리
	#endregion
	
	#region Hiden Define
	public	float	firstMaxSpeedFactor  = 1.15f;		// Start Point에서 시작 할 때 설정 되야 하는 Player와 Enemy간의 속도 차이.
	public 	float	retryMaxSpeedFactor = 1.05f;		// 따라 잡으라 신호시 Player와 Eeemy간의 속도 차이.
	public 	float	runawayMaxSpeedFactor = 1.15f;		// 도망갈시 Player와 Enemy간의 속도 차이.

	public 	float	maxTimeLimit = 30.0f;				// 이 시간이 지나면 기본 차량의 한계 스피드 Factor로 갱신됨.
	public	float	retryBackAIDistance = -1f;			// 뒤로 멀면 Retry로 체크함.
	public	float	passDestroyDistance = -7.5f;		// 충돌체크 안할 시 이동 거리.
	#endregion

	#region DefaultVariable
	// 추월을 몇회 실시했밨는가
	private int		maxRetryCount = 0;
	private int 	curRetryCount = 0;

	// 제한 시간
	private float	curTimeLimit = 0f;

	// 추월 플래그
	private bool	isRetrying = false;
	private bool	isFixedSpeed = false;
	private bool	isRacing = false;
	#endregion

	#region Variable
	public override void Init(int _line)
	{
		base.Init(_line);
		
		resistanceCrash = true;
		
		curTimeLimit = maxTimeLimit;
		
		isRetrying = true;
		
		// With N gaps the rival has N-1 catch-ups after the first; curRetryCount counts down from
		// this.
		maxRetryCount = retryFrontAIDistance.Length - 1;
		curRetryCount = maxRetryCount;
		isFixedSpeed = false;
		
		isRacing = true;

		hornSound.Play();
		speedingSound.Play();

		NGUITools.SetActive(CautionEffect.gameObject, true);

		// 초기값 
		Player.instance.OnRivalStart();
	}

	protected override void _InitSpeed()
	{
		speed = Player.instance.GetLimitMaxSpeed() * firstMaxSpeedFactor;
		targetSpeed = speed;		
	}
	#endregion
	
	#region Monobehaviour
	protected override void _Update()
	{
		
		if(isRacing)
		{
			// 지정된 횟수보다 덜 추월을 했으면, crast해 버린다.
			if(curRetryCount != maxRetryCount)
			{
				resistanceCrash = false;
			}
			else
			{
				resistanceCrash = true;
			}
			
			// 제한 시간이 지나면, 무조건 Player 보다 추월속도로 도망 간다.
			if(curTimeLimit <= 0f)
			{
				speed = Player.instance.GetLimitMaxSpeed() * runawayMaxSpeedFactor;
				targetSpeed = speed;
				
				NGUITools.SetActive(CautionEffect.gameObject, false);
				
				isFixedSpeed = true;
				// Called on every frame while the timer is zero, so results rely on
				// _OnMissionCompleted ignoring repeats.
				_OnTimeOver();
			}
			
			curTimeLimit -= Time.deltaTime;
			// Clamped at zero so the time-over branch keeps firing instead of going negative.
			curTimeLimit = Mathf.Clamp(curTimeLimit, 0f, maxTimeLimit);
		}
	}
	
	protected override float _CalcCurrentSpeed()
	{
		float currentSpeed = speed;

		float speedDelta = (targetSpeed * addMaxSpeedFactor - currentSpeed) * Time.deltaTime;
		
		if (speedDelta < 0)
		{
			// Slowing is applied at half rate, so the rival brakes more gently than it
			// accelerates.
			speedDelta *= 0.5f;
		}
		
		currentSpeed += speedDelta;
		currentSpeed = Mathf.Max(currentSpeed, 0);
		
		return currentSpeed;
	}

	protected override void _CalcTargetSpeed()
	{
		if (!isFixedSpeed)
		{
			float _target_speed = 0f;
			
			Player relationPlayer = Player.instance;
			float targetZ = relationPlayer.transform.localPosition.z;
			float currentZ = mTrans.localPosition.z;
			float deltaZ = currentZ - targetZ;
			
			if (isRetrying)
			{
				// Index grows with each attempt: first attempt uses entry 0, next uses entry 1.
				if (deltaZ > retryFrontAIDistance[maxRetryCount - curRetryCount])
				{
					// 따라 잡아라!
					_target_speed = baseData.maxSpeed;
					curRetryCount--;
					isRetrying = false;
				}
				
				// 따라 잡을때는 무저건 플레이어보다 빠른 속도로 진행해야 한다.
				if(curRetryCount == maxRetryCount)	// 첫 마커에서는 많이 빠르게 진행해야한다.
				{
					_target_speed = Player.instance.GetLimitMaxSpeed() * firstMaxSpeedFactor;
				}
				else
				{
					_target_speed = Player.instance.GetLimitMaxSpeed() * retryMaxSpeedFactor;
				}

			}
			else
			{
				_target_speed = baseData.maxSpeed;
								
				// plus speed.
				if (deltaZ < retryBackAIDistance && curRetryCount >= 0)
				{
					// 쫒겨와라~~!!!
					isRetrying = true;
					
					// 쫒아가는 사운드
					speedingSound.Play();
				}
				
			}

			targetSpeed = _target_speed;
		}
	}

	protected override bool _IsDestroyZone(Vector3 p)
	{
		bool destroyFlag = false;
		
		// 충돌체크 안하고 지나가버릴 때, Z좌표
		if (p.z < passDestroyDistance)
		{
			_OnMissionCompleted(ResultRecord.Success_Pass);
			destroyFlag = true;
		}

		// Getting 100 ahead counts as escaping.
		if(p.z > 100f)
		{
			_OnMissionCompleted(ResultRecord.Fail_Runaway);
			destroyFlag = true;
		}
		
		return destroyFlag;
	}

	private void _OnTimeOver()
	{
		float targetZ = Player.instance.transform.localPosition.z;
		float currentZ = mTrans.localPosition.z;
		
		if(currentZ >= targetZ)
		{
			_OnMissionCompleted(ResultRecord.Fail_Runaway);
		}
		else
		{
			_OnMissionCompleted(ResultRecord.Success_Pass);
			ImmediateRemove();
		}
	}

	private void _OnMissionCompleted(ResultRecord _result)
	{
		// Only the first result is reported; later calls after racing ended are ignored.
		if(!isRacing)
			return;

		Player.instance.OnRivalResult(_result);

		resistanceCrash = true;

		isRacing = false;
	}

	protected override void _OnDestroyEvent(eDestoryEvent _event)
	{
		switch(_event)
		{
		case eDestoryEvent.Nitro:
			_OnMissionCompleted(ResultRecord.Success_Nitro);
			break;
		case eDestoryEvent.Bumper:
			_OnMissionCompleted(ResultRecord.Success_Bumper);
			break;
		case eDestoryEvent.Pushing:
			_OnMissionCompleted(ResultRecord.Success_Push);
			break;
		case eDestoryEvent.Jump:
			_OnMissionCompleted(ResultRecord.Success_Jump);
			break;
		}
	}

	#endregion
}
