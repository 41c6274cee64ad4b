/*
 * Shows the outcome of combining a base item with a material item. Create instantiates the prefab,
 * registers it in the static ms_Instance and calls Init, which hides the exit button, spawns four
 * effect objects under the popup and starts _SendReinfoece. That coroutine sends the request,
 * plays the working effect for three seconds, then either closes the popup with Done on error or
 * applies the result to the base item in the inventory and shows the outcome effect and exit
 * button. OnExit reports Done and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReinforceResultPopup : PopupBase 
{
	/// <summary>
	/// Indices into itemlabes; the inspector array must list the labels in this order.
	/// </summary>
	private enum eItemlabel
	{
		eItemName = 0,
		eItemMainOptionDesc,
		eItemSubOptionDesc1,
		eItemSubOptionDesc2,
		
		MaxCount
	};

	/// <summary>
	/// Indices into itemsprites, in the same way.
	/// </summary>
	private enum eItemsprite
	{
		eItemIcon = 0,
		eItemGrade,
		eItemGradeBG,
		
		MaxCount
	};

	public GameObject 		failgroupObj;
	public GameObject		itemgroupObj;
	public UILabel[]		itemlabes;
	public UISprite[]		itemsprites;
	
	public UIButton 		exitbtn; 

	public AudioSource 		resultFailSnd;
	public AudioSource 		resultSuccessSnd;
	public AudioSource 		resultGreatSnd;
	public AudioSource 		reinforceworkingSnd;
	
	/// <summary>
	/// Base and material SIDs kept from Init; used to build the request and to find both items in
	/// the inventory afterwards.
	/// </summary>
	private string 			_BaseSid;
	public string BaseSid
	{
		get { return _BaseSid; }
		set { _BaseSid = value; }
	}
	
	private string 			_MaterialSid;
	public string 			MaterialSid
	{
		get { return _MaterialSid; }
		set { _MaterialSid = value; }
	}
	
	public 	static ReinforceResultPopup ms_Instance = null;

	//--------------------------------------------------------------
	// Create instance
	//--------------------------------------------------------------
	public static ReinforceResultPopup Create(string basesid, string materialsid, PopupStd.ResultHandle resultHandle)
	{
		GameObject		kPopupObj = Instantiate(Resources.Load("UI/Prefabs/ReinforceResultPopup")) as GameObject;
		GameObject		kPopupParent = GameObject.FindGameObjectWithTag("Popup");
		
		if(kPopupParent != null) // Add only if it's a popup 
		{
			kPopupObj.transform.parent = kPopupParent.transform;
			kPopupObj.transform.localPosition	= new Vector3(0, 0, -10); //장착-> 컬랙션 결과화면인데 여기서 10 세팅해줘야 나온다. 
			kPopupObj.transform.localRotation	= Quaternion.identity;
			kPopupObj.transform.localScale		= Vector3.one;
		}
		
		ms_Instance						 =	kPopupObj.GetComponent<ReinforceResultPopup>();
		ms_Instance.m_ResultHandle		 =	resultHandle;	
		
		ms_Instance.Init(basesid, materialsid);
		
		return ms_Instance;
	}

	//--------------------------------------------------------------
	void Init(string sid, string materialsid)
	{
		this.BaseSid = sid;
		this.MaterialSid = materialsid;
		
		// Exit stays hidden until a reply is applied, and the effects exist before the request
		// starts so the Play methods find them.
		NNUtil.SetActive(this.exitbtn.gameObject, false);
		CreateEffect();
		OnActive();
	}
	
	private void OnActive()
	{
		StartCoroutine("_SendReinfoece");
	}
	
	//--------------------------------------------------------------
	private IEnumerator _SendReinfoece()
	{
		while(true)
		{
			NetQuery.EquipReinforce query = new NetQuery.EquipReinforce();
			query.Build(this.BaseSid, this.MaterialSid, 1);
			
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
			
			// The working effect plays once the reply is in, success or not, and the result is
			// checked only after three seconds.
			PlayReinforceEffect();
			yield return new WaitForSeconds(3.0f);
			
			if(dispatcherResult.isNetError)
			{
				if(Glocalization.instance.spec.isDebugLog)
					Debug.Log("NetQuery.EquipReinforce networkError");
				
				// OnExit sends Done and destroys the popup, so errors close it without showing any
				// result.
				OnExit();
				break;
			}
			
			if(!dispatcherResult.isSuccess)
			{
				// 실패
				if(Glocalization.instance.spec.isDebugLog)
					Debug.Log("NetQuery.EquipReinforce Fail : " + dispatcherResult.errorCode);
				OnExit();
				break;
			}

			NetRecive.EquipReinforce recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipReinforce>();

			PlayerDataBase.instance.goldAmount = recivePacket.remainGoldAmt;
			_UpdateReinforceItem(recivePacket);
			NNUtil.SetActive(this.exitbtn.gameObject, true);

			// Both items are looked up after the update, and their static indices go to the log
			// with the flag and remaining gold.
			EquipItemDynamicData mainEquip = CRSystem.instance.itemInventory.GetItembyIdx(BaseSid);
			EquipItemDynamicData subEquip = CRSystem.instance.itemInventory.GetItembyIdx(MaterialSid);
			Generic_HTTP_Log.EquipReinForce(mainEquip.staticData.index, subEquip.staticData.index, recivePacket.reinforceFlag, recivePacket.remainGoldAmt);
		
			break;
		}
	}
	
	/// <summary>
	/// Holds the base item while the result is applied; replaced by the inventory lookup in
	/// _UpdateReinforceItem.
	/// </summary>
	private EquipItemDynamicData m_item = new EquipItemDynamicData();
	
	private void _UpdateReinforceItem(NetRecive.EquipReinforce reciveData)
	{
		m_item = CRSystem.instance.itemInventory.GetItembyIdx(this.BaseSid);
		
		// A false flag shows only the fail group and fail effect; labels, sprites and itemgroupObj
		// are left as they were.
		if(reciveData.reinforceFlag == false)
		{
			NNUtil.SetActive(failgroupObj, true);
			PlayFailEffect();
		}
		else
		{
			// On success an optionNo1 of 0 plays the plain success effect; any other value is
			// added to the base item as a sub option and plays the great-success effect.
			NNUtil.SetActive(failgroupObj, false);
			// 강화 성공
			if(reciveData.optionNo1 == 0)
			{
				// 옵션 강화 실패
				PlaySuccessEffect();
			}
			else
			{
				// 옵션 강화
				m_item.subOptionData.AddSubOption(reciveData.optionNo1);
				PlaygreatSuccessEffect();
			}
			
			// 강화 수치 적용
			m_item.reinforceLV = reciveData.reinforceLevel;
			
			// The new level and any sub option are written to the inventory before the view is
			// rebuilt from m_item.
			CRSystem.instance.itemInventory.UpdataItem(m_item);
			
			// 아이템 변화값으로 아이콘같은거 갈아엎기(해야할 동작이 같다)
			itemsprites[(int)eItemsprite.eItemIcon].spriteName = m_item.staticData.iconFileName;
			itemsprites[(int)eItemsprite.eItemGrade].spriteName = string.Format("img_grade_{0}",m_item.itemGrade.ToString());
			itemsprites[(int)eItemsprite.eItemGradeBG].spriteName = string.Format("img_grade_{0}_bg",m_item.itemGrade.ToString());
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(Localization.instance.Get(m_item.staticData.itemName));
			if(m_item.reinforceLV > 0)
			{
				sb.Append(" +{0}");
			}
			// The name gets " +{0}" only when reinforceLV is above 0, so level 2 shows as the name
			// followed by " +2".
			itemlabes[(int)eItemlabel.eItemName].text = string.Format(sb.ToString(), m_item.reinforceLV);

			string desc = string.Format(Localization.instance.Get(m_item.staticData.mainOption.Description), m_item.GetMainOptionValueDesc());
			itemlabes[(int)eItemlabel.eItemMainOptionDesc].text = desc;

			desc = string.Format(Localization.instance.Get(m_item.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), m_item.GetOptionVal_Desc_1());
			// Text equal to "SubOptionDesc_0" leaves the label empty.
			itemlabes[(int)eItemlabel.eItemSubOptionDesc1].text = (desc == "SubOptionDesc_0") ? string.Empty : desc;

			desc = string.Format(Localization.instance.Get(m_item.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), m_item.GetOptionVal_Desc_2());
			itemlabes[(int)eItemlabel.eItemSubOptionDesc2].text = (desc == "SubOptionDesc_0") ? string.Empty : desc;
			
			NNUtil.SetActive(itemgroupObj, true);
		}
	}

	#region Effect
	
	#region effectObj
	
	/// <summary>
	/// Created once by CreateEffect; each Play method returns early while its object is null.
	/// </summary>
	private GameObject greatSuccessEffect = null;
	private GameObject SuccessEffect = null;
	private GameObject FailEffect = null;
	private GameObject reinforceEffect = null;
	#endregion
	private void CreateEffect()
	{
		// Each effect is instantiated, set to local z -5, parented to this popup and deactivated
		// until its Play method runs.
		greatSuccessEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgradeGreatSuccess")) as GameObject;
		greatSuccessEffect.transform.localPosition = new Vector3(0f, 0f, -5f);
		GOStatic.SetParent(greatSuccessEffect, this.gameObject);
		NGUITools.SetActive(greatSuccessEffect, false);
		
		SuccessEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgradeSuccess")) as GameObject;
		SuccessEffect.transform.localPosition = new Vector3(0f, 0f, -5f);
		GOStatic.SetParent(SuccessEffect, this.gameObject);
		NGUITools.SetActive(SuccessEffect, false);
		
		FailEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgradeFail")) as GameObject;
		FailEffect.transform.localPosition = new Vector3(0f, 0f, -5f);
		GOStatic.SetParent(FailEffect, this.gameObject);
		NGUITools.SetActive(FailEffect, false);

		reinforceEffect = Instantiate(Resources.Load("_Arts/effect_FX/UI_GearUpgrade")) as GameObject;
		reinforceEffect.transform.localPosition = new Vector3(0f, 0f, -5f);
		GOStatic.SetParent(reinforceEffect, this.gameObject);
		NGUITools.SetActive(reinforceEffect, false);
	}
	
	/// <summary>
	/// All four Play methods follow this pattern: activate the object, play its particle system,
	/// then play its sound.
	/// </summary>
	private void PlaygreatSuccessEffect()
	{
		if(greatSuccessEffect == null)
			return;
			
		NGUITools.SetActive(greatSuccessEffect, true);
		greatSuccessEffect.GetComponentInChildren<ParticleSystem>().Play();
			
		resultGreatSnd.Play();
	}
	
	private void PlaySuccessEffect()
	{
		if(SuccessEffect == null)
			return;
			
		NGUITools.SetActive(SuccessEffect, true);
		SuccessEffect.GetComponentInChildren<ParticleSystem>().Play();
		
		resultSuccessSnd.Play();
	}
	
	private void PlayFailEffect()
	{
		if(FailEffect == null)
			return;
			
		NGUITools.SetActive(FailEffect, true);
		FailEffect.GetComponentInChildren<ParticleSystem>().Play();
		
		resultFailSnd.Play();
	}

	private void PlayReinforceEffect()
	{
		if(reinforceEffect == null)
			return;
			
		NGUITools.SetActive(reinforceEffect, true);
		reinforceEffect.GetComponentInChildren<ParticleSystem>().Play();
		
		reinforceworkingSnd.Play();
	}
	#endregion
	//--------------------------------------------------------------
	public static void	ReleaseObject() // Public release object
	{
		if (ms_Instance == null) // No instance. No release.
			return;
		
		DestroyImmediate( ms_Instance.gameObject );
		ms_Instance		 =	null;
	}

	/// <summary>
	/// Reports Done through the result handle, then destroys the popup; the coroutine also calls it
	/// on error.
	/// </summary>
	public void OnExit()
	{
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
