/*
 * Handles the encrypted HTTP replies for trading, unlocking, finishing a game, items, ranks and
 * characters, each in its own coroutine on this partial MonoBehaviour. Every coroutine follows the
 * same path: wait for the WWW request, decrypt the body with Aes using HTTP.instance's key and
 * initial vector, load it into a JSONObject, and let a reply class of the matching type Parse it.
 * A successful reply is stored in the shared recvData collection under the reply's ToString() key,
 * printed, and then reported to the sender GameObject through SendMessage with a method name
 * specific to that API. Failures take one of three routes, which differ from method to method: a
 * Fail message carrying errorCode, a NetworkError message, or nothing at all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// Scene 에서 HTTP 통신 수신, 파싱, 데이터 전달 역활이 가능한 컴포넌트.

public partial class Generic_HTTP_Recv : MonoBehaviour
{
    #region API_TradeBuy / public IEnumerator Co_TradeBuy(WWW www, GameObject sender)

    // TradeBuy 요청
    public IEnumerator Co_TradeBuy(WWW www, GameObject sender)
    {
        // The coroutine is suspended here until the WWW request finishes, so every line below sees
        // the complete response text and error state.
        yield return www;

        // A null error means only that the transfer worked; whether the server accepted the trade
        // is decided later by Parse and the success flag.
        if (www.error == null)
        {
            try
            {
                // A new Aes object is built for every reply from the key and IV held by
                // HTTP.instance; a wrong key, a corrupt body or malformed JSON throws here or in
                // the next two lines and ends in the catch block.
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_TradeBuy = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_TradeBuy); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_TradeBuy replyData = new HTTP_TradeBuy();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    // When Parse returns true but success is false, nothing is stored and no
                    // message reaches the sender, so no completion or failure handler runs for
                    // that reply.
                    if (replyData.success == true)
                    {
                        // The reply is stored before the message is sent because SendMessage
                        // invokes the receiver's method synchronously, so a handler can read
                        // recvData under this same key at once. A newer reply of the same type
                        // written under the same key takes the place of the older one.
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        // DontRequireReceiver lets the call pass silently when no component on
                        // sender has a method of this name.
                        sender.SendMessage("TradeBuyCarCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // The Fail message passes errorCode as its single argument, so the receiving
                    // method must take one parameter of a compatible type.
                    sender.SendMessage("TradeBuyCarFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                // Exceptions from decryption, JSON loading or Parse are reported as NetworkError,
                // the same message as a transport failure, so the receiver cannot tell the two
                // cases apart.
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // A transport failure is always logged as an error here, whatever the debug flag says,
            // and the sender then gets NetworkError.
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_UnlockBuy / public IEnumerator Co_UnlockBuy(WWW www, GameObject sender)

    // UnlockBuy 요청
    public IEnumerator Co_UnlockBuy(WWW www, GameObject sender)
    {
        // Same flow as Co_TradeBuy; only the reply type and the Complete and Fail message names
        // differ.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_UnlockBuy = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_UnlockBuy); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_UnlockBuy replyData = new HTTP_UnlockBuy();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        // The unlock reply is stored before the sender is told, so the
                        // UnlockBuyCompleteServer handler can read it from recvData at once.
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        sender.SendMessage("UnlockBuyCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // Only a reply that Parse rejects reaches this Fail message; a parsed reply
                    // with success false sends nothing.
                    sender.SendMessage("UnlockBuyFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_GameFinish / public IEnumerator Co_GameFinish(WWW www, GameObject sender)

    // 게임 종료 후 메인으로 넘어갔을 때  
    public IEnumerator Co_GameFinish(WWW www, GameObject sender)
    {
        // Waits for the game-finish request to complete before decrypting its reply.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_GameFinish = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_GameFinish); // 한번 파싱한다.
                                                                                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_GameFinish replyData = new HTTP_GameFinish();
                // 변수에 할당된 데이터가 "success"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        // The message names here are GameEndCompleteServer and GameEndFailServer,
                        // not names built from GameFinish, so receivers must implement those exact
                        // methods.
                        sender.SendMessage("GameEndCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    sender.SendMessage("GameEndFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // Unlike most methods in this file, a transport failure is only written to the log
            // when the debug flag is on, but NetworkError is sent in both cases.
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("WWW Error(WaitForGameFinish): " + www.error);
            }
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_UseItem / public IEnumerator Co_UseItem(WWW www, GameObject sender)

    /// <summary>
    /// UseItem API 응답 처리 함수  
    /// </summary>
    public IEnumerator Co_UseItem(WWW www, GameObject sender)
    {
        // Waits for the UseItem request to finish; this coroutine takes a different error path
        // from the others.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector); // 암호화 객체 생성  
                string replyHTTP_UseItem = aes.Decrypt(www.text);  // Response Text 해독.
                JSONObject replyJSONObj = new JSONObject(replyHTTP_UseItem); // 한번 파싱한다.
                                                                             // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_UseItem replyData = new HTTP_UseItem();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        // The reply is stored whether or not there is a sender to notify.
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        // sender may be null for this call, so each SendMessage is guarded and the
                        // stored reply stays the only result when no object is waiting.
                        if(sender != null)
                        sender.SendMessage("UseItemCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // The same null guard applies to the Fail message; with a null sender a
                    // rejected reply only produces the debug log line.
                    if (sender != null)
                        sender.SendMessage("UseItemFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                // Exceptions here are not passed on: no NetworkError is sent, and the exception is
                // logged only when the debug flag is on, so a failed decryption or parse leaves
                // the sender without any message.
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log(e);
                }
            }
        }
        else
        {
            // A transport failure likewise sends no message and is logged only under the debug
            // flag.
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("WWW Error: " + www.error);
            }
        }
    }
    #endregion


    #region API_GetRank / public IEnumerator Co_GetRank(WWW www, GameObject sender)

    // 랭킹보기, 로칼라이즈 main, 게임씬 콩 개수 부분에서 사용
    public IEnumerator Co_GetRank(WWW www, GameObject sender)
    {
        // Waits for the rank request; the reply goes through the same decrypt, load and parse
        // steps as the other APIs.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_GetRank = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_GetRank); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_GetRank replyData = new HTTP_GetRank();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        // The receiver must use the exact names GetRankComplelte and
                        // FailedGetRank, since SendMessage matches method names as written.
                        sender.SendMessage("GetRankComplelte", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // errorCode is passed to FailedGetRank only when Parse returns false; a parsed
                    // reply whose success is false sends nothing.
                    sender.SendMessage("FailedGetRank", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_PrevRank / public IEnumerator Co_PrevRank(WWW www, GameObject sender)

    /// <summary>
    /// PrevRank API 응답 처리 함수  
    /// </summary>
    public IEnumerator Co_PrevRank(WWW www, GameObject sender) // 랭킹리워드 => 지난주 랭킹
    {
        // Waits for the previous-week rank request to complete.
        yield return www;

        if (www.error == null)
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("LastWeek Debuging  : www.error not null");
            }
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_PrevRank = aes.Decrypt(www.text);
                // On the line after the reply object is created, Parse is called through a cast to
                // HTTP_GetRank, so the Parse member is resolved on the HTTP_GetRank type rather
                // than on HTTP_PrevRank.
                JSONObject replyJSONObj = new JSONObject(replyHTTP_PrevRank); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_PrevRank replyData = new HTTP_PrevRank();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (((HTTP_GetRank)replyData).Parse(replyJSONObj))
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("LastWeek Debuging  : parse success");
                    }
                    // There is no success check in this method: every reply that Parse accepts is
                    // stored and reported as complete, with the HTTP_PrevRank object saved under
                    // its own ToString() key.
                    recvData[replyData.ToString()] = replyData;
                    replyData.PrintData();
                    sender.SendMessage("PrevRankComplelteServer", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // A rejected previous-rank reply sends PrevRankFailServer with errorCode to
                    // the sender.
                    sender.SendMessage("PrevRankFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_GetPrevRankReward / public IEnumerator Co_GetPrevRankReward(WWW www, GameObject sender)

    // 지난주 보상 받기
    public IEnumerator Co_GetPrevRankReward(WWW www, GameObject sender)
    {
        // Waits for the reward-claim request before the reply is decrypted.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_GetPrevPrevRankReward = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_GetPrevPrevRankReward); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_GetPrevRankReward replyData = new HTTP_GetPrevRankReward();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    // As in Co_PrevRank, the success flag is not checked here; a reply that parses
                    // is stored and reported as complete whatever success holds.
                    recvData[replyData.ToString()] = replyData;
                    replyData.PrintData();

                    sender.SendMessage("PrevRankRewardComplelteServer", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // Only a reply that Parse rejects produces PrevRankRewardFailServer, with
                    // errorCode as its argument.
                    sender.SendMessage("PrevRankRewardFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);

            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_API_BuyUseItem / public IEnumerator Co_BuyUseItem(WWW www, GameObject sender)

    // 즉시회복, 순간부스터 구매 응답 처리
    public IEnumerator Co_BuyUseItem(WWW www, GameObject sender)
    {
        // Waits for the request to buy a usable item before the reply is decrypted.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_UnlockBuy = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_UnlockBuy); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_BuyUseItem replyData = new HTTP_BuyUseItem();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    // The branches here differ from the other methods: the Fail message is sent
                    // for a parsed reply whose success is false, while a reply that Parse rejects
                    // sends no message at all.
                    if (replyData.success == true)
                    {
                        // The purchase reply is stored before BuyUseItemCompleteServer is sent, so
                        // the handler can read it straight from recvData.
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        sender.SendMessage("BuyUseItemCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        if (Glocalization.instance.spec.isDebugLog)
                        {
                            Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                        }
                        // errorCode is passed from a reply that parsed but was refused by the
                        // server.
                        sender.SendMessage("BuyUseItemFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // A transport failure is logged as an error and reported as NetworkError, the same as
            // an exception during decryption or parsing.
            Debug.LogError("WWW Error: " + www.error);
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_BuyItem / public IEnumerator Co_BuyItem(WWW www, GameObject sender)

    // 상점 - item 구매 응답 처리
    public IEnumerator Co_BuyItem(WWW www, GameObject sender)
    {
        // Waits for the shop item purchase request to finish.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_BuyItem = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_BuyItem); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_BuyItem replyData = new HTTP_BuyItem();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        recvData[replyData.ToString()] = replyData;
                        replyData.PrintData();

                        // The receiver must implement BuyItemCompleteSever and BuyItemFailSever
                        // spelled exactly as written here.
                        sender.SendMessage("BuyItemCompleteSever", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // Only a reply that Parse rejects sends BuyItemFailSever; a parsed reply with
                    // success false sends nothing.
                    sender.SendMessage("BuyItemFailSever", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_ReBuyToolBox / public IEnumerator Co_ReBuyToolBox(WWW www, GameObject sender)

    // 영수증 처리 응답
    public IEnumerator Co_ReBuyToolBox(WWW www, GameObject sender)
    {
        // Waits for the reply to the receipt request.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_ReBuyToolBox = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_ReBuyToolBox); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_ReBuyToolBox replyData = new HTTP_ReBuyToolBox();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        // The ToolBox reply is stored before the completion message, so the
                        // handler can read it from recvData under the reply's ToString() key.
                        recvData[replyData.ToString()] = replyData;
                        replyData.PrintData();

                        sender.SendMessage("ReBuyToolBoxCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // A rejected ReBuyToolBox reply sends ReBuyToolBoxFailServer with errorCode as
                    // its argument.
                    sender.SendMessage("ReBuyToolBoxFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_GetItemList / public IEnumerator Co_GetItemList(WWW www, GameObject sender)

    /// <summary>
    /// Handles the item list reply through the same decrypt, load, parse and store steps, but
    /// reports every exception and transport failure with its own GetItemListNetError message
    /// instead of NetworkError.
    /// </summary>
    public IEnumerator Co_GetItemList(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_GetItemList = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_GetItemList); // 한번 파싱한다.
                // JSON 을 파싱하여 해당 변수에 할당.
                HTTP_GetItemList replyData = new HTTP_GetItemList();

                // 변수에 할당된 데이터가 "SUCESS 1"이면 데이터 Dictionary에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        // The item list is stored before the completion message, so the
                        // GetItemListCompleteServer handler can read it from recvData at once.
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        sender.SendMessage("GetItemListCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // A reply that Parse rejects sends GetItemListFailServer with errorCode; a
                    // parsed reply with success false sends nothing.
                    sender.SendMessage("GetItemListFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                // Exceptions are reported with GetItemListNetError, so a receiver of this API does
                // not get the shared NetworkError message.
                sender.SendMessage("GetItemListNetError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            // A transport failure uses the same GetItemListNetError message as an exception, so
            // the receiver handles both in one method.
            sender.SendMessage("GetItemListNetError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


    #region API_BuyCharacter / public IEnumerator Co_BuyCharacter(WWW www, GameObject sender)

    // 캐릭터 구입하기 - 캐릭터 버튼 2회 눌러서 변경시 실행
    public IEnumerator Co_BuyCharacter(WWW www, GameObject sender)
    {
        // Waits for the character purchase request to finish.
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string replyHTTP_BuyCharacter = aes.Decrypt(www.text);
                JSONObject replyJSONObj = new JSONObject(replyHTTP_BuyCharacter); // 한번 파싱한다.                 
                HTTP_BuyCharacter replyData = new HTTP_BuyCharacter(); // JSON 을 파싱하여 해당 변수에 할당.

                // 변수에 할당된 데이터가 "SUCESS 1"이면session에 저장한다.
                if (replyData.Parse(replyJSONObj))
                {
                    if (replyData.success == true)
                    {
                        // The reply is stored and printed before its enough flag is checked, so it
                        // stays in recvData even when the purchase is refused for lack of gems or
                        // gold.
                        recvData[replyData.ToString()] = replyData;

                        replyData.PrintData();

                        // 보석·골드 부족으로 처리 실패 시
                        if (replyData.enough == false)
                        {
                            // A reply with success true and enough false sends
                            // BuyCharacterFailEnoughServer with no argument. Only a reply that
                            // Parse rejects sends BuyCharacterFailServer with errorCode.
                            sender.SendMessage("BuyCharacterFailEnoughServer", SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            // The completion message is sent only when success and enough are both
                            // true.
                            sender.SendMessage("BuyCharacterCompleteServer", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log(replyData.ToString() + "_Fail! Error_Code : " + replyData.errorCode);
                    }
                    // errorCode is passed only when Parse rejects the reply; a parsed reply with
                    // success false sends no message.
                    sender.SendMessage("BuyCharacterFailServer", replyData.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                // Exceptions from decryption, JSON loading or Parse are reported to the sender as
                // NetworkError.
                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            // A transport failure is logged as an error and reported with the same NetworkError
            // message as the catch block.
            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion
}
