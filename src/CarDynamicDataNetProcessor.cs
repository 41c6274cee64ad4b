/*
 * Runs one skill buy, equip or unequip exchange with the server per instance. MakeInstance puts
 * the component on a new GameObject, and a public Request method starts a coroutine. The coroutine
 * shows a loading indicator, dispatches a NetQuery and waits for the NetDispatcherResult. On
 * success it updates the car's CarSkillData and the player's currency, writes a log entry and
 * raises the linker's success event. A server-side failure shows a popup with the error code and
 * raises a failed event, while a network error does neither. Every coroutine ends by destroying
 * its own GameObject, so an instance serves a single request.
 */
using UnityEngine;
using System.Collections;
using NetQuery; 
using NetRecive; 

//! http 통신을 수행하며, 데이터를 덮어씌운다.
public class CarDynamicDataNetProcessor : MonoBehaviour
{
	public static CarDynamicDataNetProcessor MakeInstance()
	{
		// The component needs a GameObject to live on and to run coroutines, and the caller gets
		// the new component back.
		GameObject gameObject = new GameObject("CarDynamicDataNetProcessor");
		gameObject.AddComponent(typeof(CarDynamicDataNetProcessor));

		return gameObject.GetComponent<CarDynamicDataNetProcessor>();
	}

	/// <summary>
	/// Destroying the GameObject also stops any coroutine running on this component, which is why
	/// each coroutine calls this only as its last step.
	/// </summary>
	private void DestroyInstance()
	{
		//! DestroyImmediate로 지운다.
		DestroyImmediate(gameObject);
	}

	//-------------------------------------------------------------------------
	//	request buy skill
	public void RequestBuySkill(CarDynamicDataNetLinker netLinker, Skill.SkillData skillData)
	{
		// Returns at once; the outcome reaches the linker later through SendEventBuySkill.
		StartCoroutine(_RequestBuySkill(netLinker, skillData));
	}

	//! http 요청을 만들고, result를 기다린다.
	//-------------------------------------------------------------------------
	//	request buy skill
	private IEnumerator _RequestBuySkill(CarDynamicDataNetLinker netLinker, Skill.SkillData skillData)
	{
		Loading.Create("_RequestBuySkill");

		NetQuery.SkillBuy skillBuyQuery = new NetQuery.SkillBuy();
		// Sends the skill index and the car index, taking the car from the linker, so the linker
		// must already have its car from Init.
		skillBuyQuery.SetParam(skillData.index, netLinker.carDynamicData.index) ;

		NetDispatcherResult netResult = new NetDispatcherResult();
		// Waits for the dispatch coroutine to finish filling netResult before any of its fields
		// are read.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(skillBuyQuery, netResult, true));

		// The loading indicator is released on every outcome, before the result is examined.
		Loading.ReleaseObject();

		// When isNetError is true, no popup is shown and no event is raised here, but the instance
		// is still destroyed below.
		if (false == netResult.isNetError)
		{
			if (false == netResult.isSuccess)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				netLinker.SendEventBuySkill(DataNetLinkerResult.Make(false, netResult.errorCode), skillData);
			}
			else 
			{
				_ComplateBuySkill(netResult, netLinker, skillData);
			}
		}
		
