/*
 * Builds a rival car over several frames and reports it to the sender through SendMessage. It
 * instantiates the Enemy_Rival root hidden, adds the body and effect from the car's asset bundle,
 * then copies the class stats onto the car and shows it. The while(true) loop runs only once; it
 * exists so that either exit can break out. Each yield return null spreads the instantiation work
 * across frames.
 */
using UnityEngine;
using System.Collections;

public class EnemyRivalMaker  {
	/// <summary>
	/// Indexed by the clamped mapStep in EnemyGroup; each pair of stages shares one value.
	/// </summary>
	public static int[] ms_RivalClassStage = new int[]{0, 0, 1, 1, 2, 2, 3, 3, 4, 4};
	public static IEnumerator Create(string _carName, CRSystem.eCarClassType _carClass, GameObject sender)
	{
		while(true)
		{
			yield return null;
			
			// 캐릭터 모델링 생성
			Enemy enemy = null;
			
			GameObject root = Object.Instantiate(Resources.Load("Car/Enemy_Rival")) as GameObject;
			EnemyRival enemyLogic = root.GetComponentInChildren<EnemyRival>();
			// Kept inactive while the body and effect are attached.
			NGUITools.SetActive(enemyLogic.gameObject, false);
			yield return null;
			
			GameObject body = null;
			GameObject bodyEffect = null;
			Vector3 angle = new Vector3(0, 90, 90);
			
			CarDynamicData userCarData = CarInfoManager.instance.GetCarDataByName(_carName);

			// Example: car "X" with a class value whose name is "B" loads the prefab "Player_X_B".
			string resourceName = string.Format("Player_{0}_{1}" , _carName, _carClass.ToString());
			AssetBundle bundle = AssetBundleManager.instance.GetResourceBundle(_carName);
			if (bundle)
			{
				body = Object.Instantiate(bundle.Load(resourceName, typeof(GameObject))) as GameObject;
				body.AddComponent("EffectManager");
				GOStatic.SetParent(body, root);
				yield return null;
				
				// Cars without per-class effects share one effect prefab named after the car
				// alone.
				if(userCarData.staticData.isEffectByClass == false)
				{
					resourceName = string.Format("{0}_Effect", _carName);
				}
				else
				{
					resourceName = string.Format("{0}_{1}_Effect", _carName, _carClass);
					if(_carName == "Pony" && _carClass == CRSystem.eCarClassType.C)
					{
						angle = new Vector3(90, 90, 0);
					}
					
				}
				
				bodyEffect = Object.Instantiate(bundle.Load(resourceName, typeof(GameObject))) as GameObject;
				bodyEffect.transform.eulerAngles = angle;
				yield return null;
			}
			else
			{
				// The car's bundle is not loaded: the half-built rival goes and none is reported.
				Object.Destroy(root);
				sender.SendMessage("_CreateRivalEnemyComplete", null, SendMessageOptions.DontRequireReceiver);
				break;
			}
			
			
			NGUITools.SetActive(enemyLogic.gameObject, true);
			enemyLogic.Create();		//NitroCounter때문에..미리호출해준다.
			// The object is shown again after Create, before the effect is attached under the root
			// bone.
			NGUITools.SetActive(enemyLogic.gameObject, true);
			GOStatic.SetParent(bodyEffect, enemyLogic.baseData.rootBone);
			
			CarDynamicData newData = new CarDynamicData();
			newData.Build(userCarData.staticData);
			newData.userCarClassType = _carClass;
			// All upgrade levels are zero, so the rival runs on its class's base values.
			newData.speedLevel =  newData.accelLevel = newData.oilLevel = 0;
			
			PlayerCarData	carData = body.GetComponentInChildren<PlayerCarData>();
			carData.speedLevelUp = newData.speedLevel;
			carData.accelerationLevelUp = newData.accelLevel;
			carData.oilmileageLevelUp = newData.oilLevel;
			
			CarData.InfoDB.CarData.CarClassData curClassData = newData.currentClassData;
			carData.speedPerSecond = curClassData.speedPerSecond;
			carData.oilMileage = curClassData.oilMileage;
			carData.nextStepSpeed = curClassData.nextStepSpeed;
			carData.NS_SpeedPerSecond = curClassData.nextSpeedPerSecond;
			
			// The rival takes the player's weight and the class's max speed, truncated to an int.
			enemyLogic.baseData.weight = Player.instance.baseData.weight;
			enemyLogic.baseData.maxSpeed = (int)curClassData.maxSpeed;
			
			enemy = enemyLogic;
			if(enemy != null)
				sender.SendMessage("_CreateRivalEnemyComplete", enemy, SendMessageOptions.DontRequireReceiver);
			
			break;
		}
	}

}
