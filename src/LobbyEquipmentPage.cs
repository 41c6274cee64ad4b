/*
 * Runs the lobby equipment page. On activation it shows the selected driver's picture, name and
 * bonus, resets to the item-list tab and requests inventory and equipment data from the server.
 * Two coroutines run in sequence. The inventory query updates capacity; the equipment query then
 * updates the items, rebuilds the item list, warns when the inventory is full and activates the
 * equip slots. Tab handlers switch which buttons and panels are visible and pass the tab on to
 * m_MainUI. Buying inventory space goes through a confirm popup and a third request. The item-draw
 * popup can reopen itself from its result handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyEquipmentPage : NNTabDialogPage
{
	/// <summary>
	/// Indices into driverInfoLabel.
	/// </summary>
	public enum eDriverInfo
	{
		title = 0,
		desc = 1,
	};
	
	public enum eTabState
	{
		eItemList,
		eItemReinforce,
		eMaxCount,
	}

	protected LobbyMain					m_MainMenu;
	public LobbyGameReadyButton			readyButton;
	public EquipItemList				m_MainUI;
	public EquipItemSlotUI				equipslotUI;
	public GameObject					m_EquipItemListObj;
	public GameObject					m_EquipItemReinforceObj;
	public GameObject					m_equipBtn;
	public GameObject					m_equipDisableBtn;
	public GameObject					m_reinforceBtn;
	public GameObject					m_reinforceDisableBtn;
	// 선택된 드라이버 정보
	public UILabel[]		  			driverInfoLabel;
	public UISprite						driverInfoSprite;
	public GameObject					m_HandolSynergyObj;
	public UILabel						synergyLabel;
	
	public UILabel						extendInvenCost;
	/// <summary>
	/// Trophy price of one inventory extension, read in OnActive and checked against the player's
	/// trophies in OnBuyInvenLimit.
	/// </summary>
	private int                         InvenCost;
	public AudioSource invenAddSnd;

	private eTabState					m_currtab = eTabState.eItemList;
	public GameObject					ItemListObj;
	public EquipmentReinforceInfoUI		reinforceInfoUI;
	
	protected PopupStd.ResultHandle		m_EquipmentGotchaResultHandle;
	
	public override void OnInitialize()
	{
		base.OnInitialize();

		m_MainMenu = m_Parent as LobbyMain;
	}
	
	public override void OnActive()
	{
		base.OnActive();

		// Created on each activation and handed to the draw popup, so that OnGotchaPopupResult
		// receives its result.
		m_EquipmentGotchaResultHandle   = new PopupStd.ResultHandle( OnGotchaPopupResult );
		
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Equipment");
		
		InvenCost = EquipItem.EquipItemDataBase.instance.m_EquipItemCost.ExtendInvenTrophy;
		extendInvenCost.text = InvenCost.ToString();
		
		// 선택된 드라이버 정보
		UIAtlas ShopItemAtlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
		driverInfoSprite.atlas = ShopItemAtlas;
		
		readyButton.CheckToolBoxItem();
		
		UpdateSelectDriverUI();
		
		TabInit();
		
		_SendInventoryInfo();
	}
	
	public override void OnDeactive()
	{
		base.OnDeactive();
		
		m_MainUI.RemoveEquipItemScrollList();
	}
	
	//// 초기화
	private void TabInit()
	{
		m_currtab = eTabState.eItemList;
		
		ItemlistTabUI();
	}
	
	//// 아이템 목록
	private void ItemlistTabUI()
	{
		// The list tab shows the equip object and the disabled reinforce object; ItemreinforceUI
		// shows the other two, so exactly one object of each pair is visible.
		NNUtil.SetActive(m_equipBtn, true);
		NNUtil.SetActive(m_equipDisableBtn, false);
		NNUtil.SetActive(m_reinforceBtn, false);
		NNUtil.SetActive(m_reinforceDisableBtn, true);
		
		NNUtil.SetActive(ItemListObj, true);
		// The reinforce panel's OnDeactive runs before its object is hidden, while ItemreinforceUI
		// shows the object before calling OnActive.
		reinforceInfoUI.OnDeactive();
		NNUtil.SetActive(reinforceInfoUI.gameObject, false);
	}
	
	//// 아이템 강화
	private void ItemreinforceUI()
	{
		NNUtil.SetActive(m_equipBtn, false);
		NNUtil.SetActive(m_equipDisableBtn, true);
		NNUtil.SetActive(m_reinforceBtn, true);
		NNUtil.SetActive(m_reinforceDisableBtn, false);
		
		NNUtil.SetActive(ItemListObj, false);
		
		NNUtil.SetActive(reinforceInfoUI.gameObject, true);
		reinforceInfoUI.OnActive();
	}

	public void OnShowEquipment()
	{
		_SendInventoryInfo();
	}

	private void _SendInventoryInfo()
	{
		// Started by method name, so this string must match the coroutine's name exactly.
		StartCoroutine( "SendPacketInventoryInfo" );
	}
	
	private void OnEquipmentGotchaPop()
	{
		// Counts as full once the equipment count reaches capacity, e.g. 30 items with capacity
		// 30.
		if(CRSystem.instance.itemInventory.GetEquipItemCount() >= CRSystem.instance.itemInventory.inventorycount)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull");
		}
		else
		{	
			EquipItemGotchaPopup.Create( m_EquipmentGotchaResultHandle);
		}
	}
	
	private void OnExit()
	{
		GameEventSystem.instance.RequestChangeLobbyMainTab( CRSystem.eLobbyTabPage.DriverPage );
	}
	
	private void SetTabState(eTabState changetab)
	{
		m_currtab = changetab;
		
		m_MainUI.SetTabState(m_currtab);
	}
	
	private void OnItemReinforceTab()
	{
		SetTabState( eTabState.eItemReinforce);
		UpdateTab();
	}
	
	private void OnItemListTab()
	{
		SetTabState( eTabState.eItemList);
		UpdateTab();
		// Only the list tab also re-initialises the item list.
		m_MainUI.Init();
	}
	
	private void UpdateTab()
	{
		switch( m_currtab )
		{
		case eTabState.eItemList:
			ItemlistTabUI();
			break;
		case eTabState.eItemReinforce:
			ItemreinforceUI();
			break;
		// eMaxCount or any other value falls back to the list tab.
		default:
			TabInit();
			break;
		}
		
		m_MainUI.UpdateUI();
	}
	
	public IEnumerator SendPacketInventoryInfo()
	{
		Loading.Create("SendPacketInventoryInfo");
		// The loop body runs once; each break, on network error, failure or success, leads to the
		// code after the loop.
		while(true)
		{
			NetQuery.InventoryInfo query = new NetQuery.InventoryInfo();
			query.Build();
					
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
					
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
			if(dispatcherResult.isNetError)
			{
				if(Glocalization.instance.spec.isDebugLog) {Debug.Log("NetQuery.InventoryInfo networkError");}
				break;
			}
			
			if(!dispatcherResult.isSuccess)
			{
				if(Glocalization.instance.spec.isDebugLog) {Debug.Log("NetQuery.InventoryInfo Fail : " + dispatcherResult.errorCode);}
				break;
			}
			
			NetRecive.InventoryInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.InventoryInfo>();
			_SetInventoryInfo(recivePacket);
			
			break;
		}
		// The equipment list is requested even when the inventory query failed.
		Loading.ReleaseObject();
		
		//인벤토리 정보가 생성되면 장비 리스트를 불러온다.
		yield return StartCoroutine( "SendPacketEquipItemListInfo" );
	}
	
	public IEnumerator SendPacketEquipItemListInfo()
	{
		// Released again right after the reply, so the indicator is gone on every exit path,
		// including errors.
		Loading.ReleaseObject();
		Loading.Create("_SendEquipItemListInfo");
		while(true)
		{		
			NetQuery.EquipItemListInfo query = new NetQuery.EquipItemListInfo();
			query.Build();
					
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
					
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
			Loading.ReleaseObject();
			if(dispatcherResult.isNetError)
			{
				if(Glocalization.instance.spec.isDebugLog) {Debug.Log("NetQuery.EquipItemListInfo networkError");}
				break;
			}
			
			if(!dispatcherResult.isSuccess)
			{
				if(Glocalization.instance.spec.isDebugLog) {Debug.Log("NetQuery.EquipItemListInfo Fail : " + dispatcherResult.errorCode);}
				break;
			}
			
			NetRecive.EquipItemListInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipItemListInfo>();
			
			CRSystem.instance.UpdateServerEquipItem(recivePacket);
			
			break;
		}
		// Runs whether or not the query succeeded, with whatever equipment data CRSystem holds.
		m_MainUI.Init();
		
		if(CRSystem.instance.itemInventory.GetEquipItemCount() >= CRSystem.instance.itemInventory.inventorycount)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemInvenFull_Guide");
		}
		
		equipslotUI.OnActive();
	}
	
	private void _SetInventoryInfo( NetRecive.InventoryInfo recivedata)
	{
		CRSystem.instance.UpdateInvenCount( recivedata );
		
		m_MainUI.UpdateUI();
	}
	
	private void UpdateSelectDriverUI()
	{
		int selectcharid = Player.instance.driverNo;
		
		// 시너지 갱신
		if(selectcharid == 13 || selectcharid == 14 ) // 핸돌 or 나폴리
		{
			NGUITools.SetActive(m_HandolSynergyObj, true);
			
			switch( selectcharid)
			{
			case 13:
				synergyLabel.text = Localization.instance.Get("Bonus_602");
				break;
			case 14:
				synergyLabel.text = Localization.instance.Get("Bonus_Napoli");
				break;
			}
		}
		else
		{
			NGUITools.SetActive(m_HandolSynergyObj, false);
		}
		
		// The sprite uses the raw driver number and the text keys use it plus one: driver 13 gives
		// sprite PTDriverPc13 and keys Char14 and Char14Exp.
		driverInfoSprite.spriteName = "PTDriverPc" + selectcharid;

		selectcharid ++;
		driverInfoLabel[(int)eDriverInfo.title].text = Localization.instance.Get("Char"+selectcharid);
		driverInfoLabel[(int)eDriverInfo.desc].text = Localization.instance.Get("Char"+selectcharid + "Exp");
	}
	
	private void OnBuyInvenLimit()
	{
		if(PlayerDataBase.instance.trophyCount >= InvenCost)
		{
			// Equal trophies and cost count as enough; the popup gets this GameObject and a method
			// name, either the purchase or the trophy shop.
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "_SendBuyInvenLimit", null, "BuyInvenLimit");
		}
		else
		{
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyTrophy", null, "ShortTrophy");
		}
	}

	private void _SendBuyInvenLimit()
	{
		StartCoroutine( "_SendBuyInventory" );
	}

	private IEnumerator _SendBuyInventory()
	{
		Loading.Create("_SendBuyInventory");
		while(true)
		{
			NetQuery.BuyInventory query = new NetQuery.BuyInventory();
			query.Build();

			NetDispatcherResult dispatcherResult = new NetDispatcherResult();

			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
			if(dispatcherResult.isNetError)
			{
				if(Glocalization.instance.spec.isDebugLog) {Debug.Log("NetQuery._SendBuyInventory networkError");}
				break;
			}

			if(!dispatcherResult.isSuccess)
			{
				if(Glocalization.instance.spec.isDebugLog) {Debug.Log("NetQuery._SendBuyInventory Fail : " + dispatcherResult.errorCode);}
				break;
			}

			NetRecive.BuyInventory recivePacket = dispatcherResult.GetReciveData<NetRecive.BuyInventory>();
			_UpdateIvenSpaceCount( recivePacket);
			
			// Plays only after a successful purchase.
			invenAddSnd.Play();

			break;
		}
		Loading.ReleaseObject();
	}

	private void _UpdateIvenSpaceCount( NetRecive.BuyInventory recivedata)
	{
		
		CRSystem.instance.UpdateBuyInvenSpace(recivedata);
		m_MainUI.UpdateUI();
		
		
		// Overwritten with the server's remaining count rather than reduced locally.
		PlayerDataBase.instance.trophyCount = recivedata.remainTrophyCnt;
		Generic_HTTP_Log.EquipUpgradeInvenLimit(recivedata.invetorySpaceCnt, recivedata.remainTrophyCnt);
	}
	
	private void OnBuyTrophy()
	{
		Vector3 popuppos = new Vector3(0.0f, 0.0f, -150.0f);
		
		ShopTrophy.Create(popuppos, HTTP.instance.accountSeq);
	}

	private void OnGotchaPopupResult(  PopupResult Result)
	{
		// Ok refreshes the list and opens the draw flow again, which rechecks capacity first; Done
		// only refreshes.
		if( Result.resultType == PopupResult.eResultType.Ok)
		{
			if(Glocalization.instance.spec.isDebugLog) {Debug.Log("gotcha close");}
			m_MainUI.Init();
			m_MainUI.UpdateUI();
			OnEquipmentGotchaPop();
		}
		else if( Result.resultType == PopupResult.eResultType.Done )
		{
			m_MainUI.Init();
			m_MainUI.UpdateUI();
		}
	}
}
