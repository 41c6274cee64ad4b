/*
 * Keeps a pool of pre-built cars (ten for each of eleven enemy types) and, in the Normal play
 * level only, spawns them as the player's travelled distance passes a moving threshold. Start
 * builds the pool and scatters preview cars ahead of the player. Update stops while the game is
 * paused, in the tutorial or on the result screen, then runs distance-based spawning and a
 * timer-driven rival spawn. A rival is made by a coroutine that loads the car's bundle and hands
 * off to EnemyRivalMaker.Create, which reports back through SendMessage to
 * _CreateRivalEnemyComplete.
 */
using UnityEngine;
using System.Collections;

public class EnemyGroup : MonoBehaviour 
{
	#region class Variable
	private Enemy			rivalEnemy;			//라이벌 적
	private bool			isFirstEnemy = false;
	private float 			nextTruck_A_Point;
	private float 			nextTruck_B_Point;
	#endregion


	#region DefaultVariable

	private static readonly int maxCount = 10;
	/// <summary>
	/// Indexed as [type, slot]: the type is the int value cast to Enemy.eEnemyType in Start, and
	/// enemyIndex holds the next slot to hand out for each type.
	/// </summary>
	private Enemy[,]		enemyList = new Enemy[11, maxCount];
	private int[]			enemyIndex = new int[11];
	/// <summary>
	/// Measured in the same units as player.moveDistance; a spawn pass runs once moveDistance
	/// reaches this value, and the pass then moves it further ahead.
	/// </summary>
	private float			nextGenerationPoint = 1.0f;			// 다음 Enemy 생성 포인트

	//일반 민원 트럭
	public 	int Truck_A_StagePhase = 5;
	public	float Truck_A_Step = 2000.0f;
	
	//구급차
	public	int Truck_B_StagePhase = 3;
	public	float Truck_B_Step = 1500.0f;

	//라이벌 적 이벤트
	public  int startRivalStagePhase = 1;		// 라이벌 생성 시작 페이즈
	public	float cycleRivalCreateTime = 15.0f;	// 라이벌 생성 주기 시간
	/// <summary>
	/// It starts equal to the default cycle, so with the defaults the first rival is requested on
	/// the first frame the rival stage is reached.
	/// </summary>
	private float curRivalIdleTime = 15.0f;		// 라이벌 생성 대기 누적 시간
	
	#endregion


	#region Monobehaviour
	// Use this for initialization
	void Start() 
	{
		// Outside Normal the pool is never built; Update returns under the same test, so the empty
		// arrays are never read.
		if(CRSystem.instance.playLevel != CRSystem.ePlayLevel.Normal)
			return;

		GameObject enemyPrefab;
		for(int i = 0; i < 11; ++i)
		{
			enemyPrefab = ResourceByOption.Load("Car/Enemy_" + (Enemy.eEnemyType)i) as GameObject;
			for(int j = 0; j < maxCount; ++j)
			{
				GameObject tempObject = Instantiate(enemyPrefab) as GameObject;
				enemyList[i, j] = tempObject.GetComponentInChildren<Enemy>();
				GOStatic.SetParent(tempObject, gameObject);
				// Create runs once per pooled car here; later reuse only calls Init through
				// MakeEnemy.
				enemyList[i, j].Create();
			}
		}
		
		InitPreviewEnemy();
	}
	
	public void InitPreviewEnemy()
	{
		float i = 0f;
		
		// Guard so that repeated calls do not stack further preview cars.
		if(isFirstEnemy == true)
			return;
				
		// Cars are placed from local z 0 up to below 65 with random gaps between 10 and 15. For
		// example, gaps of 12 place cars at 0, 12, 24, 36, 48 and 60, which gives six cars.
		while(i < 65.0f)
		{
			Enemy newEnemy = MakePreviewModeEnemy();
			newEnemy.mTrans.localPosition = new Vector3(newEnemy.mTrans.localPosition.x, newEnemy.mTrans.localPosition.y, i);
			
			i += CustomRandom.Range(10.0f, 15.0f);
		}

		isFirstEnemy = true;
	}
	
