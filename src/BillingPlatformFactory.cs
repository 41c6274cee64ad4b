public class BillingPlatformFactory
{
	#region static
	protected static BillingPlatformFactory ms_Instance = null;

	/// <summary>
	/// The game's custom factory is the only one it has; Glocalization.billingPlatform chooses the
	/// BillingProcessor flow on top of it.
	/// </summary>
	public static BillingPlatformFactory instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = new BillingPlatformFactory_Custom();
			}

			return ms_Instance;
		}
	}
	#endregion

	#region public
	public virtual BillingPlatform CreatePlatform()
	{
		return null;
	}

	public virtual BillingPlatformData.InitializeData CreateInitializeData()
	{
		return null;
	}

	public virtual BillingPlatformData.PurchaseData CreatePurchaseData(string itemCode)
	{
		return null;
	}

	public virtual BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData(string itemCode, string targetSequence)
	{
		return null;
	}
	#endregion
}
