/*
 * Coroutine handlers that finish purchase, gift, invite, privacy and boast requests. Each one
 * waits for its WWW download, decrypts the body with the key and vector held by the HTTP
 * singleton, builds a JSONObject and passes it to a request-specific response object's Parse. Most
 * handlers store a successful result in the shared recvData dictionary, print it, and notify the
 * requesting GameObject through SendMessage with a method name tied to that request. Most also
 * send a fail message on a Parse failure, while a transport error or any exception in the decode
 * path sends a network-error message. The caller must start each method as a coroutine, and the
 * sender must define receiver methods whose names match these strings exactly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public partial class Generic_HTTP_Recv : MonoBehaviour
{
	// Character 구입서버 응답
#region RecvBuyCharacter( GameObject sender, WWW www )
	public IEnumerator RecvBuyCharacter( GameObject sender, WWW www )
	{
        Aes aes = null;
        yield return www;

        // A null error only means the transport succeeded; whether the purchase itself went
        // through is decided after decryption, by Parse and success.
        if( www.error == null )
        {
            // Decryption, JSON construction and Parse all run inside this try, so any exception
            // they throw is logged and turned into a NetworkError message instead of escaping the
            // coroutine.
            try
            {
                // Key and vector are read from HTTP.instance at the moment the response arrives,
                // so that singleton must exist and hold the values that match the server's
                // encryption.
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                HTTP_BuyCharacter recv  = new HTTP_BuyCharacter();

                // Only a true return from Parse can lead to storing the result; a false return
                // goes to the fail branch, where recv.errorCode holds whatever Parse set.
                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        // recvData is shared by every handler of this partial class; keying by
                        // recv.ToString() means a later response that yields the same key replaces
                        // the earlier entry.
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // The message carries no argument, so a receiver that needs the response
                        // data has to look it up in recvData; DontRequireReceiver keeps the call
                        // from raising an error if sender has no such method.
                        sender.SendMessage( "BuyDriverCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    // Only this detail log depends on the debug flag; the fail message below is
                    // sent whether or not the flag is set.
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 구매실패
                    sender.SendMessage( "BuyDriverFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                // The exception is logged at error level regardless of the debug flag, then
                // reported with the same NetworkError used for transport errors, so the receiver
                // cannot tell the two apart.
                Debug.LogError( exception );

                sender.SendMessage( "NetworkError", SendMessageOptions.DontRequireReceiver );
            }
        }
        else
        {
            // Logs Unity's transport error text; the body is never decrypted on this path.
            Debug.LogError( "WWW Error: " + www.error );

            sender.SendMessage( "NetworkError", SendMessageOptions.DontRequireReceiver );
        }
	}
#endregion

    // Car 구입서버 응답
#region RecvBuyCar( GameObject sender, WWW www )
    public IEnumerator RecvBuyCar( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // Same decode pipeline as RecvBuyCharacter; only the response type and the success
                // and fail message names differ.
                HTTP_BuyCar recv  = new HTTP_BuyCar();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // Sent after the store and print, and SendMessage calls the receiver
                        // synchronously, so a handler that reads recvData here already sees this
                        // response.
                        sender.SendMessage( "BuyCarCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    // The errorCode passed to BuyCarFailServer just below is the value Parse left
                    // in recv, so it is only as complete as Parse made it before returning false.
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 구매실패
                    sender.SendMessage( "BuyCarFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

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

    // GOTYA 구입서버 응답
#region RecvBuyCarGotya( GameObject sender, WWW www )
    public IEnumerator RecvBuyCarGotya( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                // Runs before decryption, so it happens whenever the transport succeeded, whether
                // parsing then succeeds, fails or throws; the transport-error branch below does
                // not call it.
                Loading.ReleaseObject();
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_GotYa is the response type here, so the recvData key for this handler comes
                // from that object's ToString.
                HTTP_GotYa recv  = new HTTP_GotYa();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // BuyCarGotyaCompleteServer fires only when Parse returned true and
                        // success is set, with the result already in recvData.
                        sender.SendMessage( "BuyCarGotyaCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 구매실패
                    sender.SendMessage( "BuyCarGotyaFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

                // Because Loading.ReleaseObject ran at the top of the try, it has already been
                // called by the time an exception reaches this point.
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

    // 타이어 보내기
#region RecvSendGiftTire( GameObject sender, WWW www )
    public IEnumerator RecvSendGiftTire( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_SendGiftTire parses the reply to a tire gift being sent; the decode steps
                // above it match every other handler.
                HTTP_SendGiftTire recv  = new HTTP_SendGiftTire();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // SendGiftCompleteServer receives no argument; any details of the gift are
                        // available only through the stored entry in recvData.
                        sender.SendMessage( "SendGiftCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    // Reached only when Parse returned false; the following SendGiftFailServer
                    // call passes recv.errorCode as its single argument.
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 타이어 보내기 실패
                    sender.SendMessage( "SendGiftFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

                // Any exception from decryption, JSONObject or HTTP_SendGiftTire.Parse ends here
                // and is reported as NetworkError.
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

    // 선물 리스트 서버 응답.
#region RecvGiftList( GameObject sender, WWW www )
    public IEnumerator RecvGiftList( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_GetGiftList holds the gift list; its parsed contents become reachable
                // through recvData once success is confirmed.
                HTTP_GetGiftList recv  = new HTTP_GetGiftList();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        // Storing before notifying matters: GiftListCompleteServer is dispatched
                        // next, and a receiver that reads the list from recvData needs it stored
                        // first.
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // A repeated list request with the same key overwrites the earlier stored
                        // list before this notification fires.
                        sender.SendMessage( "GiftListCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    // On a Parse failure, GiftListFailServer is sent with recv.errorCode after
                    // this optional log.
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 선물 리스트 실패
                    sender.SendMessage( "GiftListFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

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
    
    // 모든  타이어를 받기. 
#region RecvAllGiftTire( GameObject sender, WWW www )
    public IEnumerator RecvAllGiftTire( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_RecvAllGiftTire parses the reply for claiming all gifts at once, as opposed
                // to the single-gift HTTP_RecvGiftTire used further down.
                HTTP_RecvAllGiftTire recv  = new HTTP_RecvAllGiftTire();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // RecvAllGiftCompleteServer is a separate message name from the
                        // single-gift RecvGiftCompleteServer, so a sender can tell the two replies
                        // apart.
                        sender.SendMessage( "RecvAllGiftCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 모든타이어 받기실패
                    sender.SendMessage( "RecvAllGiftFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                // As in the other handlers, exception details go only to the log; the sender gets
                // the argument-less NetworkError.
                Debug.LogError( exception );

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

    // 타이어 받기
#region RecvRecvGiftTire( GameObject sender, WWW www )
    public IEnumerator RecvRecvGiftTire( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_RecvGiftTire parses the reply for claiming a single gift.
                HTTP_RecvGiftTire recv  = new HTTP_RecvGiftTire();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // The receiver gets no argument; the claimed result is stored in recvData
                        // under recv.ToString() just above.
                        sender.SendMessage( "RecvGiftCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 선물받기 실패
                    sender.SendMessage( "RecvGiftFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

                sender.SendMessage( "NetworkError", SendMessageOptions.DontRequireReceiver );
            }
        }
        else
        {
            // Transport failures skip decryption entirely and send the same NetworkError used by
            // the catch block.
            Debug.LogError( "WWW Error: " + www.error );

            sender.SendMessage( "NetworkError", SendMessageOptions.DontRequireReceiver );
        }
    }
#endregion

    // 초대 리스트 서버 응답.
#region RecvInviteList( GameObject sender, WWW www )
    public IEnumerator RecvInviteList( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_InviteList parses the invite list; like the gift list, it is stored in
                // recvData only when success is set.
                HTTP_InviteList recv  = new HTTP_InviteList();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // InviteListCompleteServer is sent after the list has been stored and
                        // printed.
                        sender.SendMessage( "InviteListCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    // The fail message sent after this log uses the string "InviteListFailerver";
                    // SendMessage matches by exact name, so the receiver's method must be spelled
                    // exactly that way to be called.
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 초대 리스트 실패
                    sender.SendMessage( "InviteListFailerver", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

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

    // 추천인 입력
#region RecvInvite( GameObject sender, WWW www )
    public IEnumerator RecvInvite( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_Invite parses the reply to entering a referrer, as the existing comment on
                // this region describes.
                HTTP_Invite recv  = new HTTP_Invite();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // On success the sender gets InviteRecvCompleteServer, with the response
                        // already stored in recvData.
                        sender.SendMessage( "InviteRecvCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 추천인 입력 실패
                    sender.SendMessage( "InviteRecvFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                // This handler reports exceptions with InviteRecvNetError rather than the shared
                // NetworkError, so its sender needs a method of that name to be told about decode
                // failures.
                Debug.LogError( exception );

                sender.SendMessage( "InviteRecvNetError", SendMessageOptions.DontRequireReceiver );
            }
        }
        else
        {
            Debug.LogError( "WWW Error: " + www.error );

            // The transport-error path uses the same InviteRecvNetError, so both error paths of
            // this handler reach one receiver method.
            sender.SendMessage( "InviteRecvNetError", SendMessageOptions.DontRequireReceiver );
        }
    }
#endregion

    // 선물 가능 설정 서버 응답.
#region RecvGiftAble( GameObject sender, WWW www )
    public IEnumerator RecvGiftAble( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_AbleGiftSetting parses the reply to changing whether gifts can be received;
                // the decode path is unchanged from the other handlers.
                HTTP_AbleGiftSetting recv  = new HTTP_AbleGiftSetting();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // GiftAbleCompleteServer is sent only after a true Parse and a set success
                        // flag.
                        sender.SendMessage( "GiftAbleCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 선물 설정 실패
                    sender.SendMessage( "GiftAbleFailServer", recv.errorCode, SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                // Any exception in decryption or parsing is reported as NetworkError, after the
                // full exception is written to the error log.
                Debug.LogError( exception );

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

    // 개인정보 보호 동의.
#region RecvPrivacyAgree( GameObject sender, WWW www )
    public IEnumerator RecvPrivacyAgree( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_AblePrivacyAgree parses the reply to the privacy agreement request.
                HTTP_AblePrivacyAgree recv  = new HTTP_AblePrivacyAgree();

                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                        recvData[ recv.ToString() ]            = recv;
                        recv.PrintData();

                        // PrivacyAgreeCompleteServer fires after the response is stored under
                        // recv.ToString() in recvData.
                        sender.SendMessage( "PrivacyAgreeCompleteServer", SendMessageOptions.DontRequireReceiver );
                    }
                }
                else
                {
                    // The PrivacyAgreeFailServer call after this log passes no errorCode, unlike
                    // the other fail messages here, so its receiver method takes no parameter and
                    // gets no failure code.
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }

                    // 개인정보 동의 실패
                    sender.SendMessage( "PrivacyAgreeFailServer", SendMessageOptions.DontRequireReceiver );
                }
                
            }
            catch( System.Exception exception )
            {
                Debug.LogError( exception );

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

    // 자랑하기 확인 서버 응답.
#region RecvBoastAble( GameObject sender, WWW www )
    public IEnumerator RecvBoastAble( GameObject sender, WWW www )
    {
        Aes aes = null;
        yield return www;

        if( www.error == null )
        {
            try
            {
                aes			    = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector );
                string data 	= aes.Decrypt( www.text );
                JSONObject json	= new JSONObject( data );

                // HTTP_BoastAble parses the reply that checks whether boasting is allowed.
                HTTP_BoastAble recv  = new HTTP_BoastAble();

                // Neither outcome of Parse sends a message to sender or writes to recvData in this
                // handler; only the debug log below reacts to a Parse failure.
                if( recv.Parse( json ) )
                {
                    if( recv.success )
                    {
                    }
                }
                else
                {
                    if( Glocalization.instance.spec.isDebugLog )
                    {
                        Debug.Log( recv.ToString() + "_Fail! Error_Code : " + recv.errorCode );
                    }
                }
                
            }
            catch( System.Exception exception )
            {
                // Exceptions still produce a NetworkError message, so for this handler the only
                // notifications sender can receive come from this catch and the transport-error
                // branch.
                Debug.LogError( exception );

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
}
