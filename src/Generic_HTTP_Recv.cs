using UnityEngine;
using System.Collections;

public partial class Generic_HTTP_Recv : MonoBehaviour
{
	/// <summary>
	/// Holds the last reply of each kind, keyed by the reply object's ToString(). A newer reply of
	/// the same kind overwrites the older one, so readers always get the latest stored result.
	/// </summary>
	protected Hashtable recvData = new Hashtable();
		protected static Generic_HTTP_Recv ms_Inst = null;
		/// <summary>
		/// Builds the single shared receiver on a new GameObject. Every subclass shares the one
		/// static ms_Inst, so whichever type is created first is the instance for the whole run.
		/// </summary>
		protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP_Recv
		{	
			GameObject obj = new GameObject("_HTTP_Log_Object");
			// Keeps the receiver alive across scene loads, so stored replies and running
			// coroutines survive scene changes.
			GameObject.DontDestroyOnLoad(obj);
			ms_Inst = obj.AddComponent<InstanceT>();
			// Init runs after AddComponent returns, so Awake on the new component has already run
			// before Init does.
			ms_Inst.Init();	
			return ms_Inst as InstanceT;
		}
		
		/// <summary>
		/// Creates an HTTP_Recv on first access. If ms_Inst was created as a type that is not an
		/// HTTP_Recv, the "as" cast gives null rather than making a new instance.
		/// </summary>
		public static HTTP_Recv baseInstance
		{
			get
			{
				if(ms_Inst == null)
				{
					CreateInstance<HTTP_Recv>();
				}
				return ms_Inst as HTTP_Recv;
			}
		}
		
		protected virtual void Init()
		{
		}
	/// <summary>
	/// Returns null when nothing has been stored under the key, so callers must handle a null
	/// result.
	/// </summary>
	public object GetRecvData(string key)
	{
		if (recvData.ContainsKey (key))
		{
			return recvData [key];
		}
		return null;
	}
		
		//Data삭제 해주는 부분은 꼭 필요한 경우가 아니면 하지 않도록 합시다.
		//하나만 지울때는 꼭 Key를 입력해서 지우도록 합시다.
		//전체 지울때만 입력값 없이 합시다..
		public void RemoveRecvData()
		{
				if (recvData != null) {
						recvData.Clear ();		
				}
		}
	
		/// <summary>
		/// A key that is not present is ignored, so removing twice is harmless.
		/// </summary>
		public void RemoveRecvData(string key)
		{
				if (recvData.ContainsKey (key)) {
						recvData.Remove (key);		
				}
	
		}
	
	void Start () 
	{
	}
	
	/// <summary>
	/// Runs only while logged in. It waits for the logout query to finish dispatching before it
	/// logs the logout and clears the login flag, so the flag stays true while the request is still
	/// in flight.
	/// </summary>
	private IEnumerator Logout()
	{
		if (HTTP.instance.isLogin)
		{
			NetQuery.Logout query = new NetQuery.Logout();
			query.Build ();
			
			NetDispatcherResult result = new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync (query, result, true));	
			
			Generic_HTTP_Log.LogOut(PlayerDataBase.instance.goldAmount, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophyCount);
			HTTP.instance.isLogin = false;
		}
	}
	
	/// <summary>
	/// The Logout coroutine runs only up to its first yield before this method goes on to open the
	/// store page and quit.
	/// </summary>
	private void UpdateURL()
	{
    	StartCoroutine ( Logout() );	
		
		string url = string.Empty;
        url = Glocalization.instance.address.marketURLForAndroid;
   
        Application.OpenURL(url);
        OSPlatform.instance.QuitApplication();
	}
	
	private void QuitApplication()
	{
		OSPlatform.instance.QuitApplication();
	}	
	
	/// <summary>
	/// Each WaitFor method follows the same pattern. It yields until the request finishes, decrypts
	/// the body with the shared AES key and IV, parses the JSON into a typed reply, stores the
	/// reply on success, and then tells the sender by SendMessage. Every message uses
	/// DontRequireReceiver, so a sender with no matching handler raises no error.
	/// </summary>
