/// <summary>
/// Keeps one pending request at a time: the answer goes to the handle of the latest request. The
/// platform's answers come back through the *_Response methods.
/// </summary>
public class BillingPlatform : IBillingPlatform, IBillingPlatformResponse
{
	protected static BillingPlatform ms_Instance = null;

	public static BillingPlatform instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = BillingPlatformFactory.instance.CreatePlatform();
				ms_Instance.StartUp();
			}

			return ms_Instance;
		}
	}

	protected ResponseHandle.Handle m_CurrentRequestHandle;

	protected IBillingPlatformPluginSender m_PluginSender = null;

	protected virtual void StartUp()
	{
		m_PluginSender = _CreatePluginSender();

		if(m_PluginSender != null)
			m_PluginSender.StartUp();
	}

	protected virtual IBillingPlatformPluginSender _CreatePluginSender()
	{
		return null;
	}

	#region public
	public virtual void Initialize(ResponseHandle.Handle handle, BillingPlatformData.InitializeData param)
	{
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.Initialize(param);
	}

	public virtual void Purchase(ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param)
	{
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.Purchase(param);
	}

	public virtual void PurchaseSendPresent(ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param)
	{
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.PurchaseSendPresent(param);
	}

	public virtual void ChangeStore(ResponseHandle.Handle handle, BillingPlatformData.ChangeStoreData param)
	{
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.ChangeStore(param);
	}

	/// <summary>
	/// The store that will sell the item; empty when there is no plugin to ask.
	/// </summary>
	public virtual string GetStoreType(string itemid, string amount, string appid)
	{
		if(m_PluginSender != null)
			return m_PluginSender.GetStoreType(itemid, amount, appid);
		return string.Empty;
	}

	public virtual void Initialize_Response(ResponseResult result)
	{
		DispatchResponse(result);
	}

	public virtual void Purchase_Response(ResponseResult result)
	{
		DispatchResponse(result);
	}

	public virtual void PurchaseSendPresent_Response(ResponseResult result)
	{
		DispatchResponse(result);
	}

	public virtual void ChangeStore_Response(ResponseResult result)
	{
		DispatchResponse(result);
	}
	#endregion

	#region protected
	protected void DispatchResponse(ResponseResult result)
	{
		// A request made with a null handle finishes silently.
		if(m_CurrentRequestHandle == null)
			return;
		m_CurrentRequestHandle(result);
	}
	#endregion
}
