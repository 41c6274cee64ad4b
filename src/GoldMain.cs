/*
 * Runs a shop popup that trades trophies for gold and keeps at most one instance in a static
 * field. Each OnBuyGold_N button stores a package in exchangeNo, payTrophy and getGold. It then
 * opens a yes/no popup that points at OnBuyOk, or at OnBuyTrophy when the player has too few
 * trophies. OnBuyOk starts a coroutine that sends the exchange code to the server. On success the
 * returned gold and trophy totals are copied into PlayerDataBase, the purchase is shown and
 * logged, the package is cleared and the shop closes; on failure the error code is shown and only
 * the package is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldMain : MonoBehaviour {

	/// <summary>
	/// Set by either Create overload and cleared by ReleaseObject; getThis returns it, so it is
	/// null when no shop is open.
	/// </summary>
	private static GoldMain	currentGoldShop = null;

	public static GoldMain getThis
	{
		get {return currentGoldShop;}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public static GoldMain Create() {			 
		
		// Destroys the shop that is already open, so a second Create replaces it rather than
		// stacking.
		ReleaseObject();
		
		GameObject obj = (GameObject) GameObject.Instantiate( Resources.Load("UI/Prefabs/ShopGoldMain") );
		
		GameObject gobjPopUp = GameObject.FindGameObjectWithTag("Popup");
		
		// Without a "Popup" tagged object the shop keeps the transform it was instantiated with,
		// and the layout below is skipped.
		if( gobjPopUp != null ) {
	        obj.transform.parent = gobjPopUp.transform;	        
	        obj.transform.localPosition =  new Vector3(0f,0f,-110f);
	        obj.transform.localRotation = Quaternion.identity;
	        obj.transform.localScale = Vector3.one;
	        
		}		
		
		GoldMain pop = obj.GetComponent<GoldMain>();	
        currentGoldShop = pop; // static 에 등록하고        
		
		return pop;
	}

	/// <summary>
	/// Same as the parameterless Create, except the local position under the popup root is the
	/// given vector instead of (0, 0, -110).
	/// </summary>
	public static GoldMain Create( Vector3 vPosition)
	{			
		
		ReleaseObject();
		
		GameObject obj = (GameObject) GameObject.Instantiate( Resources.Load("UI/Prefabs/ShopGoldMain") );
		
		GameObject gobjPopUp = GameObject.FindGameObjectWithTag("Popup");
		
		if( gobjPopUp != null ) {

	        
	        obj.transform.parent = gobjPopUp.transform;	        
	        obj.transform.localPosition =  vPosition;
	        obj.transform.localRotation = Quaternion.identity;
	        obj.transform.localScale = Vector3.one;
	        
		}			
		
		GoldMain pop = obj.GetComponent<GoldMain>();	
        currentGoldShop = pop; // static 에 등록하고        
		
		return pop;
	}
	

	
	public static void ReleaseObject()
	{
		if( currentGoldShop == null )
			return;
	
		DestroyImmediate( currentGoldShop.gameObject );
		currentGoldShop = null;
	}		
	
	void OnExitButton() {
		ReleaseObject();
	}	
	
	
	private int exchangeNo;
	private int getGold;
	private int payTrophy;
	
	/// <summary>
	/// True when the player holds at least cost trophies; for package 1, a count of 4 against a
	/// cost of 5 gives false.
	/// </summary>
	private bool CheckTrophy(long cost){
		if(PlayerDataBase.instance.trophyCount >= cost){
			return true;
		}else{
			return false;
		}
	}
	
	#region 교환 GOLD
	/// <summary>
	/// Package 1 trades 5 trophies for 2500 gold under server code 3. OnBuyOk and the completion
	/// handler later read the fields set here, so one of these handlers must run before OnBuyOk.
	/// </summary>
	void OnBuyGold_1() {
		
		exchangeNo = 3;
		payTrophy = 5;
		getGold = 2500;
		Vector3 popPosition = new Vector3(0f,0f,-450f);		
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk",string.Empty, "BuyGoldExp", getGold, payTrophy);
		}
		
	}
	
	void OnBuyGold_2() {
		exchangeNo = 4;
		payTrophy = 10;
		getGold = 6000;
		Vector3 popPosition = new Vector3(0f,0f,-450f);		
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			// These literals match the getGold and payTrophy values just stored.
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk",string.Empty, "BuyGoldExp", 6000, 10);
		}
	}
	
	void OnBuyGold_3() {
		exchangeNo = 9;
		payTrophy = 20;
		getGold = 14000;
		Vector3 popPosition = new Vector3(0f,0f,-450f);		
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk",string.Empty, "BuyGoldExp", 14000, 20);
		}
	}

	void OnBuyGold_4() {
		exchangeNo = 10;
		payTrophy = 30;
		getGold = 24000;
		Vector3 popPosition = new Vector3(0f,0f,-450f);		
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk",string.Empty, "BuyGoldExp", 24000, 30);
		}
	}
	
	void OnBuyGold_5() {
		exchangeNo = 11;
		payTrophy = 50;
		getGold = 45000;
		Vector3 popPosition = new Vector3(0f,0f,-450f);		
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk",string.Empty, "BuyGoldExp", 45000, 50);
		}		
	}
	
	void OnBuyGold_6() {
		exchangeNo = 12;
		payTrophy = 100;
		getGold = 100000;
		Vector3 popPosition = new Vector3(0f,0f,-450f);		
		if(false == CheckTrophy(payTrophy)){
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyTrophy",string.Empty, "ShortTrophy");
		}else{
			PopUp.Create(popPosition, PopUp.eStyle.YesNo, gameObject, "OnBuyOk",string.Empty, "BuyGoldExp", 100000, 100);
		}
	}
	
	void OnBuyOk() {
		
		StartCoroutine( RequestExchangeGold (exchangeNo) );
	}
	#endregion
	
	IEnumerator RequestExchangeGold(int ExchangeItemCode)
	{
		Loading.Create("RequestExchangeGold");
	
		ODExChangeGoldCommand command = OANetCommand.MakeInstance<ODExChangeGoldCommand>();
		command.Init(ExchangeItemCode);

		// Waits until the dispatcher finishes the command; its result is read before
		// DestroyInstance releases it.
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult result = command.responseResult;

		command.DestroyInstance();

		Loading.ReleaseObject();

		if( result.isSuccess ) {	
			ExchangeGoldCompleteServer();
		}
		else {
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
			ExchangeGoldFailServer();
			
		}
	}

	void OnBuyTrophy() {
		// The position is read before ReleaseObject destroys this object, so the trophy shop opens
		// in the same place.
		Vector3 thisPos = transform.localPosition;
		ShopTrophy.Create(HTTP.instance.accountSeq);
		ShopTrophy.getThis.transform.localPosition = thisPos;
		ReleaseObject();
	}
	
	void ExchangeGoldCompleteServer()
	{		
		if( Glocalization.instance.spec.isDebugLog ) {			
			Debug.Log("GoldMain::ExchangeGoldCompleteServer");
		}		
		Loading.ReleaseObject();		
		
		HTTP_ExchangeGold exchangeGold = (HTTP_ExchangeGold)HTTP_Recv.instance.GetRecvData("HTTP_ExchangeGold");
				
		// The server's remaining totals replace the local counts; the cost is not subtracted here.
		PlayerDataBase.instance.goldAmount = exchangeGold.remainGoldAmt;
		PlayerDataBase.instance.trophyCount = exchangeGold.remainTrophyCnt;
		
		PopUp.Create(PopUp.eStyle.Done,null, string.Empty, string.Empty, "BuyCompleteGold", getGold.ToString());

		// The log takes getGold and payTrophy before they are zeroed below.
		Generic_HTTP_Log.GoldExchange(getGold , payTrophy, PlayerDataBase.instance.trophyCount, PlayerDataBase.instance.goldAmount);
		
		exchangeNo = 0;
		payTrophy = 0;
		getGold = 0;

		ReleaseObject();
		
	}
	
	void ExchangeGoldFailServer()
	{
		Loading.ReleaseObject();
		
		exchangeNo = 0;
		payTrophy = 0;
		getGold = 0;
	}
}																
