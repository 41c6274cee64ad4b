using UnityEngine;
using System.IO;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;

public partial class Generic_HTTP_Recv : MonoBehaviour
{
	/// <summary>
	/// Recvs the HTT p_ boast able.
	/// </summary>
	/// <returns>The HT t_ boast able.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvHTTP_BoastAble(UnityEngine.WWW www, GameObject sender)
	{
		yield return www;
		if (www.error == null)
		{
			try {
			Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
			string plainString = cipher.Decrypt(www.text);
			
			JSONObject jsonObj = new JSONObject(plainString);
			
			HTTP_BoastAble getBoastAble = new HTTP_BoastAble();
			if( getBoastAble.Parse(jsonObj) == true )
			{
				
				if( getBoastAble.success == true )
				{
					recvData[getBoastAble.ToString()] = getBoastAble;
					getBoastAble.PrintData();
					sender.SendMessage("BoastAbleCompleteServer" , SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				if( Glocalization.instance.spec.isDebugLog == true )
				{
					Debug.Log(getBoastAble.ToString() +"_Fail! Error_Code : " + getBoastAble.errorCode);
				}
				sender.SendMessage("BoastAbleFailServer" , SendMessageOptions.DontRequireReceiver);
			}
		}catch( System.Exception e ){
			Debug.LogError(e);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);			
		}			
		
		}else{
			Debug.LogError("WWW Error: "+ www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Recvs the CheckService http service.
	/// </summary>
	/// <returns>The CheckService http service.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvCheckServiceHttpService(UnityEngine.WWW www, GameObject sender)
	{
		yield return www;
		if (www.error == null)
		{
			try {
				JSONObject jsonObj = new JSONObject(www.text);
				
				if( Glocalization.instance.spec.isDebugLog == true )
				{
					Debug.Log("CheckService : " + jsonObj);
				}
				
				HTTP_CheckService getHost = new HTTP_CheckService();
				if( getHost.Parse(jsonObj) == true )
				{
				
					if( getHost.success == true )
					{
						getHost.PrintData();
						sender.SendMessage("CompleteCheckService" , SendMessageOptions.DontRequireReceiver);
						if( Glocalization.instance.spec.isDebugLog == true )
						{
							Debug.Log(getHost.ToString() + "Success!");
						}
					}
				}
				else
				{
						if( Glocalization.instance.spec.isDebugLog == true )
						{
							Debug.Log(getHost.ToString() +"_Fail! Error_Code : " + getHost.errorCode);
						}
						sender.SendMessage("FailCheckService", getHost.errorCode , SendMessageOptions.DontRequireReceiver);
				}
			}catch( System.Exception e ){
				Debug.LogError(e);
				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);			
			}			
			
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Recvs the CheckNotice http service.
	/// </summary>
	/// <returns>The CheckNotice http service.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvCheckNoticeHttpService(UnityEngine.WWW www, GameObject sender)
	{
		yield return www;
		if (www.error == null)
		{
			try {
				JSONObject jsonObj = new JSONObject(www.text);
				
				
				HTTP_CheckNotice getNotice = new HTTP_CheckNotice();
				if( getNotice.Parse(jsonObj) == true )
				{
				
					if( getNotice.success == true )
					{
						recvData[getNotice.ToString()] = getNotice;
						sender.SendMessage("CompleteNoticeService" , SendMessageOptions.DontRequireReceiver);
						if( Glocalization.instance.spec.isDebugLog == true )
						{
						    Debug.Log(getNotice.ToString() + "Success!");
						}
					}
				}
				else
				{
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getNotice.ToString() +"_Fail! Error_Code : " + getNotice.errorCode);
					}
					sender.SendMessage("FailNotice", getNotice.errorCode , SendMessageOptions.DontRequireReceiver);
				}
			}catch( System.Exception e ){
				Debug.LogError(e);
				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
			
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Recvs the exchange http_ exchange gold.
	/// </summary>
	/// <returns>The exchange http_ exchange gold.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvExchangeHTTP_ExchangeGold(UnityEngine.WWW www, GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
			try {
				Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string plainString = cipher.Decrypt(www.text);
				
				
				JSONObject jsonObj = new JSONObject(plainString);
				
				HTTP_ExchangeGold getExchangeGold = new HTTP_ExchangeGold();
				if( getExchangeGold.Parse(jsonObj) == true )
				{
					
					if( getExchangeGold.success == true )
					{
						recvData[getExchangeGold.ToString()] = getExchangeGold;
						getExchangeGold.PrintData();
						sender.SendMessage("ExchangeGoldCompleteServer" , SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeGold.ToString() +"_Fail! Error_Code : " + getExchangeGold.errorCode);
					}
					sender.SendMessage("ExchangeGoldFailServer", getExchangeGold.errorCode , SendMessageOptions.DontRequireReceiver);
				}
			}catch( System.Exception e ){
				Debug.LogError(e);
				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
			
			}else{
				Debug.LogError("WWW Error: "+ www.error);
				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
	}

	/// <summary>
	/// Recvs the exchange http_ exchange tire.
	/// </summary>
	/// <returns>The exchange http_ exchange tire.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvExchangeHTTP_ExchangeTire(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
		try {
			Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
			string plainString = cipher.Decrypt(www.text);
			
			
			JSONObject jsonObj = new JSONObject(plainString);
			
			HTTP_ExchangeTire getExchangeTire = new HTTP_ExchangeTire();
			if( getExchangeTire.Parse(jsonObj) == true )
			{
						
				if( getExchangeTire.success == true )
				{
					recvData[getExchangeTire.ToString()] = getExchangeTire;
					getExchangeTire.PrintData();
					sender.SendMessage("ExchangeTireCompleteServer" , SendMessageOptions.DontRequireReceiver);
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeTire.ToString() + "Success!");
					}
				}
			}
			else
			{
				if( Glocalization.instance.spec.isDebugLog == true )
				{
					Debug.Log(getExchangeTire.ToString() + "_Fail! Error_Code : " + getExchangeTire.errorCode);
				}
				sender.SendMessage("ExchangeTireFailServer" , getExchangeTire.errorCode , SendMessageOptions.DontRequireReceiver);
			}
		}catch( System.Exception e ){
			Debug.LogError(e);
			sender.SendMessage("NetworkError" , SendMessageOptions.DontRequireReceiver);
		}			
		
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			sender.SendMessage("NetworkError" , SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Recvs the HTT p_ event.
	/// </summary>
	/// <returns>The HT t_ event.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvHTTP_Event(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
			try {
				Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string plainString = cipher.Decrypt(www.text);
				
				
				JSONObject jsonObj = new JSONObject(plainString);
				
				HTTP_Event getEvent = new HTTP_Event();
				if( getEvent.Parse(jsonObj) == true )
				{
					
					if( getEvent.success == true )
					{
						recvData[getEvent.ToString()] = getEvent;
						getEvent.PrintData();
						sender.SendMessage("CompleteReview" , SendMessageOptions.DontRequireReceiver);
						if( Glocalization.instance.spec.isDebugLog == true )
						{
							Debug.Log(getEvent.ToString() + "Success!");
						}
					}
				}
				else
				{
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getEvent.ToString() + "_Fail! Error_Code : " + getEvent.errorCode);
					}
					sender.SendMessage("FailReview" , getEvent.errorCode , SendMessageOptions.DontRequireReceiver);
				}
			}catch( System.Exception e ){
				Debug.LogError(e);
				sender.SendMessage("NetworkError" , SendMessageOptions.DontRequireReceiver);
			}			
			
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			sender.SendMessage("NetworkError" , SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Recvs the HTT p_ get versus list.
	/// </summary>
	/// <returns>The HT t_ get versus list.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvHTTP_GetVersusList(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
		try {
			Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
			string plainString = cipher.Decrypt(www.text);
			
			
		#if UNITY_EDITOR
			Debug.LogWarning("RecvHTTP_GetVersusList :" + plainString);
		#endif		
			
			JSONObject jsonObj = new JSONObject(plainString);
			
			HTTP_GetVersusList getExchangeTire = new HTTP_GetVersusList();
			if( getExchangeTire.Parse(jsonObj) == true )
			{
						
				if( getExchangeTire.success == true )
				{
					recvData[getExchangeTire.ToString()] = getExchangeTire;
					getExchangeTire.PrintData();
					sender.SendMessage("CompleteVersusListServer" , SendMessageOptions.DontRequireReceiver);
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeTire.ToString() + "Success!");
					}
				}
			}
			else
			{
				if( Glocalization.instance.spec.isDebugLog == true )
				{
					Debug.Log(getExchangeTire.ToString() + "_Fail! Error_Code : " + getExchangeTire.errorCode);
				}

				if (getExchangeTire.errorCode == "SVC_9002")
				{
					Loading.ReleaseObject();
					PopUp popup = PopUp.Create (PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", getExchangeTire.errorCode);
					popup.SetLabelSize (24.0f, 24.0f);
				}
				else 
				{
					PopUp popup = PopUp.Create (PopUp.eStyle.Done, sender, "FailVersusListServer", string.Empty, "NetworkError", new object[] { getExchangeTire.errorCode.ToString() });
					popup.SetLabelSize (24.0f, 24.0f);
				}

			}
		}catch( System.Exception e ){
			Debug.LogError(e);
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
		}			
		
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
		}
	}

	/// <summary>
	/// Recvs the HTT p_ versus giveup.
	/// </summary>
	/// <returns>The HT t_ versus giveup.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvHTTP_VersusGiveup(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
		try {
			Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
			string plainString = cipher.Decrypt(www.text);
			
			
		#if UNITY_EDITOR
			Debug.LogWarning("RecvHTTP_VersusGiveUp :" + plainString);
		#endif		
			
			JSONObject jsonObj = new JSONObject(plainString);
			
			HTTP_VersusGiveUp getExchangeTire = new HTTP_VersusGiveUp();
			if( getExchangeTire.Parse(jsonObj) == true )
			{
						
				if( getExchangeTire.success == true )
				{
					recvData[getExchangeTire.ToString()] = getExchangeTire;
					getExchangeTire.PrintData();
					sender.SendMessage("CompleteVersusGiveUp" , SendMessageOptions.DontRequireReceiver);
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeTire.ToString() + "Success!");
					}
				}
			}
			else
			{
				if( Glocalization.instance.spec.isDebugLog == true )
				{
					Debug.Log(getExchangeTire.ToString() + "_Fail! Error_Code : " + getExchangeTire.errorCode);
				}

				if (getExchangeTire.errorCode == "SVC_9002")
				{
					Loading.ReleaseObject();
					PopUp popup = PopUp.Create (PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", getExchangeTire.errorCode);
					popup.SetLabelSize (24.0f, 24.0f);
				}
				else
				{
					PopUp popup = PopUp.Create (PopUp.eStyle.Done, sender, "FailVersusGiveUpServer", string.Empty, "NetworkError", new object[] { getExchangeTire.errorCode.ToString() });
					popup.SetLabelSize (24.0f, 24.0f);
				}
			}
		}catch( System.Exception e ){
			Debug.LogError(e);				
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
		}			
		
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
		}

	}

	/// <summary>
	/// Recvs the HTT p_ versus reward.
	/// </summary>
	/// <returns>The HT t_ versus reward.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	public IEnumerator WaitForVersusReward(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
			try {
				Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string plainString = cipher.Decrypt(www.text);
				
				
#if UNITY_EDITOR
				Debug.LogWarning("RecvHTTP_VersusReward :" + plainString);
#endif		
				
				JSONObject jsonObj = new JSONObject(plainString);
				
				HTTP_VersusReward getExchangeTire = new HTTP_VersusReward();
				if( getExchangeTire.Parse(jsonObj) == true )
				{
					
					if( getExchangeTire.success == true )
					{
						recvData[getExchangeTire.ToString()] = getExchangeTire;
						getExchangeTire.PrintData();
						if (sender != null)
						{
							sender.SendMessage("CompleteVersusRewardServer" , SendMessageOptions.DontRequireReceiver);
						}
						if( Glocalization.instance.spec.isDebugLog == true )
						{
							Debug.Log(getExchangeTire.ToString() + "Success!");
						}
					}
				}
				else
				{
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeTire.ToString() + "_Fail! Error_Code : " + getExchangeTire.errorCode);
					}

					if (getExchangeTire.errorCode == "SVC_9002")
					{
						Loading.ReleaseObject();
						PopUp popup = PopUp.Create (PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", getExchangeTire.errorCode);
						popup.SetLabelSize (24.0f, 24.0f);
					}
					else if (sender != null)
					{
						PopUp popup = PopUp.Create (PopUp.eStyle.Done, sender, "FailVersusRewardServer", string.Empty, "NetworkError", new object[] { getExchangeTire.errorCode.ToString() });
						popup.SetLabelSize (24.0f, 24.0f);
					}
				}
			}catch( System.Exception e ){
				Debug.LogError(e);
				PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
			}			
			
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
		}	
	}

	/// <summary>
	/// Recvs the HTT p_ versus able.
	/// </summary>
	/// <returns>The HT t_ versus able.</returns>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
	IEnumerator RecvHTTP_VersusAble(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)
		{
			try {
				Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
				string plainString = cipher.Decrypt(www.text);
				
				
#if UNITY_EDITOR
				Debug.LogWarning("RecvHTTP_VersusAble :" + plainString);
#endif		
				
				JSONObject jsonObj = new JSONObject(plainString);
				
				HTTP_VersusAble getExchangeTire = new HTTP_VersusAble();
				if( getExchangeTire.Parse(jsonObj) == true )
				{
					
					if( getExchangeTire.success == true )
					{
						recvData[getExchangeTire.ToString()] = getExchangeTire;
						getExchangeTire.PrintData();
						sender.SendMessage("CompleteVersusAbleServer" , SendMessageOptions.DontRequireReceiver);
						if( Glocalization.instance.spec.isDebugLog == true )
						{
							Debug.Log(getExchangeTire.ToString() + "Success!");
						}
					}
				}
				else
				{
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeTire.ToString() + "_Fail! Error_Code : " + getExchangeTire.errorCode);
					}

					if (getExchangeTire.errorCode == "SVC_9002")
					{
						Loading.ReleaseObject();
						PopUp popup = PopUp.Create (PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", getExchangeTire.errorCode);
						popup.SetLabelSize (24.0f, 24.0f);
					}
					else
					{
						PopUp popup = PopUp.Create (PopUp.eStyle.Done, sender, "FailVersusAbleServer", string.Empty, "NetworkError", new object[] { getExchangeTire.errorCode.ToString() });
						popup.SetLabelSize (24.0f, 24.0f);
					}

				}
			}catch( System.Exception e ){
				Debug.LogError(e);
				PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
			}			
			
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit", new object [] { });
		}	
	}

	/// <summary>
	/// Gets the grand prix info.
	/// </summary>
	/// <param name="www">Www.</param>
	/// <param name="sender">Sender.</param>
