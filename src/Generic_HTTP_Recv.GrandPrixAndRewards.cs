/*
 * Handles encrypted server replies for grand prix info and entry, package and event-car purchases,
 * event-car grants and dormancy rewards, each as a coroutine given a WWW request and the
 * GameObject to notify. Each handler waits for the request, decrypts the body with a new Aes built
 * from HTTP.instance's key and vector, wraps the text in a JSONObject and lets a fresh HTTP_*
 * packet Parse it. A parsed reply goes into the shared recvData table under its ToString() key
 * before sender is messaged. Transport errors and exceptions end in NetworkError, except in the
 * event-car grant, which opens popups on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Generic_HTTP_Recv : MonoBehaviour
{
	#region GrandPrix

	/**
	 * @brief       그랑프리 정보를 얻어온다
	 * @param[in]   www     서버로 보낸 요청
	 * @param[in]   sender  해당 패킷에 대한 정보를 받는 주체       
	 */ 
	private IEnumerator GetGrandPrixInfo(WWW www, GameObject sender)
	{
        yield return www;
        if (www.error == null) // Network is Good.
        {
            try
            {
                // The key and vector come from HTTP.instance, the same pair used by every handler
                // in this file. A failed decrypt or malformed JSON throws and lands in the catch
                // below, so the sender gets NetworkError rather than the Fail message.
                Aes aes				= new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string  strText		= aes.Decrypt(www.text);
                JSONObject jsonData = new JSONObject(strText);
                
                HTTP_GrandPrixInfo grandPrixInfo = new HTTP_GrandPrixInfo();
                // When Parse returns false, the else branch sends FailGrandPrixInfoServer with the
                // packet's errorCode. When it returns true, the success flag decides whether the
                // reply is stored and announced.
                if (grandPrixInfo.Parse(jsonData))
                {
                    if (grandPrixInfo.success) // 성공
                    {
                        // Stored before the SendMessage below because Unity's SendMessage runs the
                        // receiver at once. A CompleteGrandPrixInfoServer handler that looks in
                        // recvData therefore already finds this packet.
                        recvData[grandPrixInfo.ToString()] = grandPrixInfo;

                        grandPrixInfo.PrintData();
    
                        // DontRequireReceiver lets the call pass silently when nothing on sender
                        // has a method of this name. A receiver name that does not match exactly
                        // therefore produces no error.
                        sender.SendMessage("CompleteGrandPrixInfoServer", SendMessageOptions.DontRequireReceiver);
						// Among these handlers, only this success path and the event-car failure
						// path call Loading.ReleaseObject.
						Loading.ReleaseObject();
                        if(Glocalization.instance.spec.isDebugLog)
                            Debug.Log(grandPrixInfo.ToString() + "Success!");
                    }
                }
                else                         // 실패
                {
                    if (Glocalization.instance.spec.isDebugLog)
                        Debug.Log(grandPrixInfo.ToString() + "_Fail! Error_Code : " + grandPrixInfo.errorCode);

                    // The packet's errorCode travels as the message argument, so the receiver can
                    // tell server-side refusals apart.
                    sender.SendMessage("FailGrandPrixInfoServer", grandPrixInfo.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception ex)
            {
                // Reached for exceptions from decryption, JSON construction or Parse. The sender
                // gets the same NetworkError as for a transport failure, so receivers cannot tell
                // the two apart.
                Debug.LogError(ex);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
		}
		else                                 // Network Error.
		{
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

    /**
	 * @brief       그랑프리 진출 신청을 한다.
	 * @param[in]   www     서버로 보낸 요청
	 * @param[in]   sender  해당 패킷에 대한 정보를 받는 주체       
	 */ 
	private IEnumerator OnSentGrandPrixRegist(WWW www, GameObject sender)
	{
        yield return www;
        if (www.error == null) // Network is Good.
        {
            try
            {
                // Get Server Value
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string strText = aes.Decrypt(www.text);
                JSONObject jsonData = new JSONObject(strText);

                // Get My Value
                HTTP_GrandPrixRegist grandPrixRegist = new HTTP_GrandPrixRegist();
                // The flow matches GetGrandPrixInfo with an HTTP_GrandPrixRegist packet, except
                // that no loading object is released on success.
                if (grandPrixRegist.Parse(jsonData))
                {
                    if (grandPrixRegist.success) // 성공
                    {
                        recvData[grandPrixRegist.ToString()] = grandPrixRegist;

                        // Log Result
                        grandPrixRegist.PrintData();

                        // Play
                        sender.SendMessage("CompleteGranPrixRegistServer", SendMessageOptions.DontRequireReceiver);
                        if( Glocalization.instance.spec.isDebugLog )
                            Debug.Log(grandPrixRegist.ToString() + "Success!");
                    }
                }
                else                         // 실패
                {
                    if( Glocalization.instance.spec.isDebugLog )
                        Debug.Log(grandPrixRegist.ToString() + "_Fail! Error_Code : " + grandPrixRegist.errorCode);

                    // The receiver name must match a method on sender exactly, because
                    // DontRequireReceiver hides a mismatch.
                    sender.SendMessage("FailGrandPrixRegistServer", grandPrixRegist.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
		}
		else                                 // Network Error.
		{
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion

	#region BuyPackage

	/**
	 * @brief       패키지 상품을 구매를 한다.
	 * @param[in]   www     서버로 보낸 요청
	 * @param[in]   sender  해당 패킷에 대한 정보를 받는 주체       
	 */ 
	private IEnumerator OnSentBuyPackage(WWW www, GameObject sender)
	{
        yield return www;
        if (www.error == null) // Network is Good.
        {
            try
            {
                // Get Server Value
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string strText = aes.Decrypt(www.text);
                JSONObject jsonData = new JSONObject(strText);

                // Get My Value
                HTTP_BuyPackage buyPackage = new HTTP_BuyPackage();
                // The same decrypt, parse, store and notify path as the grand prix handlers,
                // reporting through CompleteBuyPackageServer or FailBuyPackageServer.
                if (buyPackage.Parse(jsonData))
                {
                    if (buyPackage.success) // 성공
                    {
                        // Stored before the notification for the same reason as the grand prix
                        // info reply: the receiver reads recvData during the SendMessage call.
                        recvData[buyPackage.ToString()] = buyPackage;

                        // Log Result
                        buyPackage.PrintData();

                        // Play
                        sender.SendMessage("CompleteBuyPackageServer", SendMessageOptions.DontRequireReceiver);
                        if( Glocalization.instance.spec.isDebugLog )
                            Debug.Log(buyPackage.ToString() + "Success!");
                    }
                }
                else                          // 실패
                {
                    if( Glocalization.instance.spec.isDebugLog )
                        Debug.Log(buyPackage.ToString() + "_Fail! Error_Code : " + buyPackage.errorCode);

                    sender.SendMessage("FailBuyPackageServer", buyPackage.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
		}
		else                                 // Network Error.
		{
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

    /**
	 * @brief       이벤트차량 구매를 한다.
	 * @param[in]   www     서버로 보낸 요청
	 * @param[in]   sender  해당 패킷에 대한 정보를 받는 주체       
	 */ 
	private IEnumerator OnSentBuyClass(WWW www, GameObject sender)
	{
        yield return www;
        if (www.error == null) // Network is Good.
        {
            try
            {
                // Get Server Value
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string strText = aes.Decrypt(www.text);
                JSONObject jsonData = new JSONObject(strText);

                // Get My Value
                HTTP_BuyClass info = new HTTP_BuyClass();
                // The same path again with an HTTP_BuyClass packet, reporting through
                // CompleteBuyClassServer or FailBuyClassServer.
                if (info.Parse(jsonData))
                {
                    if (info.success) // 성공
                    {
                        recvData[info.ToString()] = info;

                        // Log Result
                        info.PrintData();

                        // Play
                        sender.SendMessage("CompleteBuyClassServer", SendMessageOptions.DontRequireReceiver);
                        if( Glocalization.instance.spec.isDebugLog )
                            Debug.Log(info.ToString() + "Success!");
                    }
                }
                else                          // 실패
                {
                    if( Glocalization.instance.spec.isDebugLog )
                        Debug.Log(info.ToString() + "_Fail! Error_Code : " + info.errorCode);

                    sender.SendMessage("FailBuyClassServer", info.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
		}
		else                                 // Network Error.
		{
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

	#endregion

	#region EventCar
	/**
	 * @brief       이벤트차량 지급을 한다
	 * @param[in]   www     서버로 보낸 요청
	 * @param[in]   sender  해당 패킷에 대한 정보를 받는 주체
	 */
	private IEnumerator OnSentGiveEventCar(WWW www, GameObject sender)
	{
        yield return www;
        if (www.error == null) // Network is Good.
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string strText = aes.Decrypt(www.text);
                JSONObject jsonData = new JSONObject(strText);

                HTTP_GiveEventCar info = new HTTP_GiveEventCar();
                // Unlike the handlers above, only success reaches sender here; failures,
                // exceptions and transport errors raise popups bound to this.gameObject instead.
                if (info.Parse(jsonData))
                {
                    if (info.success) // 성공
                    {
                        recvData[info.ToString()] = info;

                        info.PrintData();
    
                        sender.SendMessage("CompleteGiveEventCarServer", SendMessageOptions.DontRequireReceiver);
                        if(Glocalization.instance.spec.isDebugLog)
                            Debug.Log(info.ToString() + "Success!");
                    }
                }
                else                          // 실패
                {
                    if(Glocalization.instance.spec.isDebugLog)
                        Debug.Log(info.ToString() + "_Fail! Error_Code : " + info.errorCode);

					// The loading object is released before a failure popup opens, while the
					// success path here leaves it alone.
					Loading.ReleaseObject();

                    // This one code gets its own YesNo popup naming UpdateURL and QuitApplication,
                    // and every other code falls to the OkCancel popup below.
                    if(info.errorCode == "SVC_9002")
                    {
                        PopUp message1 = PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "UpdateURL", "QuitApplication", info.errorCode);
                        message1.SetLabelSize(24f, 24f);
                    }
                    else
                    {
                        // The popup names RetryGiveEventCarServer and FailGiveEventCarServer, with
                        // this.gameObject rather than sender as the object passed to it.
                        PopUp message2 = PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "RetryGiveEventCarServer", "FailGiveEventCarServer", "NetworkError", info.errorCode);
                        message2.SetLabelSize(24f, 24f);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
                // In this handler an exception leads to a Done popup naming QuitApplication with
                // an empty second name, not to a message on sender.
                PopUp.Create(PopUp.eStyle.Done, this.gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
            }
		}
		else                                 // Network Error.
		{
            Debug.LogError("WWW Error: " + www.error);
            // Transport failures take the same Done popup as exceptions, so both paths end at
            // QuitApplication.
            PopUp.Create(PopUp.eStyle.Done, this.gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}
	#endregion

#region BackgroundWalk

	#region Dormancy Reward

	private IEnumerator OnSendDormancyReward( WWW www, GameObject sender )
	{
		yield return www;
		
		if( www.error == null )
		{
			try
			{
				Aes aes = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				string strText = aes.Decrypt( www.text );
				JSONObject jsonData = new JSONObject( strText );
				
				HTTP_DormancyReward info = new HTTP_DormancyReward();
				
				// No success flag is checked here. A true Parse stores the packet and sends
				// OnComplateServerDormancyReward, and a false Parse sends
				// OnFailServerDormancyReward with errorCode.
				if( info.Parse( jsonData ) )
				{
					recvData[ info.ToString() ] = info;
					
					info.PrintData();
					
					// The receiver name must match exactly as written, because DontRequireReceiver
					// hides a mismatch.
					sender.SendMessage( "OnComplateServerDormancyReward", SendMessageOptions.DontRequireReceiver );
				}
				else
				{
					if( Glocalization.instance.spec.isDebugLog )
						Debug.Log( info.ToString() + "_Fail! Error_Code : " + info.errorCode );
					
					sender.SendMessage( "OnFailServerDormancyReward", info.errorCode, SendMessageOptions.DontRequireReceiver );
				}
				
			}
			catch( System.Exception ex )
			{
				Debug.LogError( ex );
				
				// Decrypt, JSON or Parse exceptions fall back to NetworkError on sender, as in the
				// grand prix and purchase handlers.
				sender.SendMessage( "NetworkError", SendMessageOptions.DontRequireReceiver );
			}
		}
		else
		{
			Debug.LogError( "WWW Error: " + www.error );
			
			sender.SendMessage( "NetworkError", SendMessageOptions.DontRequireReceiver );
		}
	}

	#endregion

#endregion
}
