/*
 * Creates a purchase component on its own GameObject and runs purchases as Unity coroutines.
 * MakeInstance picks the DraveLio subclass or this base class from the configured billing
 * platform. The caller starts PurchaseProcess or PurchaseSendPresent with StartCoroutine, reads
 * result once the coroutine ends, and then calls DestroyInstance. Each purchase call replaces
 * m_Result, so one instance should run one purchase at a time.
 */
using System.Collections;

using UnityEngine;

public class BillingProcessor : MonoBehaviour
{
    /// <summary>
    /// Null until a purchase coroutine starts. Each purchase method then assigns a fresh
    /// ResponseResult and sets it to success or failure before ending.
    /// </summary>
    protected ResponseResult m_Result = null;

    public BillingProcessor()
    {
    }

    /// <summary>
    /// BillingProcessor를 생성합니다.
    /// </summary>
    /// <returns></returns>
    public static BillingProcessor MakeInstance()
    {
        // 빌링 플랫폼에 따른 분기

        if (Glocalization.instance.billingPlatform == BillingPlatformDefines.eBillingPlatform.DraveLio)
        {
            // The DraveLio platform gets the subclass that picks the store, asks the player to
            // confirm and talks to the game server; every other platform uses this base flow.
            return _MakeInstance<BillingProcessorForDraveLio>();
        }
        else
        {
            return _MakeInstance<BillingProcessor>();
        }
    }

    /// <summary>
    /// BillingProcessor를 생성합니다.
    /// </summary>
    /// <returns></returns>
    protected static T _MakeInstance<T>() where T : BillingProcessor
    {
        // Each call builds a new GameObject, so two calls give two independent processors.
        GameObject gameObject = new GameObject("BillingProcessor");

        gameObject.AddComponent(typeof(T));

        // AddComponent with a Type argument returns a plain Component, so the typed instance is
        // fetched back with GetComponent.
        T billingProcessor = gameObject.GetComponent<T>();

        return billingProcessor;
    }

    /// <summary>
    /// BillingProcessor를 파괴합니다.
    /// </summary>
    public void DestroyInstance()
    {
        // Destroys the whole host GameObject at once. Coroutines started on this component stop
        // with it, so call this only after the purchase coroutine has ended and result has been
        // read.
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// 수행 결과
    /// </summary>
    public ResponseResult result
    {
        get { return m_Result;  }
    }

    /// <summary>
    /// 구매을 수행합니다.
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public virtual IEnumerator PurchaseProcess(string itemID)
    {
        // Assigned before the first yield, so while this purchase waits, result never still holds
        // the previous purchase's outcome.
        m_Result = new ResponseResult();

        // The loop runs once: every path ends in break, which works as an early exit once m_Result
        // is set.
        while (true)
        {
            // A new receiver is made for each request. The platform gets its responseHandle,
            // WaitForRecive yields until the platform answers, and the receiver is destroyed right
            // after its result is copied out.
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();

            // 빌링 플랫폼에서 구매
            BillingPlatformData.PurchaseData data = BillingPlatformFactory.instance.CreatePurchaseData(itemID);
            BillingPlatform.instance.Purchase(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            // This local holds the platform reply; it is not the result property that exposes
            // m_Result.
            ResponseResult result = responseReciver.result;
            responseReciver.DestroyInstance();

            // 빌링 플랫폼에서 발생되는 오류를 체크
            if (result.isSuccess == false)
            {
                BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();
                // The platform's error enum becomes the detail string, so the caller sees
                // BillingSystemFail along with the platform's code name.
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            #region Glocal
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            if (!(BillingPlatform.instance is BillingPlatform_Editor)) {
                // Reports the current trophy count plus the item's trophies. For example, 100 held
                // and 30 in the item gives 130 and 30.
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
    public virtual IEnumerator PurchaseSendPresent(string itemID, long targetUserSequence)
    {
        m_Result = new ResponseResult();

        while (true)
        {
            // 빌링 플랫폼에서 구매
            BillingPlatformData.PurchaseSendPresentData data = BillingPlatformFactory.instance.CreatePurchaseSendPresentData(itemID, targetUserSequence.ToString());
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();
            BillingPlatform.instance.PurchaseSendPresent(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            ResponseResult result = responseReciver.result;
            responseReciver.DestroyInstance();

            // 빌링 플랫폼에서 발생되는 오류를 체크
            if (result.isSuccess == false)
            {
                BillingPlatformResponseResult.PurchaseSendPresentFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseSendPresentFail>();
                BillingProcessorErrorData errorData = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());
                m_Result.InitFail(errorData.errorCode, errorData);
                break;
            }

            #region Glocal
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);
            if (!(BillingPlatform.instance is BillingPlatform_Editor)) {
                // The price is cast to long, which drops any fraction, so 4.99 becomes 4.
                Generic_HTTP_Log.PresentTrophy(targetUserSequence, (long)payAmount, getTrophy);
            }
            #endregion

            // 구매 성공...
            m_Result.InitSuccess(null);
            break;
        }
    }
}