#if false // these six handlers are built from Generic_HTTP_Recv.Garage.cs, which holds the same ones
	public IEnumerator WaitForUpdateUserInfo(WWW www, GameObject sender)
	{
		yield return www;
		if (www.error == null)
		{
			// Any exception from decryption, JSON parsing or reply parsing is caught here and
			// reported to the sender as NetworkError, the same as a transport error.
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string data = aes.Decrypt(www.text);
				JSONObject reader = new JSONObject(data);

				HTTP_UpdateUserInfo response = new HTTP_UpdateUserInfo();
				if (response.Parse(reader))
				{
					if (response.success == true)
					{
						// Stores the reply before notifying the sender, so the handler can already
						// read it through GetRecvData.
						recvData[response.ToString()] = response;
						response.PrintData();
						sender.SendMessage("UpdateUserInfoCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (response.ToString() + "_Fail! Error_Code : " + response.errorCode);
					
					sender.SendMessage("UpdateUserInfoFailServer", response.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception ex)
			{
				Debug.LogError(ex);
				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	///	Tire 변경 체크
	/// </summary>
	public IEnumerator WaitForCheckTire(WWW www, GameObject sender)
	{
		yield return www;

		if (www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string data = aes.Decrypt(www.text);
				JSONObject reader = new JSONObject(data);

				HTTP_CheckTire response = new HTTP_CheckTire();
				if (response.Parse(reader)) {
						if (response.success == true) {
								recvData[response.ToString ()] = response;
								response.PrintData ();
								sender.SendMessage ("CheckTireCompleteServer", SendMessageOptions.DontRequireReceiver);
						}
				} else if (response.errorCode == "SVC_9000" || response.errorCode == "SVC_9002") {	//서버 에러
						if (Glocalization.instance.spec.isDebugLog)
								Debug.Log ("CheckTire Fail! Error_Code : " + response.errorCode);
	
						sender.SendMessage ("CheckTireFailServer", response.errorCode, SendMessageOptions.DontRequireReceiver);
				} else {					//일에러 - 진행하도록 한다.
						recvData [response.ToString ()] = response;
						response.PrintData ();
						sender.SendMessage ("CheckTireCompleteServer", SendMessageOptions.DontRequireReceiver);
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError ("WWW Error: " + www.error);
			sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator WaitForGetCarList (WWW www,GameObject sender)
	{
			yield return www;
		if (www.error == null) {
			try {	
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
		
				HTTP_GetCarList response = new HTTP_GetCarList ();
				if (response.Parse (reader)) {
					if (response.success == true) {
						recvData [response.ToString ()] = response;
						response.PrintData ();
						sender.SendMessage ("CarListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (response.ToString () + "_Fail! Error_Code : " + response.errorCode);
					
					sender.SendMessage ("CarListFailServer", response.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
			Debug.LogError ("WWW Error: " + www.error);
			sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// 차량 세팅 변경
	/// </summary>
	public IEnumerator WaitForTuneCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if (www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string data = aes.Decrypt(www.text);
				JSONObject reader = new JSONObject(data);

				HTTP_TuneCar response = new HTTP_TuneCar();
				if (response.Parse(reader))
				{
					if (response.success == true)
					{
						// Unlike the other handlers, this one sends the completion message before
						// PrintData runs, so the handler runs before the debug print.
						recvData[response.ToString()] = response;
						sender.SendMessage("TuneCompleteServer", SendMessageOptions.DontRequireReceiver);
						response.PrintData();

					}
				}
				else
				{
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log(response.ToString() + "_Fail! Error_Code : " + response.errorCode);
					
					sender.SendMessage("TuneFailServer", response.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception ex)
			{
				Debug.LogError(ex);
				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else 
		{
			Debug.LogError("WWW Error: " + www.error);
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	//캐릭터(유저정보 변경)
	/// <summary>
	/// 캐릭터 리스트 요청
	/// </summary>
	public IEnumerator WaitForGetCharacterList(WWW www, GameObject sender)
	{
			yield return www;
			if (www.error == null) {
				try {
					Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
					string data = aes.Decrypt (www.text);
					JSONObject reader = new JSONObject (data);
			
					HTTP_GetCharacterList getCha = new HTTP_GetCharacterList ();
					if (getCha.Parse (reader)) {
							if (getCha.success == true) {
							recvData [getCha.ToString ()] = getCha;
							getCha.PrintData ();
							sender.SendMessage ("GetCharacterListCompleteServer", SendMessageOptions.DontRequireReceiver);
						}
					} else {
						if (Glocalization.instance.spec.isDebugLog == true)
							Debug.Log (getCha.ToString () + "_Fail! Error_Code : " + getCha.errorCode);
						
							sender.SendMessage ("GetCharacterListFailServer", getCha.errorCode, SendMessageOptions.DontRequireReceiver);
					}
				} catch (System.Exception ex) {
					Debug.LogError (ex);
					sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
				}
			} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
	}
	
	/// <summary>
	/// 캐릭터 선택
	/// </summary>
	public IEnumerator WaitForSelectCharacter(WWW www, GameObject sender)
	{
			yield return www;
		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
					
				HTTP_SelectCharacter selectCha = new HTTP_SelectCharacter ();
				if (selectCha.Parse (reader)) {
					if (selectCha.success == true) {
						recvData [selectCha.ToString ()] = selectCha;
						selectCha.PrintData ();
						sender.SendMessage ("SelectDriverCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (selectCha.ToString () + "_Fail! Error_Code : " + selectCha.errorCode);
						
					sender.SendMessage ("SelectDriverFailServer", selectCha.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
			Debug.LogError ("WWW Error: " + www.error);
			sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
#endif
	/// <summary>
	/// 수집품 거래 리스트
	/// </summary>
	public IEnumerator WaitForTradeTrophyList(WWW www, GameObject sender)
	{
			yield return www;
		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
				
				HTTP_TradeBuyValueList tradebuyvalue = new HTTP_TradeBuyValueList ();
				if (tradebuyvalue.Parse (reader)) {
					if (tradebuyvalue.success == true) {
						recvData [tradebuyvalue.ToString ()] = tradebuyvalue;	
						tradebuyvalue.PrintData ();		
						// This handler uses the Complete/Fail prefix order
						// (CompleteTradeTrophyList, FailTradeTrophyList), the reverse of most
						// other handlers.
						sender.SendMessage ("CompleteTradeTrophyList", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (tradebuyvalue.ToString () + "_Fail! Error_Code : " + tradebuyvalue.errorCode);
						
					sender.SendMessage ("FailTradeTrophyList", tradebuyvalue.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
			Debug.LogError ("WWW Error: " + www.error);
			sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//차량거래
	public IEnumerator WaitForTradeBuyCar(WWW www, GameObject sender)
	{
			yield return www;
		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
					

				
				HTTP_TradeBuy tradebuy = new HTTP_TradeBuy ();
				if (tradebuy.Parse (reader)) {
					if (tradebuy.success == true) {
						recvData [tradebuy.ToString ()] = tradebuy;
						tradebuy.PrintData ();
						sender.SendMessage ("TradeBuyCarCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (tradebuy.ToString () + "_Fail! Error_Code : " + tradebuy.errorCode);
					
					sender.SendMessage ("TradeBuyCarFailServer", tradebuy.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
			Debug.LogError ("WWW Error: " + www.error);
			sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//차량 잠금해제 
	public IEnumerator WaitForUnlockBuyCar(WWW www, GameObject sender)
	{
			yield return www;

		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
					
				HTTP_UnlockBuy unlockbuy = new HTTP_UnlockBuy ();
				if (unlockbuy.Parse (reader)) {
					if (unlockbuy.success == true) {
						recvData [unlockbuy.ToString ()] = unlockbuy;
						unlockbuy.PrintData ();
						sender.SendMessage ("UnlockBuyCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (unlockbuy.ToString () + "_Fail! Error_Code : " + unlockbuy.errorCode);
						
					sender.SendMessage ("UnlockBuyFailServer", unlockbuy.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
			Debug.LogError ("WWW Error: " + www.error);
			sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// 게임 종료 시
	/// </summary>
	public IEnumerator WaitForGameFinish(WWW www, GameObject sender)
	{
			// A transport error here is logged only when debug logging is on, but NetworkError is
			// still always sent.
			yield return www;
		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
					
				HTTP_GameFinish gameFinish = new HTTP_GameFinish ();
				if (gameFinish.Parse (reader)) {
					if (gameFinish.success == true) {
							recvData [gameFinish.ToString ()] = gameFinish;
							gameFinish.PrintData ();
							sender.SendMessage ("GameEndCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (gameFinish.ToString () + "_Fail! Error_Code : " + gameFinish.errorCode);
					
					sender.SendMessage ("GameEndFailServer", gameFinish.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
				if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log ("WWW Error(WaitForGameFinish): " + www.error);
				
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// 추가아이템 사용
	/// </summary>
	public IEnumerator WaitForUseItem(WWW www, GameObject sender)
	{
			yield return www;
		if (www.error == null) {
				try {
						Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
						string data = aes.Decrypt (www.text);
						JSONObject reader = new JSONObject (data);
			
						HTTP_UseItem useItem = new HTTP_UseItem ();
						if (useItem.Parse (reader)) {
								if (useItem.success == true) {
										recvData [useItem.ToString ()] = useItem;
										useItem.PrintData ();
										// The sender may be null for this call, so each message is
										// guarded. The other handlers call sender directly.
										if(sender != null)
											sender.SendMessage ("UseItemCompleteServer", SendMessageOptions.DontRequireReceiver);
								}
						} else {
								if (Glocalization.instance.spec.isDebugLog == true)
										Debug.Log (useItem.ToString () + "_Fail! Error_Code : " + useItem.errorCode);
							if(sender != null)
										sender.SendMessage ("UseItemFailServer", useItem.errorCode, SendMessageOptions.DontRequireReceiver);
						}
				} catch (System.Exception ex) {
					// Exceptions and transport errors here are only logged, and only in debug
					// builds. The sender gets no message in either case.
					if (Glocalization.instance.spec.isDebugLog == true)
							Debug.Log (ex);
				}
		} else {
			if (Glocalization.instance.spec.isDebugLog == true)
					Debug.Log ("WWW Error: " + www.error);
		}
	}
	
	//게임랭크:주간
	/// <summary>
	/// 주간랭킹 현재 유저정보 요청
	/// </summary>
	public IEnumerator WaitForGetRank(WWW www, GameObject sender)
	{
			yield return www;
		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
					
				HTTP_GetRank rank = new HTTP_GetRank ();
				if (rank.Parse (reader)) {
					if (rank.success == true) {
						recvData [rank.ToString ()] = rank;
						rank.PrintData ();
						// The receiver method must be named exactly "GetRankComplelte", because
						// SendMessage matches by string.
						sender.SendMessage ("GetRankComplelte", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (rank.ToString () + "_Fail! Error_Code : " + rank.errorCode);
					
					sender.SendMessage ("FailedGetRank", rank.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	//게임랭크:주간
	/// <summary>
	/// 주간랭킹 지난주 유저정보 요청
	/// </summary>
	public IEnumerator WaitForGetPrevRank(WWW www, GameObject sender)
	{	
			yield return www;
		if (www.error == null) {
			if (Glocalization.instance.spec.isDebugLog == true)
				Debug.Log ("LastWeek Debuging  : www.error not null");
			
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
				
						HTTP_PrevRank prevRank = new HTTP_PrevRank ();
				
						// A successful parse is stored and reported as complete without checking
						// the success flag.
						if (prevRank.Parse (reader)) {
							if (Glocalization.instance.spec.isDebugLog == true)
								Debug.Log ("LastWeek Debuging  : parse success");
						recvData [prevRank.ToString ()] = prevRank;
						prevRank.PrintData ();
						// The receiver method must be named exactly "PrevRankComplelteServer".
						sender.SendMessage ("PrevRankComplelteServer", SendMessageOptions.DontRequireReceiver);
				} else {
						if (Glocalization.instance.spec.isDebugLog == true)
							Debug.Log (prevRank.ToString () + "_Fail! Error_Code : " + prevRank.errorCode);
						
							sender.SendMessage ("PrevRankFailServer", prevRank.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
					Debug.LogError (ex);
						sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
				}
		} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//게임랭크:일간, 주간
	/// <summary>
	/// 일간/주간 랭킹 보상 받기 요청
	/// </summary>
	public IEnumerator WaitForGetPrevRankReward(WWW www, GameObject sender)
	{
			yield return www;
		if (www.error == null) {
			try {
				Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string data = aes.Decrypt (www.text);
				JSONObject reader = new JSONObject (data);
				
				HTTP_GetPrevRankReward rank = new HTTP_GetPrevRankReward ();
				// As with the previous rank reply, a parse that succeeds counts as complete
				// whatever its success flag says.
				if (rank.Parse (reader)) {
					recvData [rank.ToString ()] = rank;
					rank.PrintData ();
					// The receiver method must be named exactly "PrevRankRewardComplelteServer".
					sender.SendMessage ("PrevRankRewardComplelteServer", SendMessageOptions.DontRequireReceiver);
				} else {
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log (rank.ToString () + "_Fail! Error_Code : " + rank.errorCode);
					
					sender.SendMessage ("PrevRankRewardFailServer", rank.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//아이템(인앱결제)
	/// <summary>
	/// 아이템 구매 - 인앱결제 아이템
	/// </summary>
	public IEnumerator WaitForBuyUseItem(WWW www, GameObject sender)
	{
			yield return www;

		if (www.error == null) {
				try {
						Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
						string data = aes.Decrypt (www.text);
						JSONObject reader = new JSONObject (data);
			
						HTTP_BuyUseItem buyUseItem = new HTTP_BuyUseItem ();
						// Here the fail message is sent when the reply parses but reports success
						// as false. A reply that does not parse sends no message to the sender.
						if (buyUseItem.Parse (reader)) {
								if (buyUseItem.success == true) {
										recvData [buyUseItem.ToString ()] = buyUseItem;
										buyUseItem.PrintData ();
										sender.SendMessage ("BuyUseItemCompleteServer", SendMessageOptions.DontRequireReceiver);
								} else {
										if (Glocalization.instance.spec.isDebugLog == true)
												Debug.Log (buyUseItem.ToString () + "_Fail! Error_Code : " + buyUseItem.errorCode);
			
										sender.SendMessage ("BuyUseItemFailServer", buyUseItem.errorCode, SendMessageOptions.DontRequireReceiver);
								}
						}
				} catch (System.Exception ex) {
						Debug.LogError (ex);
						sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
				}
		} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
		/// <summary>
		/// 코인 값 추가아이템 구매
		/// </summary>
		public IEnumerator WaitForBuyItem (WWW www,GameObject sender)
		{
			yield return www;
			if (www.error == null) {
				try {
					Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
					string data = aes.Decrypt (www.text);
					JSONObject reader = new JSONObject (data);
						
					HTTP_BuyItem buyItem = new HTTP_BuyItem ();
					if (buyItem.Parse (reader)) {
						if (buyItem.success == true) {
							recvData [buyItem.ToString ()] = buyItem;
							buyItem.PrintData ();
							// The message names are spelled "Sever" here. Receivers must use
							// exactly these names, because SendMessage matches method names by
							// string.
							sender.SendMessage ("BuyItemCompleteSever", SendMessageOptions.DontRequireReceiver);
						}
					} else {
						if (Glocalization.instance.spec.isDebugLog == true)
							Debug.Log (buyItem.ToString () + "_Fail! Error_Code : " + buyItem.errorCode);
						sender.SendMessage ("BuyItemFailSever", buyItem.errorCode, SendMessageOptions.DontRequireReceiver);
					}
				} catch (System.Exception ex) {
					Debug.LogError (ex);
					sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
				}
			} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
	
	/// <summary>
	/// 재방문 이벤트 후 팝업창 받기.
	/// </summary>
	public IEnumerator WaitForReBuyToolBox(WWW www, GameObject sender)
	{
			yield return www;

		if (www.error == null) {
				try {
						Aes aes = new Aes (HTTP.instance.cryptoKey, HTTP.instance.initialVector);
						string data = aes.Decrypt (www.text);
						JSONObject reader = new JSONObject (data);
			
						HTTP_ReBuyToolBox reBuy = new HTTP_ReBuyToolBox ();
						if (reBuy.Parse (reader)) {
								if (reBuy.success == true) {
										recvData [reBuy.ToString ()] = reBuy;
										reBuy.PrintData ();
										sender.SendMessage ("ReBuyToolBoxCompleteServer", SendMessageOptions.DontRequireReceiver);
								}
						} else {
								if (Glocalization.instance.spec.isDebugLog == true)
										Debug.Log (reBuy.ToString () + "_Fail! Error_Code : " + reBuy.errorCode);
			
										sender.SendMessage ("ReBuyToolBoxFailServer", reBuy.errorCode, SendMessageOptions.DontRequireReceiver);
						}
				} catch (System.Exception ex) {
						Debug.LogError (ex);
						sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
				}
		} else {
				Debug.LogError ("WWW Error: " + www.error);
				sender.SendMessage ("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// 조건부 추가아이템 받기
	/// </summary>
	public IEnumerator WaitForGetItemList(WWW www, GameObject sender)
	{
		yield return www;

		if (www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string data = aes.Decrypt(www.text);
				JSONObject reader = new JSONObject(data);

				HTTP_GetItemList getItem = new HTTP_GetItemList();
				if (getItem.Parse(reader))
				{
					if (getItem.success == true)
					{
						recvData[getItem.ToString()] = getItem;	
						getItem.PrintData();

						sender.SendMessage("GetItemListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if (Glocalization.instance.spec.isDebugLog == true)
						Debug.Log(getItem.ToString() + "_Fail! Error_Code : " + getItem.errorCode);
					
					sender.SendMessage("GetItemListFailServer", getItem.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception ex)
			{
				Debug.LogError(ex);
				// Exceptions and transport errors send GetItemListNetError here instead of the
				// shared NetworkError, so a generic network error handler does not see them.
				sender.SendMessage("GetItemListNetError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			// Same dedicated message for a transport error.
			sender.SendMessage("GetItemListNetError", SendMessageOptions.DontRequireReceiver);
		}
	}
}
