/// <summary>
/// 과금 플랫폼의 요청에 대한 결과 응답
/// </summary>
public interface IBillingPlatformResponse
{
    /// <summary>
    /// 초기화 응답
    /// </summary>
    void Initialize_Response(ResponseResult result);

    /// <summary>
    /// 아이템 구매 응답
    /// </summary>
    void Purchase_Response ( ResponseResult result );

    /// <summary>
    /// 선물하기 아이템 구매 응답
    /// </summary>
    void PurchaseSendPresent_Response ( ResponseResult result );

    /// <summary>
    /// 스토어 변경 응답
    /// </summary>
    void ChangeStore_Response ( ResponseResult result );
    
}
