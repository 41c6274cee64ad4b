/// <summary>
/// Stands in for the store SDK: the game's own editor billing, with no plugin behind it. Every
/// request is answered at once. A purchase is answered unpaid (BilingPlatform_ER_1001) unless
/// isPaid has been set, which only a test does.
/// </summary>
public class BillingPlatform_Editor : BillingPlatform
{
	protected bool m_IsPaid = false;

	public bool isPaid
	{
		get { return m_IsPaid; }
		set { m_IsPaid = value; }
	}

	public override void Initialize(ResponseHandle.Handle handle, BillingPlatformData.InitializeData param)
	{
		base.Initialize(handle, param);

		ResponseResult result = new ResponseResult();
		result.InitSuccess(null);
		Initialize_Response(result);
	}

	public override void Purchase(ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param)
	{
		base.Purchase(handle, param);

		ResponseResult result = new ResponseResult();
		if(m_IsPaid)
		{
			result.InitSuccess(null);
		}
		else
		{
			BillingPlatformDefines.eResponseError errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001;
			result.InitFail(errorCode.ToString(), new BillingPlatformResponseResult.PurchaseFail(errorCode));
		}
		Purchase_Response(result);
	}

	public override void PurchaseSendPresent(ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param)
	{
		base.PurchaseSendPresent(handle, param);

		ResponseResult result = new ResponseResult();
		if(m_IsPaid)
		{
			result.InitSuccess(null);
		}
		else
		{
			BillingPlatformDefines.eResponseError errorCode = BillingPlatformDefines.eResponseError.BilingPlatform_ER_1001;
			result.InitFail(errorCode.ToString(), new BillingPlatformResponseResult.PurchaseSendPresentFail(errorCode));
		}
		PurchaseSendPresent_Response(result);
	}

	public override void ChangeStore(ResponseHandle.Handle handle, BillingPlatformData.ChangeStoreData param)
	{
		base.ChangeStore(handle, param);

		ResponseResult result = new ResponseResult();
		result.InitSuccess(null);
		ChangeStore_Response(result);
	}
}