		DestroyInstance();
	}
	
	//-------------------------------------------------------------------------
	//	complate buy skill
	private void _ComplateBuySkill(NetDispatcherResult netResult, CarDynamicDataNetLinker netLinker, Skill.SkillData skillData)
	{
		SkillDynamicData skillDynamicData	= new SkillDynamicData();
		// A fresh per-car skill instance is built from the static data and placed in the
		// inventory. AddInventory skips it with a warning if a skill with the same index is
		// already there.
		skillDynamicData.Build(skillData);
		// add skill to car
		CarSkillData carSkillData	= netLinker.carDynamicData.skillData;
		carSkillData.AddInventory(skillDynamicData);
		
		// data update
		//-------------------------------------------------------------------------------
		NetRecive.SkillBuy skillRecive	= netResult.GetReciveData<NetRecive.SkillBuy>();

		//  gold, trophy sync
		long	useTrophy	= 0;
		long	useGold	= 0;
		// Spent gold is the local balance before the purchase minus the server's new balance. For
		// example, 1000 held and 700 returned gives useGold 300 and sets goldAmount to 700. When
		// isUseGold is false, the balance is untouched and 0 is logged.
		if (skillRecive.isUseGold) { useGold = PlayerDataBase.instance.goldAmount - skillRecive.gold; PlayerDataBase.instance.goldAmount = skillRecive.gold; }
		// Trophies follow the same rule as gold under their own flag, so one purchase can report
		// spent gold, spent trophies, both or neither.
		if (skillRecive.isUseTrophy) { useTrophy	= PlayerDataBase.instance.trophyCount - skillRecive.trophy; PlayerDataBase.instance.trophyCount = skillRecive.trophy; }
		
		//-------------------------------------------------------------------------------
		//! server logging 
		_ComplateBuySkillServerLog(skillRecive, netLinker, skillData, useTrophy, useGold);
		
		// event fire! complate buy skill
		netLinker.SendEventBuySkill(DataNetLinkerResult.Make(true, string.Empty), skillData);	// success
	}
	
	//-------------------------------------------------------------------------
	//	
	private void _ComplateBuySkillServerLog(NetRecive.SkillBuy packet, CarDynamicDataNetLinker netLinker, Skill.SkillData skillData, 
													long useTrophy, long useGold)
	{
		// The log entry records the static skill, the car index and the two spent amounts.
		Generic_HTTP_Log.BuySkill(skillData, netLinker.carDynamicData.index, useTrophy, useGold);
	}

	//-------------------------------------------------------------------------
	//	request attach skill
	public void RequestAttachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		StartCoroutine(_RequestAttachSkill(netLinker, skillData));
	}
	
	private IEnumerator _RequestAttachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		Loading.Create("RequestAttachSkill");
		
		NetQuery.SkillEquip query = new NetQuery.SkillEquip();
		// Attach passes true as the third argument, where detach passes false to the same query
		// type.
		query.SetParam(skillData.index, netLinker.carDynamicData.index, true) ;
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		Loading.ReleaseObject();
		
		// Outcome handling matches the buy path: a network error raises no event, and a server
		// failure shows a popup and raises a failed event.
		if (false == netResult.isNetError)
		{
			if (false == netResult.isSuccess)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				netLinker.SendEventAttachSkill(DataNetLinkerResult.Make(false, netResult.errorCode), skillData);
			}
			else 
			{
				_ComplateAttachSkill(netLinker, skillData);
			}
		}
		
		DestroyInstance();
	}

	//-------------------------------------------------------------------------
	//	complate attach skill
	private void _ComplateAttachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		CarSkillData carSkillData	= netLinker.carDynamicData.skillData;

		// add skill to car
		skillData.isEquipSkill	= true;
		// isEquipSkill is set before the skill joins the Addtion equip list. If that list already
		// holds a skill with this index, the add is skipped with a warning but the flag stays set.
		carSkillData.AttachEquipSkill(skillData);
		
		//! server logging 
		_ComplateAttachSkillServerLog(netLinker, skillData);
		
		// event fire! complate attach skill
		netLinker.SendEventAttachSkill(DataNetLinkerResult.Make(true, string.Empty), skillData);	// success
	}
	
	//-------------------------------------------------------------------------
	private void _ComplateAttachSkillServerLog(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		// The same log call records both equip and unequip, told apart by the last argument.
		Generic_HTTP_Log.EquipSkill(skillData.staticData, netLinker.carDynamicData.index, true);
	}
	
	//-------------------------------------------------------------------------
	//	rquest detach skill
	public void RequestDetachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		StartCoroutine(_RequestDetachSkill(netLinker, skillData));
	}
	
	private IEnumerator _RequestDetachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		Loading.Create("RequestDetachSkill");
		
		NetQuery.SkillEquip query = new NetQuery.SkillEquip();
		// Same query as attach, but with false as the third argument.
		query.SetParam(skillData.index, netLinker.carDynamicData.index, false) ;
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
		
		Loading.ReleaseObject();
		
		if (false == netResult.isNetError)
		{
			if (false == netResult.isSuccess)
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode);
				netLinker.SendEventDetachSkill(DataNetLinkerResult.Make(false, netResult.errorCode), skillData);
			}
			else 
			{
				_ComplateDetachSkill(netLinker, skillData);
			}
		}
		
		DestroyInstance();
	}
	
	//-------------------------------------------------------------------------
	//	complate detach skill
	private void _ComplateDetachSkill(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		CarSkillData carSkillData	= netLinker.carDynamicData.skillData;

		// detach skill from car
		skillData.isEquipSkill	= false;
		// The skill is removed only from the Addtion equip list and stays in the inventory.
		carSkillData.DetachEquipSkill(skillData);

		//! server logging 
		_ComplateDetachSkillServerLog(netLinker, skillData);
		
		// event fire! complate detach skill
		netLinker.SendEventDetachSkill(DataNetLinkerResult.Make(true, string.Empty), skillData);
	}
	
	//-------------------------------------------------------------------------
	private void _ComplateDetachSkillServerLog(CarDynamicDataNetLinker netLinker, SkillDynamicData skillData)
	{
		// Mirrors the attach log entry, with false as the last argument.
		Generic_HTTP_Log.EquipSkill(skillData.staticData, netLinker.carDynamicData.index, false);
	}
}
