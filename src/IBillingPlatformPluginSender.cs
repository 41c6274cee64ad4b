/// <summary>
/// 과금 관련 플랫폼 플러그인용 인터페이스
/// ※인터페이스 구현시 Synchronized로 함수의 재진입을 방지해 주세요.
/// </summary>
public interface IBillingPlatformPluginSender
{
    /// <summary>
    /// StartUp 함수 ( 초기화 함수 )
    /// </summary>
    void StartUp();

    /// <summary>
    /// Initialize
    /// </summary>
    void Initialize( BillingPlatformData.InitializeData param );

    /// <summary>
    /// Purchase Item
    /// </summary>
    void Purchase( BillingPlatformData.PurchaseData param );

    /// <summary>
    /// 선물하기 Purchase Item
    /// </summary>
    void PurchaseSendPresent( BillingPlatformData.PurchaseSendPresentData param );

    /// <summary>
    /// Get Store Type
    /// </summary>
    string GetStoreType( string itemid, string amount, string appid );

    /// <summary>
    /// Change Store
    /// </summary>
    void ChangeStore ( BillingPlatformData.ChangeStoreData param );

}