#if false // built from Generic_HTTP_Recv.GrandPrixAndRewards.cs, whose copy also releases Loading and sends the messages its receivers take
	IEnumerator GetGrandPrixInfo(UnityEngine.WWW www,GameObject sender)
	{
		
		yield return www;
		if (www.error == null)

		
		{
			Aes cipher = new Aes(HTTP.instance.cryptoKey,HTTP.instance.initialVector);
			string plainString = cipher.Decrypt(www.text);
			
			
			
			#if UNITY_EDITOR
			Debug.LogWarning("GetGrandPrixInfo:" + plainString);
			#endif		
			
			JSONObject jsonObj = new JSONObject(plainString);
			
			HTTP_GrandPrixInfo getExchangeTire = new HTTP_GrandPrixInfo();
			if( getExchangeTire.Parse(jsonObj) == true )
			{
				
				if( getExchangeTire.success == true )
				{
					recvData[getExchangeTire.ToString()] = getExchangeTire;
					getExchangeTire.PrintData();
					sender.SendMessage("CompleteGrandPrix" , SendMessageOptions.RequireReceiver);
					if( Glocalization.instance.spec.isDebugLog == true )
					{
						Debug.Log(getExchangeTire.ToString() + "Success!");
					}
				}
			}
			else
			{
				if( Glocalization.instance.spec.isDebugLog == true )
				{
					Debug.Log(getExchangeTire.ToString() + "_Fail! Error_Code : " + getExchangeTire.errorCode);
				}
				sender.SendMessage("FailGrandPrix" , getExchangeTire.errorCode , SendMessageOptions.RequireReceiver);
			}
		}else{
			Debug.LogError("WWW Error: "+ www.error);
			sender.SendMessage("NetworkError" , SendMessageOptions.RequireReceiver);
		}

		
	}
#endif
}
