/// <summary>
/// Billing Platform Plugin Interface
/// </summary>
public interface IBillingPlatform
{
	/// <summary>
	/// BillingPlatform Initialize
	/// </summary>
	void Initialize( ResponseHandle.Handle handle, BillingPlatformData.InitializeData param );

    /// <summary>
    /// BillingPlatform Purchase Item
    /// </summary>
    void Purchase( ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param );

    /// <summary>
    /// BillingPlatform Purchase SendPresent Item
    /// </summary>
    void PurchaseSendPresent( ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param );

    /// <summary>
    /// BillingPlatform Change Store
    /// </summary>
    void ChangeStore( ResponseHandle.Handle handle, BillingPlatformData.ChangeStoreData param );
}