	void Update() 
	{
		if(CRSystem.instance.playLevel != CRSystem.ePlayLevel.Normal)
			return;

		Player player = Player.instance;
		if(player.isPause || player.isTutorial)
			return;
		if(player.m_ResultManager != null && player.m_ResultManager.GetComponent<ResultManager>().m_IsStartResult)
			return;

		int startPhase = player.mapStep;
		if(CRSystem.instance.playLevel != CRSystem.ePlayLevel.Normal)
			startPhase += 1;

		_UpdateEnemyGeneration(startPhase);
		_UpdateRivalEnemyGeneration();
	}

	private void _UpdateEnemyGeneration(int stagePhase)
	{
		Player player = Player.instance;
		// Example: with nextGenerationPoint at 40 and moveDistance at 39.5, nothing spawns this
		// frame.
		if(player.moveDistance < nextGenerationPoint)
			return;
		
		bool flag = false;
		// nitro on...
		if (player.IsNitroState())
		{
			float lineDelta_NS = 5.5f;
			if (player.IsHyperBooster ())
			{
				lineDelta_NS += 1f;
			}

			// Rearranged, this tests speed * 1.01 > lineDelta_NS. At 5.5 the nitro burst starts
			// once speed passes about 5.45.
			if (player.speed > lineDelta_NS - player.speed * 0.01f)
			{
				int iiSpawn = 0;
				int rnd = CustomRandom.Range(0, 5);
				// Makes up to six lane attempts and stops after three spawns. Because iLine 5
				// wraps to the same lane as iLine 0, two cars can be given the same lane.
				for (int iLine = 0; iLine < 6 && iiSpawn < 3; iLine++)
				{
					if (CustomRandom.Range(0, 50) < 35)
					{
						MakeEnemy(CustomRandom.Range(0, 8), (iLine + rnd) % 5 - 2);
						++iiSpawn;
					}				
				}
				// Example: three spawns move the threshold 13 units ahead.
				nextGenerationPoint += 10 + iiSpawn;
				flag = true;
			}
		}

		if (!flag)
		{
			int line = CustomRandom.Range(0, 5) - 2;
			
			// The lowest type is capped at 2. At stagePhase 1 the type is drawn from Range(1, 4).
			int min_EnemyType = Mathf.Min (stagePhase, 2);
			MakeEnemy(CustomRandom.Range(min_EnemyType, min_EnemyType + 3), line);
			if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
			{
				// This maps the lane to the one below it and wraps -2 to 2 (for example 0 gives -1
				// and -2 gives 2), so the special car never shares the normal car's lane.
				int special_line = (line + 6) % 5 - 2;	// 특수 적차 생성 라인
				MakeSpecialEnemy(special_line);			// 특수 적차 생성
			}

			// Example: stagePhase 5 gives (int)4.0 = 4, so the gap is 34. From stagePhase 13 on,
			// the reduction is clamped at 10 and the gap is 28.
			if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
				nextGenerationPoint += 38 - Mathf.Clamp((int)(stagePhase * 0.8f), 0, 10);
			else
				nextGenerationPoint += 65 - Mathf.Clamp((int)(stagePhase * 0.3f), 0, 10);
		}
	}

	/// <summary>
	/// The timer only advances while nitro is off, and it restarts from zero each time a rival is
	/// requested.
	/// </summary>
	private void _UpdateRivalEnemyGeneration()
	{
		Player player = Player.instance;
		
		// 라이벌 이벤트 가능 스테이지가 되면
		if(player.isGameStart && player.mapStep >= startRivalStagePhase)
		{
			// 라이벌 생성 주기 시간 체크
			if(player.IsNitroState() == false)
				curRivalIdleTime += Time.deltaTime;

			// 라이벌 생성
			if(curRivalIdleTime >= cycleRivalCreateTime)
			{
				StartCoroutine(_MakeRivalEnemy());
				curRivalIdleTime = 0f;		// reset
			}
		}
	}
	#endregion
	
	
	#region MakeEnemy
	/**
	 * Init Set
	 **/
	private Enemy MakePreviewModeEnemy()
	{
		int enemyLine = 0;
		Player player = Player.instance;
		while(true)
		{
			enemyLine = CustomRandom.Range(0, 5) - 2;
			if(enemyLine != player.currentLine)
				break;
		}
		// Preview cars use only types 0 to 2 and are never placed in the player's current lane.
		return MakeEnemy(CustomRandom.Range(0, 3), enemyLine);
	}
	
