/// <summary>
/// Every billing call built by this factory goes through the editor billing platform, whatever the
/// device.
/// </summary>
public class BillingPlatformFactory_Custom : BillingPlatformFactory
{
    public override BillingPlatform CreatePlatform()
    {
        return new BillingPlatform_Editor();
    }

    public override BillingPlatformData.InitializeData CreateInitializeData()
    {
        BillingPlatformData.InitializeData data = null;
        data = new BillingPlatformData.InitializeData();

        return data;
    }

    /// <summary>
    /// Only the item code is filled in. Every other purchase field keeps the default that
    /// PurchaseData's constructor gives it.
    /// </summary>
    public override BillingPlatformData.PurchaseData CreatePurchaseData( string itemCode )
    {
        BillingPlatformData.PurchaseData data = null;

        data = new BillingPlatformData.DraveLio.PurchaseData();
        data.itemData.itemCode = itemCode;

        return data;
    }

    /// <summary>
    /// This is the gift purchase. The target sequence goes into reciveAcountSeq, so the receiving
    /// account is named by its sequence string, not by the buyer.
    /// </summary>
    public override BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData( string itemCode, string targetSequence )
    {
        BillingPlatformData.PurchaseSendPresentData data = null;

        data = new BillingPlatformData.PurchaseSendPresentData();
        data.itemData.itemCode = itemCode;

        data.reciveAcountSeq = targetSequence;

        return data;
    }
}
