/*
 * Finishes lobby and service requests as Unity coroutines. Each one waits for a WWW download and
 * turns the body into a JSONObject, decrypting it with Aes first except in the two check
 * coroutines, then fills a new response object through its Parse method. A response that parses
 * with success set is stored in recvData and announced to the sender GameObject with a complete
 * message. One that fails to parse gets a fail message, and a transport error or thrown exception
 * gets a network-error message. The caller starts the coroutine with the WWW it created, and the
 * sender needs the matching message methods to see the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public partial class Generic_HTTP_Recv : MonoBehaviour
{
	/// <summary>
	/// Yields until the download ends, then takes one of four paths: WWW error, exception while
	/// decoding, Parse returning false, or Parse returning true. When Parse returns true but
	/// success is false, no message is sent and recvData is left as it was, so the sender hears
	/// nothing for that case.
	/// </summary>
	public IEnumerator WaitForBuyCharacter(WWW www, GameObject sender)
	{
		yield return www;
		
		// A null error only means the transfer completed; failures reported inside the body are
		// caught later by Parse.
		if ( www.error == null )
		{
			try
			{
				// A new Aes is built for each reply from the key and IV held by the HTTP
				// singleton, so the body must have been encrypted with that same pair. If Decrypt
				// or the JSONObject constructor throws, control jumps to the catch below.
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_BuyCharacter data = new HTTP_BuyCharacter();
				
				// A false result leaves errorCode set for the fail message below. A true result
				// still needs success before anything is stored or announced.
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// The result is stored before SendMessage, which Unity runs synchronously,
						// so the BuyDriverCompleteServer handler can already read it under the
						// data.ToString() key. A later reply with the same key writes over this
						// entry.
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						// DontRequireReceiver lets the call pass without error if no component on
						// sender has a method of this name.
						sender.SendMessage("BuyDriverCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					// Only the log line depends on the isDebugLog flag; the fail message below is
					// sent either way.
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// errorCode travels as the message argument, so the handler can take it as its
					// single parameter.
					sender.SendMessage("BuyDriverFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				// Any exception from decryption, JSON building, Parse or PrintData is reported the
				// same way as a dropped connection, so the sender cannot tell a bad payload from a
				// transport failure.
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			// Transport errors use the same NetworkError message as the catch path, so both kinds
			// of failure reach one handler.
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Same flow as WaitForBuyCharacter, using HTTP_BuyCar and the BuyCarCompleteServer and
	/// BuyCarFailServer messages.
	/// </summary>
	public IEnumerator WaitForBuyCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_BuyCar data = new HTTP_BuyCar();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// The entry is written before the complete message so the
						// BuyCarCompleteServer handler can read it at once.
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("BuyCarCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("BuyCarFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Handles the HTTP_GotYa reply. Unlike the buy coroutines, it also calls Loading.ReleaseObject
	/// as soon as the download succeeds.
	/// </summary>
	public IEnumerator WairForGotYa_EventCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				// Runs before decryption, so it happens even if decoding or Parse then throws. On
				// a WWW error this line is skipped, so that path does not call it here.
				Loading.ReleaseObject();
				
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_GotYa data = new HTTP_GotYa();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("BuyCarGotyaCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// errorCode is passed along so the BuyCarGotyaFailServer handler can react to
					// the specific failure.
					sender.SendMessage("BuyCarGotyaFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Same decrypt, parse and notify flow, with HTTP_SendGiftTire and the SendGiftCompleteServer
	/// and SendGiftFailServer messages.
	/// </summary>
	public IEnumerator WaitForSendGiftTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_SendGiftTire data = new HTTP_SendGiftTire();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// The reply is kept in recvData under its ToString() text before
						// SendGiftCompleteServer is sent.
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("SendGiftCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("SendGiftFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Uses HTTP_GetGiftList. On success the parsed list is in recvData before
	/// GiftListCompleteServer reaches the sender.
	/// </summary>
	public IEnumerator WaitForGiftList(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_GetGiftList data = new HTTP_GetGiftList();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// Storing first matters here because the complete message carries no
						// argument, so the handler can only get the list through recvData.
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("GiftListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("GiftListFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Same flow as the other gift coroutines, using HTTP_RecvAllGiftTire and the
	/// RecvAllGiftCompleteServer and RecvAllGiftFailServer messages.
	/// </summary>
	public IEnumerator WaitForRecvAllGiftTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_RecvAllGiftTire data = new HTTP_RecvAllGiftTire();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("RecvAllGiftCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("RecvAllGiftFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Parses into HTTP_RecvGiftTire and reports with RecvGiftCompleteServer, or RecvGiftFailServer
	/// with the error code.
	/// </summary>
	public IEnumerator WaitForRecvGift(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_RecvGiftTire data = new HTTP_RecvGiftTire();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("RecvGiftCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("RecvGiftFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Uses HTTP_InviteList. The success and exception paths match the other coroutines; only the
	/// fail message name differs in form.
	/// </summary>
	public IEnumerator WaitForInviteList(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );

				JSONObject recv = new JSONObject( crypto );
				
				HTTP_InviteList data = new HTTP_InviteList();

				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("InviteListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// The sender's handler must be named exactly InviteListFailerver for this
					// message to reach it.
					sender.SendMessage("InviteListFailerver", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Handles the HTTP_Invite reply. Its network-failure message differs from the rest of the
	/// coroutines.
	/// </summary>
	public IEnumerator WaitForInvite(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_Invite data = new HTTP_Invite();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("InviteRecvCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("InviteRecvFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				// Both exceptions and WWW errors here send InviteRecvNetError instead of
				// NetworkError, so a sender without that method sees neither failure.
				sender.SendMessage("InviteRecvNetError", SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("InviteRecvNetError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Uses HTTP_AbleGiftSetting, then sends GiftAbleCompleteServer on success or
	/// GiftAbleFailServer with errorCode when Parse fails.
	/// </summary>
	public IEnumerator WaitForAbleGiftSetting(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_AbleGiftSetting data = new HTTP_AbleGiftSetting();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("GiftAbleCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("GiftAbleFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Uses HTTP_AblePrivacyAgree. Its fail message carries no error code.
	/// </summary>
	public IEnumerator WaitForPrivacyAgreeSetting(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_AblePrivacyAgree data = new HTTP_AblePrivacyAgree();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("PrivacyAgreeCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// No errorCode argument is sent, so the PrivacyAgreeFailServer handler learns
					// only that Parse returned false; the code is visible only in the debug log
					// above.
					sender.SendMessage("PrivacyAgreeFailServer", SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Uses HTTP_BoastAble with the BoastAbleCompleteServer and BoastAbleFailServer messages. Like
	/// the privacy coroutine, it sends no error code on failure.
	/// </summary>
	public IEnumerator WatitForBoastAble(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_BoastAble data = new HTTP_BoastAble();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						sender.SendMessage("BoastAbleCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// As in WaitForPrivacyAgreeSetting, the failure reason is not passed to the
					// handler.
					sender.SendMessage("BoastAbleFailServer",  SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Checks service state from a plain JSON reply: there is no Aes step, and the result is not
	/// stored in recvData.
	/// </summary>
	public IEnumerator WaitForCheckService(WWW www, GameObject sender)
	{
		yield return www;

		if ( www.error == null )
		{
			try
			{
				JSONObject recv = new JSONObject( www.text );
				// With debug logging on, the whole parsed JSON is logged before Parse runs.
				if ( Glocalization.instance.spec.isDebugLog == true )
					Debug.Log( "CheckService : "  + recv );
				
				HTTP_CheckService data = new HTTP_CheckService();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// Nothing goes into recvData, so the CompleteCheckService handler gets no
						// parsed data through this coroutine beyond the message itself.
						data.PrintData();
						
						// The success log comes after the message, so it appears only after the
						// handler has returned.
						sender.SendMessage("CompleteCheckService", SendMessageOptions.DontRequireReceiver);
						if ( Glocalization.instance.spec.isDebugLog == true )
							Debug.Log( data.ToString() + "Success!" );
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("FailCheckService", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e) 
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Parses the notice reply as plain JSON, like WaitForCheckService, but does keep the result in
	/// recvData.
	/// </summary>
	public IEnumerator WaitForCheckNotice(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{	
			try
			{
				JSONObject recv = new JSONObject(www.text);
				
				HTTP_CheckNotice data = new HTTP_CheckNotice();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// Stored so the CompleteNoticeService handler can read it; PrintData is
						// not called on this path.
						recvData[ data.ToString() ] = data;
						sender.SendMessage("CompleteNoticeService", SendMessageOptions.DontRequireReceiver);
						if ( Glocalization.instance.spec.isDebugLog == true )
							Debug.Log( data.ToString() + "Success!" );
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// FailNotice receives errorCode as its argument.
					sender.SendMessage("FailNotice", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e)
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Same encrypted flow, using HTTP_ExchangeGold and the ExchangeGoldCompleteServer and
	/// ExchangeGoldFailServer messages.
	/// </summary>
	public IEnumerator WaitForExchangeGold(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{				
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_ExchangeGold data = new HTTP_ExchangeGold();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// The exchange result is in recvData before the sender is told, so the
						// handler can read the updated values at once.
						recvData[ data.ToString() ] = data;
						data.PrintData();
						sender.SendMessage("ExchangeGoldCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("ExchangeGoldFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e)
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
	
	/// <summary>
	/// Encrypted reply parsed into HTTP_ExchangeTire. It adds a debug success log after the
	/// complete message.
	/// </summary>
	public IEnumerator WaitForExchangeTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{				
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_ExchangeTire data = new HTTP_ExchangeTire();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						sender.SendMessage("ExchangeTireCompleteServer", SendMessageOptions.DontRequireReceiver);
						// This log runs after ExchangeTireCompleteServer has been handled, so any
						// output the handler logs appears before it.
						if ( Glocalization.instance.spec.isDebugLog == true )
							Debug.Log( data.ToString() + "Success!" );
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("ExchangeTireFailServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e)
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Parses an encrypted HTTP_Event reply and reports CompleteReview, or FailReview with
	/// errorCode.
	/// </summary>
	public IEnumerator WaitForEventReview(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{				
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_Event data = new HTTP_Event();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						// Storing before CompleteReview lets that handler read the parsed result
						// under the data.ToString() key.
						recvData[ data.ToString() ] = data;
						data.PrintData();

						sender.SendMessage("CompleteReview", SendMessageOptions.DontRequireReceiver);
						if ( Glocalization.instance.spec.isDebugLog == true )
							Debug.Log( data.ToString() + "Success!" );
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("FailReview", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e)
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Fetches the HTTP_GrandPrixInfo reply and releases the loading object only when the request
	/// succeeds.
	/// </summary>
	public IEnumerator WaitForGrandPrixInfo(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_GrandPrixInfo data = new HTTP_GrandPrixInfo();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						// The complete handler runs fully before Loading.ReleaseObject below,
						// because SendMessage is synchronous.
						sender.SendMessage("CompleteGrandPrixInfoServer", SendMessageOptions.DontRequireReceiver);
						// Only this path calls it. A Parse failure, success false, WWW error or
						// exception leaves Loading unreleased by this coroutine.
						Loading.ReleaseObject();
						if ( Glocalization.instance.spec.isDebugLog == true )
							Debug.Log( data.ToString() + "Success!" );
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					sender.SendMessage("FailGrandPrixInfoServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e)
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}

	/// <summary>
	/// Same encrypted flow for HTTP_GrandPrixRegist; on success the result is in recvData before
	/// the sender is notified.
	/// </summary>
	public IEnumerator WaitForGrandPrixRegist(WWW www, GameObject sender)
	{
		yield return www;
		
		if ( www.error == null )
		{
			try
			{				
				Aes encodeData = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
				var crypto = encodeData.Decrypt( www.text );
				
				JSONObject recv = new JSONObject( crypto );
				
				HTTP_GrandPrixRegist data = new HTTP_GrandPrixRegist();
				
				if ( data.Parse( recv ) )
				{
					if ( data.success )
					{
						recvData[ data.ToString() ] = data;
						data.PrintData();
						
						// The handler names must match exactly: CompleteGranPrixRegistServer on
						// success and FailGrandPrixRegistServer when Parse fails.
						sender.SendMessage("CompleteGranPrixRegistServer", SendMessageOptions.DontRequireReceiver);
						if ( Glocalization.instance.spec.isDebugLog == true )
							Debug.Log( data.ToString() + "Success!" );
					}
				}
				else
				{
					if ( Glocalization.instance.spec.isDebugLog == true )
						Debug.Log( data.ToString() + "_Fail! Error_Code : " + data.errorCode);
					
					// errorCode is passed so the handler can tell why registration was refused.
					sender.SendMessage("FailGrandPrixRegistServer", data.errorCode, SendMessageOptions.DontRequireReceiver);
					
				}
			}
			catch ( Exception e)
			{
				Debug.LogError( e );
				sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
				
				
			}
		}
		else 
		{
			Debug.LogError( "WWW Error: " + www.error );
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
			
		}
	}
}