	private Enemy MakeEnemy(int idx, int _line)
	{
		// Slots are reused round-robin. The eleventh request for a type takes back the first car
		// of that type, even if it is still on the road, and calls Init on it again.
		Enemy result = enemyList[idx, enemyIndex[idx]];
		NGUITools.SetActive(result.gameObject, true);
		result.Init(_line);
		enemyIndex[idx] = (enemyIndex[idx] + 1) % maxCount;
		return result;
	}
	
	private void MakeSpecialEnemy(int _line)
	{
		Player player = Player.instance;
		CRSystem.ePlayLevel result = CRSystem.instance.playLevel;
		int currentStagePhase = player.mapStep;
		if(result != CRSystem.ePlayLevel.Normal)
			currentStagePhase += 1;

		float currentMileage = player.moveDistance;
		if(result == CRSystem.ePlayLevel.Normal)
		{
			// The truck points start at 0, so the first truck spawns as soon as its phase is
			// reached. Because the checks form an else-if chain, at most one special car comes out
			// of each call.
			if(currentStagePhase >= Truck_A_StagePhase && currentMileage >= nextTruck_A_Point) // 일반 민원 차량 (세그웨이)	
			{
				MakeEnemy(10, _line);
				nextTruck_A_Point = currentMileage + Truck_A_Step;
			}
			else if(currentStagePhase >= Truck_B_StagePhase && currentMileage >= nextTruck_B_Point) // 구급 차량 (경찰차)
			{
				MakeEnemy(9, _line);
				nextTruck_B_Point = currentMileage + Truck_B_Step;
			}
			else if(currentStagePhase >= 1 && CustomRandom.Range(0, 100) < 10 + currentStagePhase * 2) // 기존 적 차량
			{
				// Only types 5 to 8 are used here; the range widens as the phase rises and is
				// capped at four types.
				MakeEnemy(5 + CustomRandom.Range(0, Mathf.Min(currentStagePhase, 4)), _line);
			}
		}
		else
		{
			if(currentStagePhase >= 1 && CustomRandom.Range(0, 100) < 10 + currentStagePhase * 2) // 기존 적 차량
			{
				MakeEnemy(5 + CustomRandom.Range(0, Mathf.Min(currentStagePhase, 4)), _line);
			}
		}
	}

	#endregion
	
	private IEnumerator _MakeRivalEnemy()
	{
		int EnemyStage = Player.instance.mapStep;
		// mapStep is clamped into the table, then inverted. For example, mapStep 3 reads table
		// value 1 and gives class value 3.
		EnemyStage = Mathf.Clamp(EnemyStage, 0, EnemyRivalMaker.ms_RivalClassStage.Length - 1);
		EnemyStage = 4 - EnemyRivalMaker.ms_RivalClassStage[EnemyStage];
		
		CRSystem.eCarClassType resultClass = (CRSystem.eCarClassType)EnemyStage;
		
		System.Collections.Generic.List<CarDynamicData> outlist;
		CarInfoManager.instance.GetRivalCarDataByClass(resultClass, out outlist);
		CarDynamicData carData = outlist[CustomRandom.Range(0, outlist.Count)];
		
		// Waits until the car's bundle is loaded, because EnemyRivalMaker.Create reads the bundle
		// synchronously.
		yield return StartCoroutine(AssetBundleManager.instance.GetLoadResource(carData.carName));
		
		StartCoroutine(EnemyRivalMaker.Create(carData.carName, resultClass, gameObject));
	}
	
	/// <summary>
	/// Called through SendMessage. Any previous rival is removed first, so a null argument leaves
	/// no rival at all.
	/// </summary>
	private void _CreateRivalEnemyComplete(Enemy enemy)
	{
		if(rivalEnemy)
		{
			rivalEnemy.ImmediateRemove();
			DestroyImmediate(rivalEnemy.gameObject);
		}
		
		if (enemy == null) 
			return;
			
		rivalEnemy = enemy;
		GOStatic.SetParent(rivalEnemy.gameObject, gameObject);
		
		rivalEnemy.Init(CustomRandom.Range(0, 5) - 2);
		rivalEnemy.mTrans.localPosition = new Vector3(0, 0, -4.5f);
		// Asks the player object to show a tutorial message each time a rival appears.
		Player.instance.gameObject.SendMessage("OnShowTutorial", TutorialManager.eMessageType.PTTutorial10);
	}
}
