/*
 * Shows the result of an equipment draw: an animation, then the drawn item's name, options, icon
 * and grade frame, and an OK button. Create instantiates the prefab, stores it in the static
 * ms_Instance, sets the result handle and calls Init. Init clears the view, then either asks the
 * server for a draw in _SendEquipItemGotcha (ispacket true) or shows the itemdata passed in
 * through ShowPresentPop. Both paths add the item to the inventory, fill the view through
 * SetGotchaItemUI and reveal OK, which reports Ok and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipItemGotchaSuccessPopup : PopupBase 
{
	public AudioSource 		gotchaResultSnd;
	public AudioSource 		gotchaworkingSnd;

	public GameObject 		gotchaEffect;
	public GameObject 		glassEffect;
	public GameObject 		OkBtnObj;
	public UILabel 			equipItemName;

	public UILabel 			mainOptionDesc;
	public UILabel 			subOptionDesc_1;
	public UILabel 			subOptionDesc_2;
	public UILabel 			equipwindowConfirm;	// 확인창

	public UISprite			itemIconsprite;     // 아이템 아이콘
	public UISprite			itemGrade;          // 테두리 아이콘
	public UISprite 		itemGradeBG;        // 배경 아이콘

	public GameObject 		eauipitemObj;

	/// <summary>
	/// Only one reference is held; each Create overwrites it, and ReleaseObject destroys whatever
	/// it points to.
	/// </summary>
	public static EquipItemGotchaSuccessPopup ms_Instance = null;

	private EquipItemDefines.eGotchaType m_gotchatype;

	//--------------------------------------------------------------
	//--------------------------------------------------------------
	// Create instance
	//--------------------------------------------------------------
	public static EquipItemGotchaSuccessPopup Create(EquipItemDefines.eGotchaType gotcha, PopupStd.ResultHandle resultHandle, bool ispacket, EquipItemDynamicData itemdata)
	{
		GameObject		kPopupObj = Instantiate(Resources.Load("UI/Prefabs/EquipItemGotchaSuccessPopup")) as GameObject;
		GameObject		kPopupParent = GameObject.FindGameObjectWithTag("Popup");
		
		if(kPopupParent != null) // Add only if it's a popup 
		{
			kPopupObj.transform.parent = kPopupParent.transform;
			kPopupObj.transform.localPosition	= new Vector3(0, 0, -5);
			kPopupObj.transform.localRotation	= Quaternion.identity;
			kPopupObj.transform.localScale		= Vector3.one;

		}
		
		ms_Instance	=	kPopupObj.GetComponent<EquipItemGotchaSuccessPopup>();

		// The handle is assigned before Init so it is in place by the time OnOK calls SendResult.
		ms_Instance.m_ResultHandle = resultHandle;	

		ms_Instance.Init(gotcha, ispacket, itemdata);
			
		return ms_Instance;
	}
	//--------------------------------------------------------------
	public static void	ReleaseObject() // Public release object
	{
		if (ms_Instance == null) // No instance. No release.
			return;
		
        DestroyImmediate( ms_Instance.gameObject );
		ms_Instance		 =	null;
	}

	public void OnOK()
	{
		m_gotchatype = EquipItemDefines.eGotchaType.MAX_COUNT;
		// Ok goes to the handle set in Create, then the static ReleaseObject destroys this popup
		// through ms_Instance.
		SendResult(PopupResult.eResultType.Ok);
		ReleaseObject();
	}

	void Init(EquipItemDefines.eGotchaType gotcha, bool ispacket, EquipItemDynamicData itemdata)
	{
		// Blank labels and sprites, and hidden buttons, panel and effects, keep the prefab's own
		// content from showing while the animation runs.
		equipItemName.text			= string.Empty;
		mainOptionDesc.text			= string.Empty;
		subOptionDesc_1.text		= string.Empty;
		subOptionDesc_2.text		= string.Empty;

		itemIconsprite.spriteName	= string.Empty;
		itemGrade.spriteName		= string.Empty;
		itemGradeBG.spriteName		= string.Empty;

		equipwindowConfirm.text		= Localization.instance.Get("ConfirmEquipWindow");
		
		m_gotchatype = gotcha;
		
		NNUtil.SetActive(this.OkBtnObj, false);
		NNUtil.SetActive(this.eauipitemObj, false);
		
		NNUtil.SetActive(this.gotchaEffect, false);
		NNUtil.SetActive(this.glassEffect, false);
		NNUtil.SetActive(this.equipwindowConfirm.gameObject, false);

		// With ispacket the draw happens on the server; otherwise itemdata is shown and added to
		// the inventory without any request.
		if(ispacket)
		{
			OnActive();
		}
		else
		{
			StartCoroutine(ShowPresentPop(itemdata));
		}
	}

	private void OnActive()
	{
		StartCoroutine("_SendEquipItemGotcha");
	}
	
	//--------------------------------------------------------------
	private IEnumerator _SendEquipItemGotcha()
	{
		// Every path ends in break, so the body runs once; the loop only gives break an exit.
		while(true)
		{
			NetQuery.EquipItemGotcha query = new NetQuery.EquipItemGotcha();
			query.Build((short)m_gotchatype);
			
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			// DispatchSync runs as a nested coroutine and fills dispatcherResult, so the lines
			// below run after the reply or error.
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

			// The effect and sound start whatever the outcome, and the 1.8 second wait passes
			// before the result is checked.
			NGUITools.SetActive(this.gotchaEffect, true);
			this.gotchaEffect.GetComponentInChildren<ParticleSystem>().Play();
			
			gotchaworkingSnd.Play();
			
			yield return new WaitForSeconds(1.8f);
			
			// On error or failure the coroutine ends here: nothing is added to the inventory and
			// the OK button is not shown.
			if(dispatcherResult.isNetError)
			{
				if(Glocalization.instance.spec.isDebugLog)
					Debug.Log("NetQuery.EquipItemGotcha networkError");
				
				break;
			}
			
			if(!dispatcherResult.isSuccess)
			{
				// 실패
				if(Glocalization.instance.spec.isDebugLog)
					Debug.Log("NetQuery.EquipItemGotcha Fail : " + dispatcherResult.errorCode);

				break;
			}

			NGUITools.SetActive(this.glassEffect, true);
			this.glassEffect.GetComponentInChildren<ParticleSystem>().Play();

			// 성공
			NetRecive.EquipItemGotcha recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipItemGotcha>();

			// The item is built from static data for equipItemNo, then given the server key, grade
			// and two sub options from the reply.
			EquipItem.EquipItemData itemdata = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(recivePacket.equipItemNo);
			EquipItemDynamicData NewData = new EquipItemDynamicData();
			NewData.Build(itemdata);
			NewData.SID = recivePacket.equipItemNoKey;
			NewData.itemGrade = EquipItemDefines.StrToEnum.GetItemGrade(recivePacket.Grade);
			NewData.subOptionData.AddSubOption(recivePacket.optionNo1);
			NewData.subOptionData.AddSubOption(recivePacket.optionNo2);

			CRSystem.instance.itemInventory.AddItem(NewData);

			SetGotchaItemUI(NewData);
			
			// Gold and trophy counts are replaced with the server's remaining values rather than
			// reduced locally.
			PlayerDataBase.instance.goldAmount = recivePacket.remainGoldAmt;
			PlayerDataBase.instance.trophyCount = recivePacket.remainTrophyCnt;

			NNUtil.SetActive(this.OkBtnObj, true);

			Generic_HTTP_Log.EquipItemGotcha((int)m_gotchatype, recivePacket.equipItemNo, recivePacket.optionNo1, recivePacket.optionNo2, recivePacket.remainGoldAmt, recivePacket.remainTrophyCnt);
			
			break;
		}
	}

	private void SetGotchaItemUI(EquipItemDynamicData itemdata)
	{
		NNUtil.SetActive(this.eauipitemObj, true);
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append(Localization.instance.Get(itemdata.staticData.itemName));
		
		// Example: an item named "Sword" with reinforceLV 3 shows "Sword +3"; at 0 no placeholder
		// is added and the extra Format argument is ignored.
		if(itemdata.reinforceLV > 0)
		{
			sb.Append(" +{0}");
		}
		
		equipItemName.text = string.Format(sb.ToString(), itemdata.reinforceLV);
		
		string desc = string.Format(Localization.instance.Get(itemdata.staticData.mainOption.Description), itemdata.GetMainOptionValueDesc());
		mainOptionDesc.text = desc;
		
		desc = string.Format(Localization.instance.Get(itemdata.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), itemdata.GetOptionVal_Desc_1());
		// When the formatted text equals "SubOptionDesc_0" the label is left empty.
		subOptionDesc_1.text = (desc == "SubOptionDesc_0") ? string.Empty : desc;
		
		desc = string.Format(Localization.instance.Get(itemdata.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), itemdata.GetOptionVal_Desc_2());
		subOptionDesc_2.text = (desc == "SubOptionDesc_0") ? string.Empty : desc;
		
		itemIconsprite.spriteName = itemdata.staticData.iconFileName;
		// Grade sprite names come from the enum's ToString: "img_grade_" plus the grade for the
		// frame, with "_bg" added for the background.
		itemGrade.spriteName = string.Format("img_grade_{0}",itemdata.itemGrade.ToString());
		itemGradeBG.spriteName = string.Format("img_grade_{0}_bg",itemdata.itemGrade.ToString());

		gotchaResultSnd.Play();
	}
    private IEnumerator ShowPresentPop(EquipItemDynamicData itemdata)
    {
		// With no item the coroutine ends before any effect, leaving the view blank and OK hidden;
		// only the path that continues shows equipwindowConfirm.
		if(itemdata == null)
		{
			yield break;
		}

		NGUITools.SetActive(this.gotchaEffect, true);
		this.gotchaEffect.GetComponentInChildren<ParticleSystem>().Play();
			
		gotchaworkingSnd.Play();
			
		yield return new WaitForSeconds(1.8f);

		NGUITools.SetActive(this.glassEffect, true);
		this.glassEffect.GetComponentInChildren<ParticleSystem>().Play();
		
		// 성공
		CRSystem.instance.itemInventory.AddItem(itemdata);

		SetGotchaItemUI(itemdata);

		NNUtil.SetActive(this.equipwindowConfirm.gameObject, true);
		NNUtil.SetActive(this.OkBtnObj, true);
    }
}
