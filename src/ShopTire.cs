/*
 * Runs a shop popup that trades trophies for tires, keeps at most one instance in a static field
 * and remembers the object that opened it in sender. Each OnBuyTire_N button stores a package in
 * exchangeNo, payTrophy and getTire. It then opens a yes/no popup aimed at OnBuyOk, or at
 * OnBuyTrophy when the player has too few trophies. OnBuyOk runs a server exchange. On success the
 * returned tire and trophy totals go into PlayerDataBase, the purchase is shown and logged, the
 * package is cleared and the shop closes; on failure the error code is shown and only the package
 * is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopTire : MonoBehaviour {

	private static ShopTire	currentShopTire = null;
	private GameObject _sender;
	
	public		GameObject	sender
	{
	    get{return _sender;}
	    set{_sender = value;}
	}
	
	private int exchangeNo;
	private int getTire;
	private int payTrophy;

	
	// Use this for initialization
	void Start () {
	}
	
	public static ShopTire Create(GameObject sender) {			 
				
		// Any open tire shop is destroyed first, so only one exists.
		ReleaseObject();
		
		GameObject obj = (GameObject) GameObject.Instantiate( Resources.Load("UI/Prefabs/ShopTireMain") );
		
		GameObject gobjPopUp = GameObject.FindGameObjectWithTag("Popup");
		
		if( gobjPopUp != null ) {

	        obj.transform.parent = gobjPopUp.transform;	        
	        obj.transform.localPosition =  new Vector3(0f,0f,-5f);
	        obj.transform.localRotation = Quaternion.identity;
	        obj.transform.localScale = Vector3.one;
	        
		}		
		
		ShopTire tireShop = obj.GetComponent<ShopTire>();	
        currentShopTire = tireShop; // static 에 등록하고
        // Within this class, sender is read only by the debug log in the completion handler.
        currentShopTire.sender = sender;
		
		return tireShop;
	}
	
	public static void ReleaseObject()
	{
		if( currentShopTire == null )
			return;
	
		DestroyImmediate( currentShopTire.gameObject );
		currentShopTire = null;
	}		
	
	void OnExitButton() {
		ReleaseObject();
	}
	
	/// <summary>
	/// Opens the trophy shop for the current account and closes this one.
	/// </summary>
	void OnBuyTrophy() {
		ShopTrophy.Create(HTTP.instance.accountSeq);
		ReleaseObject();
	}
	
	void OnBuyOk() {
		
		StartCoroutine( RequestExchangeTire (exchangeNo) );
	}
	
	/// <summary>
	/// The command is dispatched and awaited, and its result is copied out before DestroyInstance.
	/// A failure leaves the shop open with the package cleared.
	/// </summary>
	IEnumerator RequestExchangeTire(int exchangeItemCode)
	{
		Loading.Create("RequestExchangeTire");

		ODExChangeTireCommand command = OANetCommand.MakeInstance<ODExChangeTireCommand>();
		command.Init(exchangeItemCode);

		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult result = command.responseResult;

		command.DestroyInstance();

		Loading.ReleaseObject();
		
		if( result.isSuccess ) {	
			ExchangeTireCompleteServer();
		}
		else {
			
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
			ExchangeTireFailServer();
			
		}
	}
	
	#region 교환
	void OnBuyTire_1() {
		
		// Package 1 trades 5 trophies for 5 tires under server code 1. With 3 trophies CheckTrophy
		// fails and the popup offers the trophy shop instead.
		exchangeNo = 1;
		payTrophy = 5;
		getTire = 5;
		if(false == CheckTrophy(payTrophy)){
			// The popup targets currentShopTire, which is this object while it is the open shop.
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk",string.Empty, "BuyTireExp", getTire, payTrophy);
		}
		
	}
	
	void OnBuyTire_2() {
		exchangeNo = 2;
		payTrophy = 10;
		getTire = 12;
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk",string.Empty, "BuyTireExp", getTire, payTrophy);
		}
	}
	
	void OnBuyTire_3() {
		exchangeNo = 5;
		payTrophy = 20;
		getTire = 30;
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk",string.Empty, "BuyTireExp", getTire, payTrophy);
		}
	}

	void OnBuyTire_4() {
		exchangeNo = 6;
		payTrophy = 30;
		getTire = 50;
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk",string.Empty, "BuyTireExp", getTire, payTrophy);
		}
	}
	
	void OnBuyTire_5() {
		exchangeNo = 7;
		payTrophy = 50;
		getTire = 90;
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk",string.Empty, "BuyTireExp", getTire, payTrophy);
		}		
	}
	
	void OnBuyTire_6() {
		exchangeNo = 8;
		payTrophy = 100;
		getTire = 200;
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk",string.Empty, "BuyTireExp", getTire, payTrophy);
		}
	}
	#endregion
	
	/// <summary>
	/// Compares the long cost against the player's trophy count. An equal count passes, so 10
	/// trophies can buy package 2.
	/// </summary>
	bool CheckTrophy(long cost){
		if(PlayerDataBase.instance.trophyCount >= cost){
			return true;
		}else{
			return false;
		}
	}
	
	void ExchangeTireCompleteServer()
	{		
		Loading.ReleaseObject();
		
		HTTP_ExchangeTire exchangeTire = (HTTP_ExchangeTire)HTTP_Recv.instance.GetRecvData("HTTP_ExchangeTire");				
		
		// The remaining tire count is narrowed to int before it is stored.
		PlayerDataBase.instance.tireCount = (int)exchangeTire.remainTireCnt;
		PlayerDataBase.instance.trophyCount = exchangeTire.remainTrophyCnt;
		
		if( Glocalization.instance.spec.isDebugLog ) {			
			Debug.Log("ExchangeTireCompleteServer" + currentShopTire.sender);
		}
		
		PopUp.Create(PopUp.eStyle.Done,null, string.Empty, string.Empty, "BuyCompleteTire", getTire.ToString());
		// The log reads getTire and payTrophy before they are reset below.
		Generic_HTTP_Log.TireCharge("002", getTire, payTrophy,PlayerDataBase.instance.trophyCount, PlayerDataBase.instance.tireCount);
			
		getTire = 0;
		payTrophy = 0;
		exchangeNo = 0;
		ReleaseObject();		
	}
	
	void ExchangeTireFailServer()
	{		
		Loading.ReleaseObject();		
		exchangeNo = 0;
		payTrophy = 0;
		getTire = 0;
	}
}
