/*
 * Runs DraveLio purchases and gifts as coroutines that join a store choice, an optional player
 * confirmation, the billing platform and the game server. Each flow gets a store type from the
 * platform and runs PurchasePreprocess, then switches the platform's store. It next registers with
 * the server, whose nonce becomes the transaction ID and whose registration fields are copied into
 * the platform request before the buy call. After a successful buy the same ID and store type are
 * confirmed with the server. Every outcome lands in the inherited m_Result, which the caller reads
 * once the coroutine ends.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// DraveLio flow: choose the store, ask the player to confirm if the store is cm360, switch to
/// that store, register with the game server to get a transaction ID, buy on the platform, then
/// confirm with the server, or cancel when the platform purchase fails.
/// </summary>
public class BillingProcessorForDraveLio : BillingProcessor {
    public BillingProcessorForDraveLio()
    {
    }


    /// <summary>
    /// 구매 전에 최초 서버에 구매 정보를 전송하여 스토어 타입을 전달받습니다.
    /// </summary>
    /// <param name="itemData"></param>
    /// <returns></returns>
    public IEnumerator PurchasePreprocess( StorePayData m_StorePayData, ResponseResult result)
    {
        // A coroutine cannot return a value, so the caller passes result in and reads it
        // afterwards. Every path sets it either to success or to a failure with code "Cancel".
        float price = m_StorePayData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
        // The price goes to GetStoreType as plain float text, so 6 becomes "6". The popup later
        // gets the amount in hundredths.
        string i_amount = price.ToString();
        

        if (Glocalization.instance.spec.isDebugLog) {
            Debug.Log("PurchasePreprocess() i_amount = " + i_amount);
        }

        // Purchase data is built from the item's name and cast to DraveLio data only to read the
        // item code and appID that GetStoreType needs.
        BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(m_StorePayData.itemName);



        BillingPlatformData.DraveLio.PurchaseData purchaseData = data as BillingPlatformData.DraveLio.PurchaseData;
        string storeType = BillingPlatform.instance.GetStoreType(purchaseData.itemData.itemCode, i_amount, purchaseData.billRegistResultData.appID);
        if (Glocalization.instance.spec.isDebugLog) {
            Debug.Log("lss PurchasePreprocess() BuyUser storeType =" + storeType);
        }

        // Only the store type "cm360" needs the player's confirmation. Any other value goes
        // straight to success.
        if (storeType == "cm360")
        {
            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("go cm360 routine");
            }

            // The loading overlay is removed so the popup is visible. Its label is saved so the
            // same text can be shown again after the player answers.
            string curLabelText = Loading.currentLoading.CurrentLabelText;
            Loading.ReleaseObject();


            //goto 360pop

            ResponseSyncReciver cm360popupReciver = ResponseSyncReciver.MakeInstance();
            // For example, a price of 6 gives "600". The popup shows this next to the trophy count
            // and the raw price.
            i_amount = (price * 100f).ToString();

            #region Glocal
            PopUp.CreateByHandle(
                PopUp.eStyle.OkCancel,
                PopUp.eRange.BottomLeft,
                cm360popupReciver.responseHandle,
                "OkBtn",
                "CancelBtn",
                "BillingMessage",
                m_StorePayData.trophyCount.ToString(), i_amount, price
                );
            #endregion

            yield return StartCoroutine(cm360popupReciver.WaitForRecive());

            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("Finish cm360popupReciver.WaitForRecive()");
            }

            // The loading overlay is restored before the answer is checked, so it is back up after
            // both OK and Cancel.
            Loading.Create(curLabelText);
            PopupResultData resultData = cm360popupReciver.result.GetResultData<PopupResultData>();
            cm360popupReciver.DestroyInstance();

            // Only the message "OkBtn" counts as confirmation. Any other reply fails with code
            // "Cancel".
            if (resultData.message == "OkBtn") {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("POPUP OK");
                }
                
                result.InitSuccess(null);
            }
            else {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("POPUP Cancel");
                }
                
                result.InitFail("Cancel", null);
            }

        }
        else
        {
            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("go 360 routine");
            }
            //goto default routine (360)

            result.InitSuccess(null);
        }
    }

    /// <summary>
    /// 구매을 수행합니다.
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public override IEnumerator PurchaseProcess(string itemID)
    {
        m_Result = new ResponseResult();

        // The loop runs once: each failure sets m_Result and breaks, so a step runs only if every
        // step before it succeeded.
        while (true)
        {
            //구매 전에 최초 서버에 구매 정보를 전송하여 스토어 타입을 전달받습니다.



            BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(itemID);

            // The store item is looked up by the item code from the factory data, not by itemID
            // itself.
            StorePayData storeItem = StorePayDataBase.instance.GetData(data.itemData.itemCode);



            // The as-cast gives null if the factory did not build DraveLio data, and the next
            // statement then throws.
            BillingPlatformData.DraveLio.PurchaseData purchaseData = data as BillingPlatformData.DraveLio.PurchaseData;


            float price = storeItem.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            string i_amount = price.ToString();
            // This store type, got from the plain price, is the one used for the store switch,
            // registration and confirmation. PurchasePreprocess asks again on its own, only to
            // decide whether to show the popup.
            string storeType = BillingPlatform.instance.GetStoreType(purchaseData.itemData.itemCode, i_amount, purchaseData.billRegistResultData.appID);





            ResponseResult preProcessResult = new ResponseResult();
            yield return StartCoroutine(PurchasePreprocess(storeItem, preProcessResult));

            // A preprocess failure here means the player did not press OK. It is reported as
            // UserCancel with an empty detail.
            if (preProcessResult.isSuccess == false)
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("PurchasePreprocess() UserCancel");
                }
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.UserCancel, string.Empty);
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("PurchasePreprocess() OK");
                }
            }



            ResponseSyncReciver storeChangeresponseReciver = ResponseSyncReciver.MakeInstance();

            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("Billing store change lss     0");
            }
            BillingPlatformData.ChangeStoreData changeStoreData = new BillingPlatformData.ChangeStoreData();
            changeStoreData.storeType = storeType;
            BillingPlatform.instance.ChangeStore(storeChangeresponseReciver.responseHandle, changeStoreData);

            yield return StartCoroutine(storeChangeresponseReciver.WaitForRecive());

            ResponseResult result = storeChangeresponseReciver.result;
            storeChangeresponseReciver.DestroyInstance();

            if (result.isSuccess == false)
            {
                // The platform's own reply is dropped; a failed store switch is always reported as
                // BilingPlatform_ER_1001.
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001.ToString());
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("ChangeStore success");
                }
            }

            


            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();


            // StoreTypeItemId replaces known item IDs with store-specific codes when the store is
            // cm360; otherwise the itemID is sent unchanged.
            query.Build(StoreTypeItemId(storeType, itemID), storeType);

            NetDispatcherResult netResult = new NetDispatcherResult();


            // Registration uses the no-timeout dispatch, while confirmation below uses
            // DispatchSync.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSyncNoTimeout(query, netResult, true));	// 타임아웃 처리 없이 

            // A network error becomes NetworkError, and a server rejection becomes GameServerFail
            // carrying the server's error code.
            if (netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    if (Glocalization.instance.spec.isDebugLog) {
                        Debug.Log("netResult.isSuccess == false netResult.errorCode =" + netResult.errorCode);
                    }
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            

            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();



            // The server's nonce serves as the transaction ID for the platform request, the
            // confirmation and any cancel.
            long transactionID = registReciveData.nonce;



            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();


            #region Glocal
            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("Billing Purhcase lss     0");
            }
            
            // The nonce and registration fields must be written into the request before Purchase
            // is called. On any other platform type the data goes to Purchase unchanged.
            if (BillingPlatform.instance is BillingPlatform_DraveLio)
            {
                BillingPlatformData.DraveLio.PurchaseData draveLioData = data as BillingPlatformData.DraveLio.PurchaseData;
                draveLioData.transactionID = registReciveData.nonce;
                _UpdateBillRegistResultData(draveLioData.billRegistResultData, registReciveData);
            }
            #endregion

            BillingPlatform.instance.Purchase(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            // The same local is reused for the platform purchase reply.
            result = responseReciver.result;
            responseReciver.DestroyInstance();




            // 빌링 플랫폼에서 발생되는 오류를 체크
            if (result.isSuccess == false)
            {
                BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("lss result.isSuccess == false");
                }
                // Here m_Result's code is the platform error name itself, not the errorCode of the
                // built error data.
                m_Result.InitFail(failResult.errorCode.ToString(), errorData);

                // For any platform error other than ER_2000 the server registration is cancelled
                // before exiting; with ER_2000 it is left alone. A failed cancel replaces m_Result
                // with the cancel's failure.
                if (failResult.errorCode != BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000)
                {
                    if (Glocalization.instance.spec.isDebugLog) {
                        Debug.Log("lss failResult.errorCode != BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000");
                    }
                    yield return StartCoroutine(SendServerBillingCancel(transactionID, storeType));
                }

                break;
            }

            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();

            // The confirm carries the same transaction ID and store type used in registration.
            queryConfirm.Build(transactionID, storeType);
            
            
            netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult, true));

            if (netResult.isNetError == false)
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("lss netResult.isNetError == false");
                }
                if (netResult.isSuccess == false)
                {
                    if (Glocalization.instance.spec.isDebugLog) {
                        Debug.Log("lss netResult.isSuccess == false");
                    }
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, "FailPurchase");
                    // The error data detail is the fixed "FailPurchase", while m_Result's code is
                    // the server's error code.
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("lss netResult.isNetError != false");
                }
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            #region Glocal
            // Reached only after the server confirms, and logs the same trophy charge as the base
            // flow.
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            if (!(BillingPlatform.instance is BillingPlatform_Editor)) {
                Generic_HTTP_Log.TrophyCharge("001", itemID, PlayerDataBase.instance.trophyCount + getTrophy, getTrophy);
            }
            #endregion

            // 구매 성공...
            m_Result.InitSuccess(null);
            break;
        }
    }

    /// <summary>
    /// 선물하기 구매를 수행합니다.
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="targetUserSequence"></param>
    /// <returns></returns>
    public override IEnumerator PurchaseSendPresent(string itemID, long targetUserSequence)
    {
        m_Result = new ResponseResult();

        while (true)
        {


            // Plain purchase data is built here only to get the store type. The platform call
            // later uses present data that is built separately.
            BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(itemID);

            StorePayData storeItem = StorePayDataBase.instance.GetData(data.itemData.itemCode);



            BillingPlatformData.DraveLio.PurchaseData purchaseData = data as BillingPlatformData.DraveLio.PurchaseData;


            float price = storeItem.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            // Unlike PurchaseProcess, this flow passes the amount to GetStoreType in hundredths,
            // so 6 becomes "600".
            string i_amount = (price * 100f).ToString();
            string storeType = BillingPlatform.instance.GetStoreType(purchaseData.itemData.itemCode, i_amount, purchaseData.billRegistResultData.appID);





            ResponseResult preProcessResult = new ResponseResult();
            yield return StartCoroutine(PurchasePreprocess(storeItem, preProcessResult));

            if (preProcessResult.isSuccess == false)
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.UserCancel, string.Empty);
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }


            ResponseSyncReciver storeChangeresponseReciver = ResponseSyncReciver.MakeInstance();

            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("Billing store change lss     0");
            }
            BillingPlatformData.ChangeStoreData changeStoreData = new BillingPlatformData.ChangeStoreData();
            changeStoreData.storeType = storeType;
            BillingPlatform.instance.ChangeStore(storeChangeresponseReciver.responseHandle, changeStoreData);

            yield return StartCoroutine(storeChangeresponseReciver.WaitForRecive());

            ResponseResult result = storeChangeresponseReciver.result;
            storeChangeresponseReciver.DestroyInstance();




            if (result.isSuccess == false)
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001.ToString());
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("ChangeStore success");
                }
            }


            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();


            // Gift registration sends the raw itemID and the recipient's sequence, with no
            // StoreTypeItemId mapping.
            query.BuildForSendPresent(itemID, targetUserSequence, storeType);

            NetDispatcherResult netResult = new NetDispatcherResult();


            yield return StartCoroutine(NetDispatcher.instance.DispatchSyncNoTimeout(query, netResult, true));	// 타임아웃 처리 없이 


            if (netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }

            }
            else
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }



            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();

            long transactionID = registReciveData.nonce;


            ResponseSyncReciver responseBillingPurchaseReciver = ResponseSyncReciver.MakeInstance();

            // Present data is created after registration so the nonce and registration fields can
            // be copied into it before PurchaseSendPresent.
            BillingPlatformData.PurchaseSendPresentData purchaseSendPresendData = BillingPlatformFactory.instance.CreatePurchaseSendPresentData(itemID, targetUserSequence.ToString());
            #region Glocal
            if (BillingPlatform.instance is BillingPlatform_DraveLio)
            {
                BillingPlatformData.DraveLio.PurchaseSendPresentData draveLioData = purchaseSendPresendData as BillingPlatformData.DraveLio.PurchaseSendPresentData;
                draveLioData.transactionID = registReciveData.nonce;
                _UpdateBillRegistResultData(draveLioData.billRegistResultData, registReciveData);
            }
            #endregion

            data.itemData.itemCode = itemID;
            
            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("lss itemID =" + itemID);
            }
            BillingPlatform.instance.PurchaseSendPresent(responseBillingPurchaseReciver.responseHandle, purchaseSendPresendData);

            yield return StartCoroutine(responseBillingPurchaseReciver.WaitForRecive());

            result = responseBillingPurchaseReciver.result;
            responseBillingPurchaseReciver.DestroyInstance();

            // 빌링 플랫폼에서 발생되는 오류를 체크
            if (result.isSuccess == false)
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("111");
                }
                BillingPlatformResponseResult.PurchaseSendPresentFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseSendPresentFail>();
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());
                m_Result.InitFail(failResult.errorCode.ToString(), errorData);

                // The same cancel rule as the purchase flow applies: every platform error except
                // ER_2000 cancels the server registration.
                if (failResult.errorCode != BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000)
                {
                    if (Glocalization.instance.spec.isDebugLog) {
                        Debug.Log("222");
                    }
                    yield return StartCoroutine(SendServerBillingCancel(transactionID, storeType));
                }


                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("333");
                }

                break;
            }

            
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();

            queryConfirm.Build(transactionID, storeType);

            netResult = new NetDispatcherResult();
            // Confirmation only follows a platform success, so a confirmed transaction has always
            // been bought on the platform first.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult, true));

            if (netResult.isNetError == false)
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("netResult.isNetError == false");
                }
                if (netResult.isSuccess == false)
                {
                    if (Glocalization.instance.spec.isDebugLog) {
                        Debug.Log("netResult.isSuccess");
                    }
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, "FailPurchase");
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("netResult.isNetError != false");
                }
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");
                m_Result.InitFail(errorData.errorCode, errorData);


                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("netResult.isNetError == true errorcode =" + errorData.errorCode);
                }
                break;
            }



            if (Glocalization.instance.spec.isDebugLog) {
                Debug.Log("888");
            }


            #region Glocal
            // The gift log truncates the price to long, as in the base class.
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            if (!(BillingPlatform.instance is BillingPlatform_Editor)) {
                Generic_HTTP_Log.PresentTrophy(targetUserSequence, (long)payAmount, getTrophy);
            }
            #endregion

            // 구매 성공...
            m_Result.InitSuccess(null);
            break;
        }
    }

    /// <summary>
    /// 구매가 실패한 경우 서버에 알려 구매 요청을 취소합니다.
    /// </summary>
    protected IEnumerator SendServerBillingCancel(long billingTransaction,string storeType)
    {
        // Sends one cancel request for the transaction. On success m_Result is left as it is, so
        // the caller's earlier failure stands. A network error or a server rejection replaces
        // m_Result.
        while (true)
        {
            NetQuery.Packet_BillingRavenCancel query = new NetQuery.Packet_BillingRavenCancel();

            query.Build(billingTransaction, storeType);
            
            NetDispatcherResult netResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

            if (netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);
                    m_Result.InitFail(netResult.errorCode, errorData);
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, string.Empty);
                // A network error here gives an empty error code, unlike the "NetworkError" code
                // used in the purchase flows.
                m_Result.InitFail(string.Empty, errorData);
                break;
            }
			// This break makes the loop run once even when the server accepts the cancel.
			break;
        }
    }

    /// <summary>
    /// 등록 요청을 통해 획득된 정보로 
    /// </summary>
    /// <param name="billRegistResultData"></param>
    /// <param name="registRecivePacket"></param>
    private void _UpdateBillRegistResultData(BillingPlatformData.DraveLio.BillRegistResultData billRegistResultData, NetRecive.Packet_BillingRavenRegist registRecivePacket)
    {
        // Overwrites eight fields of the platform's registration data with the server's reply,
        // including the app ID. GetStoreType read the app ID earlier, before this copy.
        billRegistResultData.appID = registRecivePacket.applicationId;
        billRegistResultData.appKey = registRecivePacket.applicationKey;
        billRegistResultData.appName = registRecivePacket.applicationName;
        billRegistResultData.privateKey = registRecivePacket.privateKey;
        billRegistResultData.notifyURL = registRecivePacket.notifyUrl;
        billRegistResultData.resCode = registRecivePacket.resCode;
        billRegistResultData.transactionID = registRecivePacket.transactionId;
        billRegistResultData.rate = registRecivePacket.rate;
    }

    /// <summary>
    /// For six fixed item IDs combined with store type "cm360", returns a store-specific code;
    /// every other pair returns itemid unchanged. For example, ("chacha_CN_001", "cm360") gives
    /// "000076221001", while the same ID with any other store gives "chacha_CN_001".
    /// </summary>
    public string StoreTypeItemId( string StoreType, string itemid)
    {
        string result = itemid;

        if (Glocalization.instance.spec.isDebugLog) {
            Debug.Log("lss StoreTypeItemID() StoreType =" + StoreType + "itemid =" + itemid);
        }
        if (itemid == "chacha_CN_001")
        {
            if (StoreType == "cm360")
            {
                result = "000076221001";
                        
            }
        }
        else if (itemid == "chacha_CN_002")
        {
            if (StoreType == "cm360")
            {
                result = "000076221002";
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog) {
                    Debug.Log("sdfsdfsdf");
                }
            }
        }
        else if (itemid == "chacha_CN_003")
        {
            if (StoreType == "cm360")
            {
                result = "000076221003";
            }
        }
        else if (itemid == "chacha_CN_004")
        {
            if (StoreType == "cm360")
            {
                result = "000076221004";
            }
        }
        else if (itemid == "chacha_CN_008")
        {
            // From here the item and code suffixes differ: chacha_CN_008 gives the code ending in
            // 005.
            if (StoreType == "cm360")
            {
                result = "000076221005";
            }
        }
        else if (itemid == "chacha_CN_009")
        {
            if (StoreType == "cm360")
            {
                result = "000076221006";
            }
        }




        if (Glocalization.instance.spec.isDebugLog) {
            Debug.Log("lss return itemid = " + result + "StoreType =" + StoreType);
        }
        return result;
    }
}
